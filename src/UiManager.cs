/*
 * Holds static UI state shared across the game: pointer and key input, screen size, menu, panel,
 * prompt field and a bottom dialog of command buttons. The constructor fills instance and the UI
 * objects, so it must run before helpers that use menu, bny or instance. SetValue turns a chosen
 * key and value into the matching Network request or panel action.
 */
using System.Diagnostics;

public class UiManager : IValueSink
{
	public static UiManager instance;

	public static long frameTickCount;

	public static bool isLowGraphics;

	public static bool isLoadingMap;

	public static bool isTouchScreen = true;

	public static bool hasTouchControls = true;

	public static bool[] keyPressed = new bool[30];

	public static bool[] keyHeld = new bool[30];

	public static bool isPointerReleased;

	public static bool isPointerClicked;

	public static bool isPointerDown;

	public static int bmv;

	public static int pointerX;

	private static int pointerY;

	public static int frameCount;

	public static int taskTimer;

	public static int screenWidth = 800;

	public static int screenHeight = 480;

	public static int dj;

	public static SceneBase bnw = new SceneBase();

	public static MenuUI menu;

	public static PanelWindow bny;

	public static PanelWindow secondPanel;

	public static NetworkState loginScene;

	public static MenuItem[] dialogCommands;

	public static string dialogText;

	public static ChatField promptField;

	public static fu fi;

	public static EffectList cc = new EffectList();

	public static ByteBlock[] bgImages;

	public static int[] bgImageWidths;

	public static int[] bgImageHeights;

	public UiManager()
	{
		instance = this;
		menu = new MenuUI();
		bny = new PanelWindow();
		loginScene = new NetworkState();
		fi = new fu();
		promptField = new ChatField();
	}

	public void SetValue(int key, object value)
	{
		// The dialog is cleared before anything else, so it closes even when the key matches no
		// case.
		CloseDialog();
		switch (key)
		{
		case 11115:
			PlayerCharacter character = (PlayerCharacter)value;
			Network.GetInstance().PlayerMenu(character.charID, character.menuSelect, menu.selected);
			break;
		case 88817:
			Network.GetInstance().MenuEntry();
			break;
		case 88818:
			// The value must be a boxed short, not an int, and is sent with the prompt field's
			// current text.
			Network.GetInstance().ServerPrompt((short)value, promptField.tfChat.GetText());
			break;
		case 88819:
			Network.GetInstance().ServerMenu((short)value);
			break;
		case 88820:
		case 88822:
			Network.GetInstance().NpcMenu(PlayerCharacter.k().npcFocus.template.npcTemplateId, menu.selected);
			break;
		case 88829:
			Network.GetInstance().Prompt((int)value, promptField.tfChat.GetText());
			break;
		case 88830:
			bny.OpenInventory();
			bny.Show();
			break;
		case 88831:
			Network.GetInstance().Popup();
			break;
		case 888351:
			Network.GetInstance().SetPetStatus(5);
			break;
		case 888392:
			Network.GetInstance().MagicTree(menu.selected);
			break;
		case 888397:
			Network.GetInstance().Confirm((string)value);
			break;
		default:
			// Unlisted keys act only when value is an Npc; the key itself is then sent as the menu
			// choice.
			if (value is Npc)
			{
				Network.GetInstance().NpcMenu(((Npc)value).template.npcTemplateId, key);
			}
			break;
		}
	}

	public static void Tap(int x, int y)
	{
		// A tap sets all three pointer flags at once, so the same frame sees it as pressed,
		// clicked and released.
		bmv = pointerX = x;
		pointerY = y;
		isPointerReleased = isPointerClicked = isPointerDown = true;
	}

	public static bool IsPointerIn(int x, int y, int w, int h)
	{
		// Half-open box: with x 10 and w 5, a pointer at 14 is inside and one at 15 is outside.
		return pointerX >= x && pointerX < x + w && pointerY >= y && pointerY < y + h;
	}

	public static void ClearPointer()
	{
		isPointerReleased = isPointerClicked = isPointerDown = false;
	}

	public static void ClearKeys()
	{
		System.Array.Clear(keyPressed);
		System.Array.Clear(keyHeld);
	}

	public static void ClearInput()
	{
		ClearKeys();
		ClearPointer();
	}

	public static void CloseMenuAndDialog()
	{
		menu.showMenu = false;
		CloseDialog();
		ClearInput();
	}

	public static void ShowYesNoDialog(string text, MenuItem yes, MenuItem no)
	{
		dialogText = text;
		dialogCommands = new MenuItem[] { yes, no };
	}

	public static void ShowOneButtonDialog(string text, int action, object value)
	{
		// The button carries instance, action and value; ShowMessage passes action 0 and null,
		// which SetValue handles by only closing the dialog.
		dialogCommands = new MenuItem[] { new MenuItem(AppSettings.Text120, instance, action, value) };
		dialogText = text;
	}

	public static void ShowMessage(string text)
	{
		ShowOneButtonDialog(text, 0, null);
	}

	public static void CloseDialog()
	{
		dialogCommands = null;
	}

	public static bool IsHighGraphics()
	{
		return !isLowGraphics;
	}

	public static ByteBlock bl(string name)
	{
		UnityEngine.Texture2D texture = UnityEngine.Resources.Load<UnityEngine.Texture2D>(name);
		// Loads a Texture2D from Unity Resources by name and wraps it, giving null when no such
		// resource exists.
		return texture == null ? null : new ByteBlock { texture = texture };
	}

	public static void LoadBackgroundImages(int bg)
	{
		bgImages = new ByteBlock[] { bl("bg" + bg) };
		bgImageWidths = new int[] { Canvas.GetImageWidth(bgImages[0]) };
		bgImageHeights = new int[] { Canvas.GetImageHeight(bgImages[0]) };
	}

	public static void FillScreen(Canvas canvas)
	{
		canvas.FillRect(0, 0, screenWidth, screenHeight);
	}

	public static void ResetClip(Canvas canvas)
	{
		// Content is translated by (tx, ty), so a clip at (-tx, -ty) covers the whole screen.
		canvas.SetClip(-canvas.GetTranslateX(), -canvas.GetTranslateY(), screenWidth, screenHeight);
	}

	public static EffectPlayer GetEffectPlayer()
	{
		return EffectPlayer.GetInstance();
	}

	public static void TickTaskTimer()
	{
		if (taskTimer > 0)
		{
			taskTimer--;
		}
	}

	public static void Log(string text, int level)
	{
		Debug.WriteLine(text, level.ToString());
	}

	public static void PaintDialog(Canvas canvas)
	{
		if (DetailPanel.npcChat != null)
		{
			DetailPanel.npcChat.Paint(canvas);
		}
		if (DetailPanel.messageDialog != null)
		{
			DetailPanel.messageDialog.Paint(canvas);
		}
		if (dialogCommands != null)
		{
			// Dialog text sits above the button row, whose top is screenHeight - MenuUI.ITEM_H.
			PaintDialogBox(canvas, dialogText, screenHeight - MenuUI.ITEM_H);
			for (int i = 0; i < dialogCommands.Length; i++)
			{
				// Buttons are centred in equal slices: two commands on an 800-wide screen sit at x
				// 200 and 600.
				ColorCodes.defaultFont.DrawString(canvas, dialogCommands[i].caption, screenWidth * (2 * i + 1) / (2 * dialogCommands.Length), screenHeight - MenuUI.ITEM_H + 9, 2);
			}
		}
	}

	public static void PaintDialogBox(Canvas canvas, string text, int y)
	{
		string[] lines = ColorCodes.defaultFont.WrapText(text, screenWidth - 20);
		// Each line takes 12 pixels plus 10 padding: three lines above y 450 start at 450 - 36 -
		// 10 = 404, and the box fills from there to the bottom.
		int top = y - lines.Length * 12 - 10;
		canvas.SetColor(0);
		canvas.FillRect(0, top, screenWidth, screenHeight - top);
		for (int i = 0; i < lines.Length; i++)
		{
			ColorCodes.defaultFont.DrawString(canvas, lines[i], 10, top + 5 + i * 12, 0);
		}
	}
}
