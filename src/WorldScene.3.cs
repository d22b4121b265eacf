using System;

public partial class WorldScene
{
	public class InfoBox
	{
		public int[][] charId = new int[][] { new int[3], new int[3], new int[3] };

		public int cmx;

		public int cmy;

		public bool isDone;

		public bool isUpdate;

		public EffectList lines = new EffectList();

		private int shown;

		public void i(string text, int type)
		{
			if (text != null && !text.Equals(string.Empty))
			{
				lines.Add(text);
				isUpdate = true;
			}
		}

		public void h(string text, PlayerCharacter sender, bool isPlayer)
		{
			i(sender.cName + ": " + text, isPlayer ? 1 : 0);
		}

		public void g()
		{
			isDone = lines.c() == 0;
			if (!isDone && ++shown > 100)
			{
				lines.RemoveAt(0);
				shown = 0;
			}
		}

		public void Draw(Canvas a, int x, int y, int align)
		{
			for (int n = 0; isUpdate && n < lines.c(); n++)
			{
				ColorCodes.defaultFont.DrawOutlined(a, (string)lines.Get(n), x, y + n * 12, align, ColorCodes.outlineFont);
			}
		}
	}

	public class DamageText
	{
		public string text;

		public int x;

		public int y;

		public int dx;

		public int dy;

		public ColorCodes color;

		private int frames = 20;

		public DamageText(string text, int x, int y, int dx, int dy, ColorCodes color)
		{
			this.text = text;
			this.x = x;
			this.y = y;
			this.dx = dx;
			this.dy = dy;
			this.color = color;
		}

		public void fe()
		{
			x += dx;
			y += dy;
			if (--frames <= 0)
			{
				DamageTexts.Remove(this);
			}
		}

		public void ff(Canvas a)
		{
			color.DrawString(a, text, x, y, 2);
		}
	}

	public static WorldScene Instance;

	public static EffectList CharacterList = new EffectList();

	public static EffectList MobList = new EffectList();

	public static EffectList NpcList = new EffectList();

	public static EffectList ItemList = new EffectList();

	public static EffectList StatusIcons = new EffectList();

	public static EffectList azr = new EffectList();

	public static EffectList DamageTexts = new EffectList();

	public static int CameraX;

	public static int CameraY;

	public static int ViewWidth;

	public static int ViewHeight;

	public static int axs;

	public static int axy;

	public static int aym;

	public static int ayn;

	public static InfoBox ie = new InfoBox();

	public static InfoBox ig = new InfoBox();

	public static PlayerCharacter gd;

	public static bool axo;

	public static bool bar = true;

	public static bool bat;

	public static bool baf;

	public static bool jm;

	public static bool jt;

	public static bool ju;

	public static bool jv;

	public static bool kq = true;

	public static bool HideHud;

	public static sbyte gy = -1;

	public static sbyte bba = -1;

	public static sbyte bbb = -1;

	public static sbyte hb = -1;

	public static sbyte hc;

	public static sbyte hd;

	public static sbyte he;

	public static sbyte hf;

	public static sbyte id = -1;

	public static sbyte ox;

	public static int azb;

	public static int azw;

	public static int ayv;

	public static int kr;

	public static int kl;

	public static int ow;

	public static int kx;

	public static int ky;

	public static long iy;

	public static long[] ge;

	public static int[] gp;

	public static int[] gq;

	public static int[] ks = new int[] { 0, 2, -2, 3, -3, 1, -1 };

	public static int[] kt = new int[] { 0, -2, 2, -1, 3, -3, 1 };

	public static Skill[] iv = new Skill[5];

	public static Skill[] iu = new Skill[10];

	public static ClassTemplate[] azs;

	public static db[] ayz;

	public static ByteBlock ko;

	public static ByteBlock hj;

	public static ByteBlock hk;

	public static ByteBlock iq;

	public static ByteBlock ir;

	public static ByteBlock im;

	public static ByteBlock ij;

	public static ByteBlock kv;

	public ByteBlock jr;

	public ByteBlock km;

	public ByteBlock kn;

	public OptionTemplate[] iOptionTemplates;

	public dn[] sOptionTemplates;

	public cr magicTree;

	public MenuItem left;

	public MenuItem center;

	public MenuItem right;

	public MenuItem cmdFocus;

	public MenuItem cmdMenu = new MenuItem(string.Empty, 88830);

	public df popUpYesNo;

	public Mob mobCapcha;

	public string strCapcha = string.Empty;

	public string keyInput = string.Empty;

	public int[] keyCapcha = new int[0];

	public int kp = 30;

	public sbyte auto;

	public int mapRID;

	public int bgRID;

	public int zoneRID;

	public int typeTrade;

	public int typeTradeOrder;

	public long timeStartMap;

	public long timeLengthMap;

	public int xR;

	public int yR;

	public bool isRongNamek;

	public bool isRongThanXuatHien;

	public bool isMeCallRongThan;

	public bool activeRongThan;

	public bool isFireWorks;

	public bool isFreez;

	public bool isUseFreez;

	public int dem;

	public int io;

	public bool isSuperPower;

	public int tPower;

	public int dxPower;

	public int xPower;

	public int percentMabu = 100;

	public bool mabuEff;

	public int tMabuEff;

	public int dHP;

	public int dMP;

	public bool isInjureHp;

	public bool isInjureMp;

	public int twHp;

	public int twMp;

	public int tMenuDelay;

	public int runArrow;

	public int baj;

	public long kf;

	public long kg;

	public int jx;

	public int ku;

	public bool clickMoving;

	public int clickX;

	public int clickY;

	public bool flareFindFocus;

	public int kd;

	public bool isPointerDowning;

	public int @is;

	public int lf;

	public int lg;

	public int keyTouchSkill = -1;

	public int[] lj = new int[1];

	public int[] lk = new int[1];

	public int ix = 30;

	public int jy;

	public int azv;

	public int bbc;

	public bool azf;

	public int azc;

	public int azd;

	public int @or;

	public long ki;

	public long kj;

	public int kk;

	public int moveIndex;

	public int[] winnumber = new int[0];

	public int[] randomNumber = new int[0];

	public int[] tMove = new int[0];

	public int[] delayMove = new int[0];

	public int[] moveCount = new int[0];

	public string oq = string.Empty;

	public string oy = string.Empty;

	public string[] bbe = new string[0];

	public static WorldScene ac()
	{
		if (Instance == null)
		{
			Instance = new WorldScene();
		}
		return Instance;
	}

	public void Write(string text, string to)
	{
		ChatField.GetInstance().isShow = false;
		if (text.Length > 0)
		{
			Network.GetInstance().Chat(text);
		}
	}

	public void Flush()
	{
	}

	private static int ClampX(int x)
	{
		return Math.Max(0, Math.Min(x, GameConfig.pixelWidth - ViewWidth));
	}

	private static int ClampY(int y)
	{
		return Math.Max(0, Math.Min(y, GameConfig.pixelHeight - ViewHeight));
	}

	public static void ah(bool fullScreen, int cx, int cy)
	{
		ViewWidth = UiManager.screenWidth;
		ViewHeight = UiManager.screenHeight;
		axs = ViewWidth / 2;
		axy = ViewHeight / 2;
		aym = ClampX((cx == -1 ? PlayerCharacter.k().ScreenX : cx) - axs);
		ayn = ClampY((cy == -1 ? PlayerCharacter.k().ScreenY : cy) - axy);
		CameraX = aym;
		CameraY = ayn;
	}

	public void dj()
	{
		ViewWidth = UiManager.screenWidth;
		ViewHeight = UiManager.screenHeight;
		axs = ViewWidth / 2;
		axy = ViewHeight / 2;
		if (!PlayerCharacter.k().isTeleport)
		{
			aym = ClampX(PlayerCharacter.k().ScreenX - axs);
			ayn = ClampY(PlayerCharacter.k().ScreenY - axy);
		}
		CameraX += (aym - CameraX) >> 2;
		CameraY += (ayn - CameraY) >> 2;
	}

	public static void h()
	{
		CharacterList.Clear();
		MobList.Clear();
		NpcList.Clear();
		ItemList.Clear();
	}

	public static void dx()
	{
		iv = new Skill[iv.Length];
		iu = new Skill[iu.Length];
	}

	public static sbyte ea()
	{
		return id;
	}

	public static void di(string text, int x, int y, int dx, int dy, ColorCodes color)
	{
		DamageTexts.Add(new DamageText(text, x, y, dx, dy, color));
	}

	public void ae()
	{
		kq = true;
		clickMoving = false;
		ku = 0;
		kr = 0;
		isFreez = false;
		isUseFreez = false;
		dem = 0;
		isSuperPower = false;
		tPower = 0;
		dxPower = 0;
		mabuEff = false;
		tMabuEff = 0;
	}

	public void ar()
	{
		kq = true;
		Activate();
	}

	public void b()
	{
		y();
		z();
		aa();
		ab();
	}

	public void y()
	{
		axo = true;
		kv = LoadImage("arrow");
		hj = LoadImage("menu");
		hk = LoadImage("menu_on");
		iq = LoadImage("menu2");
		ir = LoadImage("menu2_on");
	}

	public void z()
	{
		axo = true;
		im = LoadImage("bar");
		ij = LoadImage("bar_frame");
	}

	public void aa()
	{
		axo = true;
		try
		{
			NetworkPacket data = new DataBlock(StringUtil.LoadBytes(StringDecoder.DecodeWithExpiry("\u001b", 62380))).packet;
			ayz = new db[data.ReadShort()];
			for (int i = 0; i < ayz.Length; i++)
			{
				ayz[i] = new db();
				ayz[i].pi = new db.Part[data.ReadByte()];
				for (int j = 0; j < ayz[i].pi.Length; j++)
				{
					ayz[i].pi[j] = new db.Part();
					ayz[i].pi[j].id = data.ReadShort();
				}
			}
		}
		catch (Exception)
		{
		}
	}

	public void ab()
	{
		axo = true;
		jr = LoadImage("sky");
		km = LoadImage("key");
		kn = LoadImage("key_on");
	}

	private static ByteBlock LoadImage(string name)
	{
		return UiManager.bl(name) ?? ByteBlock.CreateRgbImage(new int[1], 1, 1, true);
	}

	private static Skill FindSkill(sbyte templateId)
	{
		for (int i = 0; i < PlayerCharacter.k().vSkill.c(); i++)
		{
			Skill skill = (Skill)PlayerCharacter.k().vSkill.Get(i);
			if (skill.template.id == templateId)
			{
				return skill;
			}
		}
		return null;
	}

	private static void FillBar(Skill[] bar, sbyte[] ids)
	{
		for (int i = 0; i < bar.Length; i++)
		{
			bar[i] = ids != null && i < ids.Length ? FindSkill(ids[i]) : null;
		}
	}

	public void k(sbyte[] ids)
	{
		FillBar(iv, ids);
	}

	public void j(sbyte[] ids)
	{
		FillBar(iu, ids);
	}

	public void l(sbyte[] ids)
	{
		Skill skill = ids != null && ids.Length > 0 ? FindSkill(ids[0]) : null;
		if (skill != null)
		{
			bs(skill, false);
		}
	}

	public void bv()
	{
		EffectList fight = PlayerCharacter.k().vSkillFight;
		foreach (Skill[] bar in new Skill[][] { iv, iu })
		{
			if (Array.TrueForAll(bar, s => s == null))
			{
				for (int i = 0; i < bar.Length && i < fight.c(); i++)
				{
					bar[i] = (Skill)fight.Get(i);
				}
			}
		}
	}

	public void i()
	{
		int slot = Array.IndexOf(Main.isPC ? iu : iv, PlayerCharacter.k().myskill);
		if (slot >= 0)
		{
			jy = slot;
		}
	}

	public void bs(Skill skill, bool send)
	{
		PlayerCharacter.k().myskill = skill;
		PlayerCharacter.k().skillTemplateId = skill.template.id;
		if (send)
		{
			Network.GetInstance().SelectSkill(PlayerCharacter.k().skillTemplateId);
		}
	}

	public void eo()
	{
		@is = UiManager.isTouchScreen ? 1 : 0;
		lf = UiManager.screenWidth - 50;
		lg = UiManager.screenHeight - 50;
		kx = UiManager.screenWidth - 40;
		ky = 10;
		cmdMenu.x = 30;
		cmdMenu.y = 25;
		PlayerCharacter.k().cmdMenu = cmdMenu;
		if (!Main.isPC)
		{
			lj[0] = 10;
			lk[0] = UiManager.screenHeight - ix - 10;
		}
	}

	public void by()
	{
		lj[0] = (UiManager.screenWidth - iu.Length * ix) / 2;
		lk[0] = UiManager.screenHeight - ix;
	}

	public bool br()
	{
		return UiManager.menu.showMenu || UiManager.bny.isShow;
	}

	public bool dt()
	{
		return azf;
	}

	public bool df()
	{
		return auto != 0;
	}

	public void db()
	{
		auto = 0;
	}

	public void ai()
	{
		bbc = Math.Min(0, bbc + 20);
	}

	public void bw()
	{
		if (ct.s || ct.m)
		{
			ct.s = ct.m = false;
			mobCapcha = null;
			return;
		}
		for (int i = 0; i < strCapcha.Length && i < keyCapcha.Length; i++)
		{
			int x = (UiManager.screenWidth - strCapcha.Length * kp) / 2 + i * kp;
			if (keyCapcha[i] != -1 && UiManager.IsPointerIn(x, UiManager.screenHeight - 25 - kp / 2, kp, kp) && UiManager.isPointerReleased && UiManager.isPointerClicked)
			{
				keyCapcha[i] = -1;
				keyInput += strCapcha[i];
				Network.GetInstance().Captcha(keyInput);
				UiManager.ClearInput();
				return;
			}
		}
	}

	public ICounter av(int x, int y)
	{
		foreach (EffectList list in new EffectList[] { MobList, NpcList, CharacterList, ItemList })
		{
			for (int i = 0; i < list.c(); i++)
			{
				ICounter target = list.Get(i) as ICounter;
				if (target != null && Math.Abs(target.GetFirst() - x) <= 20 && y <= target.GetSecond() + 10 && y >= target.GetSecond() - target.GetFourth() - 10)
				{
					return target;
				}
			}
		}
		return null;
	}

	public void dq()
	{
		if (!UiManager.isPointerReleased || !UiManager.isPointerClicked || UiManager.bny.isShow)
		{
			return;
		}
		int py = 0;
		while (py < UiManager.screenHeight && !UiManager.IsPointerIn(0, py, UiManager.screenWidth, 1))
		{
			py++;
		}
		UiManager.ClearInput();
		clickX = UiManager.pointerX + CameraX;
		clickY = py + CameraY;
		clickMoving = true;
		PlayerCharacter me = PlayerCharacter.k();
		ICounter target = av(clickX, clickY);
		if (target != null)
		{
			me.SetFocus(target);
		}
		else
		{
			auto = 0;
			me.currentMovePoint = new cv(clickX, clickY);
			me.endMovePointCommand = null;
			me.cdir = me.ScreenX - clickX <= 0 ? 1 : -1;
		}
	}

	public void dm()
	{
		if (isFreez && !PlayerCharacter.k().isFreez)
		{
			isFreez = false;
		}
	}

	public void bq()
	{
		ICounter item = PlayerCharacter.k().itemFocus;
		if (item != null)
		{
			PlayerCharacter.k().currentMovePoint = new cv(item.GetFirst(), item.GetSecond());
		}
	}

	public bool ao(Mob mob)
	{
		for (int i = 0; i < MobList.c(); i++)
		{
			if (MobList.Get(i) == mob)
			{
				return true;
			}
		}
		return false;
	}

	public void eu()
	{
		ChatCommands.UpdateIfEnabled();
	}

	public void bbf()
	{
		UnityEngine.Resources.UnloadUnusedAssets();
	}

	public void bi(bool isMe)
	{
		isMeCallRongThan = isMe;
		activeRongThan = true;
		isUseFreez = true;
	}

	public void bj()
	{
		activeRongThan = false;
		isUseFreez = true;
	}

	public void bk()
	{
		isRongThanXuatHien = true;
	}

	public void bl(int x, int y)
	{
		xR = x;
		yR = y;
		isRongThanXuatHien = true;
	}

	public void bm()
	{
		isRongThanXuatHien = false;
		isMeCallRongThan = false;
		isRongNamek = false;
	}

	public void bh(int x, int y)
	{
		kr = 10;
	}

	public void al(string text, int x, int y)
	{
		popUpYesNo = new df(text, x, y);
		popUpYesNo.command = new MenuItem(null, UiManager.instance, 88831, null);
		popUpYesNo.isPaint = true;
		global::df.d(popUpYesNo);
	}

	public void w(string[] options, Npc npc)
	{
		EffectList menu = new EffectList();
		for (int i = 0; i < options.Length; i++)
		{
			menu.Add(new MenuItem(options[i], i, npc));
		}
		UiManager.menu.ShowCentered(menu, 3);
	}

	public void ej(int first, int second, string text, sbyte type)
	{
		ie.i(text, type);
	}

	public void ek(int charId)
	{
		PlayerCharacter inviter = FindCharacterById(charId);
		if (inviter != null)
		{
			PlayerCharacter.k().charFocus = inviter;
		}
	}

	public void el(int charId, int flag)
	{
		PlayerCharacter focus = PlayerCharacter.k().charFocus;
		if (focus != null && (charId == PlayerCharacter.k().charID || focus.charID == charId) && !PlayerCharacter.k().CanAttack(focus))
		{
			PlayerCharacter.k().charFocus = null;
		}
	}

	public void ef(ItemInfo msg)
	{
		string number = msg.GetPacket().ReadString();
		oq = msg.GetPacket().ReadString();
		int n = number.Length;
		winnumber = new int[n];
		randomNumber = new int[n];
		tMove = new int[n];
		delayMove = new int[n];
		moveCount = new int[n];
		for (int i = 0; i < n; i++)
		{
			winnumber[i] = number[i] - '0';
		}
		moveIndex = 0;
		kk = 0;
		ki = Clock.CurrentTimeMillis();
		@or = 100;
	}

	public void de(Canvas a)
	{
		PlayerCharacter me = PlayerCharacter.k();
		ResetDrawOffset(a);
		DrawBar(a, 10, dHP, me.Hp, me.cHPFull, 16711680);
		DrawBar(a, 22, dMP, me.Mp, me.cMPFull, 255);
		ColorCodes.defaultFont.DrawOutlined(a, me.Hp + "/" + me.cHPFull, 116, 8, 0, ColorCodes.outlineFont);
		ColorCodes.defaultFont.DrawOutlined(a, me.Mp + "/" + me.cMPFull, 116, 20, 0, ColorCodes.outlineFont);
	}

	private static void DrawBar(Canvas a, int y, int shown, int now, int full, int color)
	{
		a.SetColor(0);
		a.FillRect(10, y, 102, 10);
		a.SetColor(16777215);
		a.FillRect(11, y + 1, full <= 0 ? 0 : (int)(100L * shown / full), 8);
		a.SetColor(color);
		a.FillRect(11, y + 1, full <= 0 ? 0 : (int)(100L * now / full), 8);
	}

	public void dg(Canvas a)
	{
		ie.Draw(a, UiManager.screenWidth / 2, 40, 2);
		ig.Draw(a, 10, UiManager.screenHeight - 80 - ig.lines.c() * 12, 0);
		MenuUI.DrawBanner(a);
	}

	public void et(Canvas a)
	{
		Skill[] bar = Main.isPC ? iu : iv;
		int x = bbc + lj[0] - ix / 2 + 12;
		int y = lk[0] - ix / 2 + 12;
		for (int i = 0; i < bar.Length; i++)
		{
			a.SetColor(i == keyTouchSkill ? 16777215 : i == jy ? 16776960 : 0);
			a.FillRect(x + i * ix, y, ix - 2, ix - 2);
			if (bar[i] != null)
			{
				global::dt.i(a, bar[i].template.iconId, x + i * ix + ix / 2 - 1, y + ix / 2 - 1, 0, Canvas.anchorHCenter | Canvas.anchorVCenter);
			}
		}
	}
}
