using System.Diagnostics;

public class UiManager : IValueSink
{
	public static UiManager bmm;

	public static long bmc;

	public static bool bme;

	public static bool bmg;

	public static bool bmh = true;

	public static bool bmi = true;

	public static bool[] bmo = new bool[30];

	public static bool[] bmq = new bool[30];

	public static bool bms;

	public static bool bmt;

	public static bool ef;

	public static int bmv;

	public static int bmz;

	private static int pointerY;

	public static int bne;

	public static int bnf;

	public static int bnk = 800;

	public static int bnl = 480;

	public static int dj;

	public static SceneBase bnw = new SceneBase();

	public static MenuUI bnx;

	public static PanelWindow bny;

	public static PanelWindow bnz;

	public static NetworkState boa;

	public static MenuItem[] boc;

	public static string dialogText;

	public static ChatField boe;

	public static ChatField boi;

	public static fu fi;

	public static EffectList cc = new EffectList();

	public static ByteBlock[] bok;

	public static int[] boo;

	public static int[] bop;

	public UiManager()
	{
		bmm = this;
		bnx = new MenuUI();
		bny = new PanelWindow();
		boa = new NetworkState();
		fi = new fu();
		boe = boi = new ChatField();
	}

	public void SetValue(int key, object value)
	{
		aw();
		switch (key)
		{
		case 11115:
			PlayerCharacter character = (PlayerCharacter)value;
			Network.GetInstance().PlayerMenu(character.charID, character.menuSelect, bnx.selected);
			break;
		case 88817:
			Network.GetInstance().MenuEntry();
			break;
		case 88818:
			Network.GetInstance().ServerPrompt((short)value, boe.tfChat.y());
			break;
		case 88819:
			Network.GetInstance().ServerMenu((short)value);
			break;
		case 88820:
		case 88822:
			Network.GetInstance().NpcMenu(PlayerCharacter.k().npcFocus.template.npcTemplateId, bnx.selected);
			break;
		case 88829:
			Network.GetInstance().Prompt((int)value, boe.tfChat.y());
			break;
		case 88830:
			bny.aj();
			bny.at();
			break;
		case 88831:
			Network.GetInstance().Popup();
			break;
		case 888351:
			Network.GetInstance().SetPetStatus(5);
			break;
		case 888392:
			Network.GetInstance().MagicTree(bnx.selected);
			break;
		case 888397:
			Network.GetInstance().Confirm((string)value);
			break;
		default:
			if (value is Npc)
			{
				Network.GetInstance().NpcMenu(((Npc)value).template.npcTemplateId, key);
			}
			break;
		}
	}

	public static void Tap(int x, int y)
	{
		bmv = bmz = x;
		pointerY = y;
		bms = bmt = ef = true;
	}

	public static bool ap(int x, int y, int w, int h)
	{
		return bmz >= x && bmz < x + w && pointerY >= y && pointerY < y + h;
	}

	public static void ar()
	{
		bms = bmt = ef = false;
	}

	public static void @as()
	{
		System.Array.Clear(bmo);
		System.Array.Clear(bmq);
	}

	public static void bz()
	{
		@as();
		ar();
	}

	public static void ab()
	{
		bnx.showMenu = false;
		aw();
		bz();
	}

	public static void be(string text, MenuItem yes, MenuItem no)
	{
		dialogText = text;
		boc = new MenuItem[] { yes, no };
	}

	public static void bc(string text, int action, object value)
	{
		boc = new MenuItem[] { new MenuItem(AppSettings.Text120, bmm, action, value) };
		dialogText = text;
	}

	public static void ax(string text)
	{
		bc(text, 0, null);
	}

	public static void aw()
	{
		boc = null;
	}

	public static bool bj()
	{
		return !bme;
	}

	public static ByteBlock bl(string name)
	{
		UnityEngine.Texture2D texture = UnityEngine.Resources.Load<UnityEngine.Texture2D>(name);
		return texture == null ? null : new ByteBlock { texture = texture };
	}

	public static void ad(int bg)
	{
		bok = new ByteBlock[] { bl("bg" + bg) };
		boo = new int[] { Canvas.ap(bok[0]) };
		bop = new int[] { Canvas.aq(bok[0]) };
	}

	public static void aa(Canvas a)
	{
		a.p(0, 0, bnk, bnl);
	}

	public static void l(Canvas a)
	{
		a.f(-a.d(), -a.e(), bnk, bnl);
	}

	public static EffectPlayer c()
	{
		return EffectPlayer.b();
	}

	public static void u()
	{
		if (bnf > 0)
		{
			bnf--;
		}
	}

	public static void q(string text, int level)
	{
		Debug.WriteLine(text, level.ToString());
	}

	public static void PaintDialog(Canvas a)
	{
		if (DetailPanel.ahq != null)
		{
			DetailPanel.ahq.Paint(a);
		}
		if (DetailPanel.ahr != null)
		{
			DetailPanel.ahr.Paint(a);
		}
		if (boc != null)
		{
			PaintDialogBox(a, dialogText, bnl - MenuUI.ITEM_H);
			for (int i = 0; i < boc.Length; i++)
			{
				ColorCodes.aa.h(a, boc[i].caption, bnk * (2 * i + 1) / (2 * boc.Length), bnl - MenuUI.ITEM_H + 9, 2);
			}
		}
	}

	public static void PaintDialogBox(Canvas a, string text, int y)
	{
		string[] lines = ColorCodes.aa.q(text, bnk - 20);
		int top = y - lines.Length * 12 - 10;
		a.q(0);
		a.p(0, top, bnk, bnl - top);
		for (int i = 0; i < lines.Length; i++)
		{
			ColorCodes.aa.h(a, lines[i], 10, top + 5 + i * 12, 0);
		}
	}
}
