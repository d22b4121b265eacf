/*
 * Holds the world scene's shared state and the helpers that act on it: entity lists, camera, skill
 * bars, loaded images, captcha and number-roll data. InfoBox keeps text lines that its Update
 * drops one at a time, and DamageText moves floating text for 20 frames before removing itself
 * from DamageTexts. The camera is kept inside the map by ClampX and ClampY and eased toward its
 * target by UpdateCamera. Skill bars are filled from the player's skill lists by template id.
 */
using System;

public partial class WorldScene
{
	public class InfoBox
	{
		public int[][] charId = new int[][] { new int[3], new int[3], new int[3] };

		public int playerViewX;

		public int playerViewY;

		public bool isDone;

		public bool isUpdate;

		public EffectList lines = new EffectList();

		private int shown;

		/// <summary>
		/// Null or empty text is dropped; otherwise isUpdate is set, which Draw needs before it
		/// paints anything.
		/// </summary>
		public void AddMessage(string text, int type)
		{
			if (text != null && !text.Equals(string.Empty))
			{
				lines.Add(text);
				isUpdate = true;
			}
		}

		public void AddChat(string text, PlayerCharacter sender, bool isPlayer)
		{
			AddMessage(sender.cName + ": " + text, isPlayer ? 1 : 0);
		}

		/// <summary>
		/// isDone is true while the list is empty; otherwise the 101st call since the last removal
		/// drops the oldest line and restarts the count.
		/// </summary>
		public void Update()
		{
			isDone = lines.c() == 0;
			if (!isDone && ++shown > 100)
			{
				lines.RemoveAt(0);
				shown = 0;
			}
		}

		public void Draw(Canvas canvas, int x, int y, int align)
		{
			// Lines stack downward from y, 12 pixels apart.
			for (int n = 0; isUpdate && n < lines.c(); n++)
			{
				ColorCodes.defaultFont.DrawOutlined(canvas, (string)lines.Get(n), x, y + n * 12, align, ColorCodes.outlineFont);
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

		/// <summary>
		/// Lifetime in Update calls: with dx 0 and dy -1 the text rises 20 pixels, then removes
		/// itself.
		/// </summary>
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

		public void Update()
		{
			x += dx;
			y += dy;
			if (--frames <= 0)
			{
				DamageTexts.Remove(this);
			}
		}

		public void Draw(Canvas canvas)
		{
			color.DrawString(canvas, text, x, y, 2);
		}
	}

	public static WorldScene Instance;

	public static EffectList CharacterList = new EffectList();

	public static EffectList MobList = new EffectList();

	public static EffectList NpcList = new EffectList();

	public static EffectList ItemList = new EffectList();

	/// <summary>
	/// StatusIcon.FindById reads this list and StatusIcon.Update removes expired icons from it.
	/// </summary>
	public static EffectList StatusIcons = new EffectList();

	public static EffectList ZoneInfoList = new EffectList();

	public static EffectList DamageTexts = new EffectList();

	/// <summary>
	/// Top-left of the view in map pixels, eased toward TargetCameraX and TargetCameraY by
	/// UpdateCamera.
	/// </summary>
	public static int CameraX;

	public static int CameraY;

	public static int ViewWidth;

	public static int ViewHeight;

	public static int HalfViewWidth;

	public static int HalfViewHeight;

	public static int TargetCameraX;

	public static int TargetCameraY;

	public static InfoBox NoticeBox = new InfoBox();

	public static InfoBox ChatBox = new InfoBox();

	public static PlayerCharacter gd;

	public static bool IsDataLoaded;

	public static bool IsSkillBarEnabled = true;

	public static bool bat;

	public static bool baf;

	public static bool HasNewChat;

	public static bool jt;

	public static bool ju;

	public static bool jv;

	public static bool CanPaint = true;

	public static bool HideHud;

	public static sbyte ResourceVersion = -1;

	public static sbyte NpcMobVersion = -1;

	public static sbyte SkillVersion = -1;

	public static sbyte ItemVersion = -1;

	public static sbyte ServerResourceVersion;

	public static sbyte ServerNpcMobVersion;

	public static sbyte ServerSkillVersion;

	public static sbyte ServerItemVersion;

	public static sbyte TargetNpcTemplateId = -1;

	public static sbyte ox;

	public static int ReadyCountdown;

	public static int azw;

	public static int HealingItemCount;

	public static int ShakeTicks;

	public static int kl;

	public static int ow;

	public static int ChatButtonX;

	public static int ChatButtonY;

	public static long iy;

	public static long[] LevelPowerThresholds;

	public static int[] gp;

	public static int[] gq;

	public static int[] ShakeOffsetsX = new int[] { 0, 2, -2, 3, -3, 1, -1 };

	public static int[] ShakeOffsetsY = new int[] { 0, -2, 2, -1, 3, -3, 1 };

	/// <summary>
	/// DrawSkillBar and SyncSelectedSkillSlot use the ten-slot long bar when Main.isPC, else the
	/// five-slot short bar.
	/// </summary>
	public static Skill[] ShortSkillBar = new Skill[5];

	public static Skill[] LongSkillBar = new Skill[10];

	public static ClassTemplate[] ClassTemplates;

	public static CharPart[] PartSets;

	public static ByteBlock CaptchaImage;

	public static ByteBlock MenuImage;

	public static ByteBlock MenuOnImage;

	public static ByteBlock Menu2Image;

	public static ByteBlock Menu2OnImage;

	public static ByteBlock BarImage;

	public static ByteBlock BarFrameImage;

	public static ByteBlock ArrowImage;

	public ByteBlock skyImage;

	public ByteBlock keyImage;

	public ByteBlock keyOnImage;

	public OptionTemplate[] iOptionTemplates;

	public SkillOptionTemplate[] sOptionTemplates;

	public MagicTreeNpc magicTree;

	public MenuItem left;

	public MenuItem center;

	public MenuItem right;

	public MenuItem cmdFocus;

	/// <summary>
	/// 88830 is the key UiManager.SetValue handles by opening and showing the inventory panel.
	/// </summary>
	public MenuItem cmdMenu = new MenuItem(string.Empty, 88830);

	public MapPopup popUpYesNo;

	public Mob mobCapcha;

	public string strCapcha = string.Empty;

	public string keyInput = string.Empty;

	/// <summary>
	/// Per-letter state of strCapcha; -1 marks a letter already pressed.
	/// </summary>
	public int[] keyCapcha = new int[0];

	public int captchaKeySize = 30;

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

	public int freezeTicks;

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

	public long timerStartTime;

	public long timerEndTime;

	public int usedSkillSlots;

	public int clickCooldown;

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

	public int[] skillBarX = new int[1];

	public int[] skillBarY = new int[1];

	public int skillSlotSize = 30;

	public int selectedSkillSlot;

	public int azv;

	public int skillBarOffsetX;

	public bool isCinemaShown;

	public int cinemaTopY;

	public int cinemaBottomY;

	public int numberRollTicks;

	public long rollTickTime;

	public long rollNowTime;

	public int rollSeconds;

	public int moveIndex;

	/// <summary>
	/// Per-digit roll arrays, sized to the digit count by StartNumberRoll.
	/// </summary>
	public int[] winnumber = new int[0];

	public int[] randomNumber = new int[0];

	public int[] tMove = new int[0];

	public int[] delayMove = new int[0];

	public int[] moveCount = new int[0];

	public string rollResultText = string.Empty;

	public string oy = string.Empty;

	public string[] bbe = new string[0];

	public static WorldScene GetInstance()
	{
		if (Instance == null)
		{
			Instance = new WorldScene();
		}
		return Instance;
	}

	public void Write(string text, string to)
	{
		// The chat field is hidden even when text is empty; only non-empty text is sent.
		ChatField.GetInstance().isShow = false;
		if (text.Length > 0)
		{
			Network.GetInstance().Chat(text);
		}
	}

	public void Flush()
	{
	}

	/// <summary>
	/// Keeps the view inside the map: a 2000-pixel map and 800-pixel view allow x from 0 to 1200. A
	/// map narrower than the view gives a negative bound, and Max pins x to 0.
	/// </summary>
	private static int ClampX(int x)
	{
		return Math.Max(0, Math.Min(x, GameConfig.pixelWidth - ViewWidth));
	}

	private static int ClampY(int y)
	{
		return Math.Max(0, Math.Min(y, GameConfig.pixelHeight - ViewHeight));
	}

	/// <summary>
	/// Centres on (cx, cy), or on the player where a value is -1, and snaps the camera straight
	/// there with no easing.
	/// </summary>
	public static void ResetCamera(bool fullScreen, int cx, int cy)
	{
		ViewWidth = UiManager.screenWidth;
		ViewHeight = UiManager.screenHeight;
		HalfViewWidth = ViewWidth / 2;
		HalfViewHeight = ViewHeight / 2;
		TargetCameraX = ClampX((cx == -1 ? PlayerCharacter.k().ScreenX : cx) - HalfViewWidth);
		TargetCameraY = ClampY((cy == -1 ? PlayerCharacter.k().ScreenY : cy) - HalfViewHeight);
		CameraX = TargetCameraX;
		CameraY = TargetCameraY;
	}

	public void UpdateCamera()
	{
		ViewWidth = UiManager.screenWidth;
		ViewHeight = UiManager.screenHeight;
		HalfViewWidth = ViewWidth / 2;
		HalfViewHeight = ViewHeight / 2;
		// While the player teleports the target stays where it was, so the camera keeps easing
		// toward the old spot.
		if (!PlayerCharacter.k().isTeleport)
		{
			TargetCameraX = ClampX(PlayerCharacter.k().ScreenX - HalfViewWidth);
			TargetCameraY = ClampY(PlayerCharacter.k().ScreenY - HalfViewHeight);
		}
		// Moves a quarter of the remaining gap per call: 100 pixels gives steps of 25, 18, 14. The
		// shift rounds down, so a gap of 1 to 3 moves 0 while a gap of -1 to -3 moves -1.
		CameraX += (TargetCameraX - CameraX) >> 2;
		CameraY += (TargetCameraY - CameraY) >> 2;
	}

	public static void ClearEntityLists()
	{
		CharacterList.Clear();
		MobList.Clear();
		NpcList.Clear();
		ItemList.Clear();
	}

	public static void ClearSkillBars()
	{
		// New arrays of the same sizes, so every slot becomes null.
		ShortSkillBar = new Skill[ShortSkillBar.Length];
		LongSkillBar = new Skill[LongSkillBar.Length];
	}

	public static sbyte GetTargetNpcTemplateId()
	{
		return TargetNpcTemplateId;
	}

	public static void AddDamageText(string text, int x, int y, int dx, int dy, ColorCodes color)
	{
		DamageTexts.Add(new DamageText(text, x, y, dx, dy, color));
	}

	public void ResetEffects()
	{
		CanPaint = true;
		clickMoving = false;
		clickCooldown = 0;
		ShakeTicks = 0;
		isFreez = false;
		isUseFreez = false;
		freezeTicks = 0;
		isSuperPower = false;
		tPower = 0;
		dxPower = 0;
		mabuEff = false;
		tMabuEff = 0;
	}

	public void Show()
	{
		CanPaint = true;
		Activate();
	}

	public void LoadResources()
	{
		LoadMenuImages();
		LoadBarImages();
		LoadPartSets();
		LoadSkyAndKeyImages();
	}

	public void LoadMenuImages()
	{
		// Each loader sets IsDataLoaded, so calling any one of them marks the data loaded.
		IsDataLoaded = true;
		ArrowImage = LoadImage("arrow");
		MenuImage = LoadImage("menu");
		MenuOnImage = LoadImage("menu_on");
		Menu2Image = LoadImage("menu2");
		Menu2OnImage = LoadImage("menu2_on");
	}

	public void LoadBarImages()
	{
		IsDataLoaded = true;
		BarImage = LoadImage("bar");
		BarFrameImage = LoadImage("bar_frame");
	}

	public void LoadPartSets()
	{
		IsDataLoaded = true;
		try
		{
			// Reads a short set count, then per set a byte part count and that many short part
			// ids. Any exception is swallowed; one after the count is read leaves PartSets partly
			// built.
			NetworkPacket data = new DataBlock(StringUtil.LoadBytes(StringDecoder.DecodeWithExpiry("\u001b", 62380))).packet;
			PartSets = new CharPart[data.ReadShort()];
			for (int i = 0; i < PartSets.Length; i++)
			{
				PartSets[i] = new CharPart();
				PartSets[i].parts = new CharPart.Part[data.ReadByte()];
				for (int j = 0; j < PartSets[i].parts.Length; j++)
				{
					PartSets[i].parts[j] = new CharPart.Part();
					PartSets[i].parts[j].id = data.ReadShort();
				}
			}
		}
		catch (Exception)
		{
		}
	}

	public void LoadSkyAndKeyImages()
	{
		IsDataLoaded = true;
		skyImage = LoadImage("sky");
		keyImage = LoadImage("key");
		keyOnImage = LoadImage("key_on");
	}

	private static ByteBlock LoadImage(string name)
	{
		// A missing resource falls back to a 1x1 image, so callers get an image rather than null.
		return UiManager.bl(name) ?? ByteBlock.CreateRgbImage(new int[1], 1, 1, true);
	}

	/// <summary>
	/// First skill in the player's vSkill list whose template id matches, or null.
	/// </summary>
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
			// With a 5-slot bar and three ids, slots 0 to 2 get those skills or null if not found,
			// and slots 3 and 4 become null.
			bar[i] = ids != null && i < ids.Length ? FindSkill(ids[i]) : null;
		}
	}

	public void SetShortSkillBar(sbyte[] ids)
	{
		FillBar(ShortSkillBar, ids);
	}

	public void SetLongSkillBar(sbyte[] ids)
	{
		FillBar(LongSkillBar, ids);
	}

	public void SetSelectedSkill(sbyte[] ids)
	{
		Skill skill = ids != null && ids.Length > 0 ? FindSkill(ids[0]) : null;
		if (skill != null)
		{
			SelectSkill(skill, false);
		}
	}

	public void FillEmptySkillBars()
	{
		EffectList fight = PlayerCharacter.k().vSkillFight;
		foreach (Skill[] bar in new Skill[][] { ShortSkillBar, LongSkillBar })
		{
			// Only a bar with every slot null is filled, in order, from vSkillFight, up to the
			// shorter of the two; a bar holding any skill is left alone.
			if (Array.TrueForAll(bar, s => s == null))
			{
				for (int i = 0; i < bar.Length && i < fight.c(); i++)
				{
					bar[i] = (Skill)fight.Get(i);
				}
			}
		}
	}

	public void SyncSelectedSkillSlot()
	{
		// Searches the bar DrawSkillBar shows, and keeps the old slot when the current skill is
		// not on it.
		int slot = Array.IndexOf(Main.isPC ? LongSkillBar : ShortSkillBar, PlayerCharacter.k().myskill);
		if (slot >= 0)
		{
			selectedSkillSlot = slot;
		}
	}

	/// <summary>
	/// Sets the skill locally; only with send true is it sent to the server, which SetSelectedSkill
	/// skips.
	/// </summary>
	public void SelectSkill(Skill skill, bool send)
	{
		PlayerCharacter.k().myskill = skill;
		PlayerCharacter.k().skillTemplateId = skill.template.id;
		if (send)
		{
			Network.GetInstance().SelectSkill(PlayerCharacter.k().skillTemplateId);
		}
	}

	public void LayoutButtons()
	{
		@is = UiManager.isTouchScreen ? 1 : 0;
		lf = UiManager.screenWidth - 50;
		lg = UiManager.screenHeight - 50;
		ChatButtonX = UiManager.screenWidth - 40;
		ChatButtonY = 10;
		cmdMenu.x = 30;
		cmdMenu.y = 25;
		PlayerCharacter.k().cmdMenu = cmdMenu;
		// Only the non-PC layout moves the skill bar here, to the bottom-left.
		if (!Main.isPC)
		{
			skillBarX[0] = 10;
			skillBarY[0] = UiManager.screenHeight - skillSlotSize - 10;
		}
	}

	public void CentreSkillBar()
	{
		// Centres the long bar: 800 wide with ten 30-pixel slots gives x = (800 - 300) / 2 = 250.
		skillBarX[0] = (UiManager.screenWidth - LongSkillBar.Length * skillSlotSize) / 2;
		skillBarY[0] = UiManager.screenHeight - skillSlotSize;
	}

	public bool IsMenuOrPanelShown()
	{
		return UiManager.menu.showMenu || UiManager.bny.isShow;
	}

	public bool IsCinemaActive()
	{
		return isCinemaShown;
	}

	public bool IsAutoOn()
	{
		return auto != 0;
	}

	public void StopAuto()
	{
		auto = 0;
	}

	public void SlideSkillBarIn()
	{
		// Slides right 20 pixels per call until the offset reaches 0, never past it.
		skillBarOffsetX = Math.Min(0, skillBarOffsetX + 20);
	}

	public void HandleCaptchaTouch()
	{
		// When either captcha flag is set, both are cleared and the captcha mob dropped instead of
		// reading keys.
		if (CaptchaState.s || CaptchaState.m)
		{
			CaptchaState.s = CaptchaState.m = false;
			mobCapcha = null;
			return;
		}
		for (int i = 0; i < strCapcha.Length && i < keyCapcha.Length; i++)
		{
			// Keys are centred in a row: four letters of size 30 on an 800 screen sit at x 340,
			// 370, 400 and 430.
			int x = (UiManager.screenWidth - strCapcha.Length * captchaKeySize) / 2 + i * captchaKeySize;
			// A pressed letter cannot be pressed again; each press appends its letter, sends the
			// whole input so far and clears input so the tap counts once.
			if (keyCapcha[i] != -1 && UiManager.IsPointerIn(x, UiManager.screenHeight - 25 - captchaKeySize / 2, captchaKeySize, captchaKeySize) && UiManager.isPointerReleased && UiManager.isPointerClicked)
			{
				keyCapcha[i] = -1;
				keyInput += strCapcha[i];
				Network.GetInstance().Captcha(keyInput);
				UiManager.ClearInput();
				return;
			}
		}
	}

	public ICounter FindTargetAt(int x, int y)
	{
		foreach (EffectList list in new EffectList[] { MobList, NpcList, CharacterList, ItemList })
		{
			for (int i = 0; i < list.c(); i++)
			{
				ICounter target = list.Get(i) as ICounter;
				// Hits within 20 pixels sideways, and from GetFourth plus 10 above GetSecond down
				// to 10 below it. Mobs are tried before NPCs, characters and items, so a mob wins
				// an overlap.
				if (target != null && Math.Abs(target.GetFirst() - x) <= 20 && y <= target.GetSecond() + 10 && y >= target.GetSecond() - target.GetFourth() - 10)
				{
					return target;
				}
			}
		}
		return null;
	}

	public void HandleMapClick()
	{
		if (!UiManager.isPointerReleased || !UiManager.isPointerClicked || UiManager.bny.isShow)
		{
			return;
		}
		// UiManager keeps pointerY private, so its row is found by probing one-pixel strips; a
		// pointer off the screen leaves py at screenHeight.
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
		ICounter target = FindTargetAt(clickX, clickY);
		if (target != null)
		{
			me.SetFocus(target);
		}
		else
		{
			// Empty ground stops auto, sets a walk target and faces the player: cdir is 1 when the
			// click is at or right of ScreenX, else -1.
			auto = 0;
			me.currentMovePoint = new MovePoint(clickX, clickY);
			me.endMovePointCommand = null;
			me.cdir = me.ScreenX - clickX <= 0 ? 1 : -1;
		}
	}

	public void SyncFreeze()
	{
		// Clears the scene flag once the player's own freeze has ended; it never sets it.
		if (isFreez && !PlayerCharacter.k().isFreez)
		{
			isFreez = false;
		}
	}

	public void MoveToFocusedItem()
	{
		ICounter item = PlayerCharacter.k().itemFocus;
		if (item != null)
		{
			PlayerCharacter.k().currentMovePoint = new MovePoint(item.GetFirst(), item.GetSecond());
		}
	}

	public bool ContainsMob(Mob mob)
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

	public void UpdateChatCommands()
	{
		ChatCommands.UpdateIfEnabled();
	}

	public void UnloadUnusedAssets()
	{
		UnityEngine.Resources.UnloadUnusedAssets();
	}

	public void StartDragonCall(bool isMe)
	{
		isMeCallRongThan = isMe;
		activeRongThan = true;
		isUseFreez = true;
	}

	public void EndDragonCall()
	{
		activeRongThan = false;
		isUseFreez = true;
	}

	public void ShowDragon()
	{
		isRongThanXuatHien = true;
	}

	public void ShowDragonAt(int x, int y)
	{
		xR = x;
		yR = y;
		isRongThanXuatHien = true;
	}

	public void HideDragon()
	{
		isRongThanXuatHien = false;
		isMeCallRongThan = false;
		isRongNamek = false;
	}

	public void ShakeScreen(int x, int y)
	{
		ShakeTicks = 10;
	}

	public void ShowYesNoPopup(string text, int x, int y)
	{
		popUpYesNo = new MapPopup(text, x, y);
		// The command carries key 88831, which UiManager.SetValue handles with Network.Popup.
		popUpYesNo.command = new MenuItem(null, UiManager.instance, 88831, null);
		popUpYesNo.isPaint = true;
		MapPopup.Add(popUpYesNo);
	}

	public void ShowNpcMenu(string[] options, Npc npc)
	{
		EffectList menu = new EffectList();
		for (int i = 0; i < options.Length; i++)
		{
			// Each option's index becomes its menu key, with the npc as value.
			menu.Add(new MenuItem(options[i], i, npc));
		}
		UiManager.menu.ShowCentered(menu, 3);
	}

	public void AddNotice(int first, int second, string text, sbyte type)
	{
		NoticeBox.AddMessage(text, type);
	}

	public void FocusCharacter(int charId)
	{
		PlayerCharacter inviter = FindCharacterById(charId);
		if (inviter != null)
		{
			PlayerCharacter.k().charFocus = inviter;
		}
	}

	public void ClearFocusIfPeaceful(int charId, int flag)
	{
		PlayerCharacter focus = PlayerCharacter.k().charFocus;
		// Drops the focus when the event involves the player or the focused character and the
		// player cannot attack that character.
		if (focus != null && (charId == PlayerCharacter.k().charID || focus.charID == charId) && !PlayerCharacter.k().CanAttack(focus))
		{
			PlayerCharacter.k().charFocus = null;
		}
	}

	public void StartNumberRoll(ItemInfo msg)
	{
		// The number string is read first, then the result text.
		string number = msg.GetPacket().ReadString();
		rollResultText = msg.GetPacket().ReadString();
		int n = number.Length;
		winnumber = new int[n];
		randomNumber = new int[n];
		tMove = new int[n];
		delayMove = new int[n];
		moveCount = new int[n];
		for (int i = 0; i < n; i++)
		{
			// Subtracting '0' turns "507" into 5, 0, 7.
			winnumber[i] = number[i] - '0';
		}
		moveIndex = 0;
		rollSeconds = 0;
		rollTickTime = Clock.CurrentTimeMillis();
		numberRollTicks = 100;
	}

	public void DrawHpMpBars(Canvas canvas)
	{
		PlayerCharacter me = PlayerCharacter.k();
		ResetDrawOffset(canvas);
		DrawBar(canvas, 10, dHP, me.Hp, me.cHPFull, 16711680);
		DrawBar(canvas, 22, dMP, me.Mp, me.cMPFull, 255);
		ColorCodes.defaultFont.DrawOutlined(canvas, me.Hp + "/" + me.cHPFull, 116, 8, 0, ColorCodes.outlineFont);
		ColorCodes.defaultFont.DrawOutlined(canvas, me.Mp + "/" + me.cMPFull, 116, 20, 0, ColorCodes.outlineFont);
	}

	private static void DrawBar(Canvas canvas, int y, int shown, int now, int full, int color)
	{
		canvas.SetColor(0);
		canvas.FillRect(10, y, 102, 10);
		canvas.SetColor(16777215);
		// Widths scale to 100 pixels: 300 of 1000 gives 30, and 100L keeps the product from
		// overflowing. The coloured current value is drawn over the white shown value; full of 0
		// or less draws neither.
		canvas.FillRect(11, y + 1, full <= 0 ? 0 : (int)(100L * shown / full), 8);
		canvas.SetColor(color);
		canvas.FillRect(11, y + 1, full <= 0 ? 0 : (int)(100L * now / full), 8);
	}

	public void DrawInfoBoxes(Canvas canvas)
	{
		NoticeBox.Draw(canvas, UiManager.screenWidth / 2, 40, 2);
		// Chat lines are stacked so the newest ends just above screenHeight - 80, rising as lines
		// are added.
		ChatBox.Draw(canvas, 10, UiManager.screenHeight - 80 - ChatBox.lines.c() * 12, 0);
		MenuUI.DrawBanner(canvas);
	}

	public void DrawSkillBar(Canvas canvas)
	{
		Skill[] bar = Main.isPC ? LongSkillBar : ShortSkillBar;
		// Slots start 12 pixels past half a slot left of skillBarX[0]; with size 30 that is 3
		// pixels left of it.
		int x = skillBarOffsetX + skillBarX[0] - skillSlotSize / 2 + 12;
		int y = skillBarY[0] - skillSlotSize / 2 + 12;
		for (int i = 0; i < bar.Length; i++)
		{
			// The touched slot is white, else the selected slot yellow, else black; touch wins
			// when both match.
			canvas.SetColor(i == keyTouchSkill ? 16777215 : i == selectedSkillSlot ? 16776960 : 0);
			canvas.FillRect(x + i * skillSlotSize, y, skillSlotSize - 2, skillSlotSize - 2);
			if (bar[i] != null)
			{
				SmallImages.Draw(canvas, bar[i].template.iconId, x + i * skillSlotSize + skillSlotSize / 2 - 1, y + skillSlotSize / 2 - 1, 0, Canvas.anchorHCenter | Canvas.anchorVCenter);
			}
		}
	}
}
