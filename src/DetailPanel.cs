/// <summary>
/// Text panels with up to two MenuItem buttons. The Show methods put a new panel in the shared
/// npcChat or messageDialog, ignoring time and npc, and SetValue with action 1000 or 1001 clears
/// messageDialog. Update clears the pointer and performs the first button whose 64-pixel-wide area
/// holds it; Paint draws the text box near the screen bottom and centres each caption 32 pixels
/// into its button.
/// </summary>
public class DetailPanel : IValueSink
{
	public static DetailPanel npcChat;

	public static DetailPanel messageDialog;

	public MenuItem cmdMsg1;

	public MenuItem cmdMsg2;

	public string text;

	public DetailPanel(string text)
	{
		this.text = text;
	}

	public static void ShowMessageDialog(string text, int time, Npc npc)
	{
		DetailPanel.messageDialog = new DetailPanel(text);
	}

	public static void ShowNpcChat(string text, int time, Npc npc)
	{
		DetailPanel.npcChat = new DetailPanel(text);
	}

	public static void ShowNpcMenuChat(string text, int time, Npc npc)
	{
		DetailPanel.ShowNpcChat(text, time, npc);
	}

	public void SetValue(int action, object value)
	{
		if (action == 1000 || action == 1001)
		{
			DetailPanel.messageDialog = null;
		}
	}

	public void Update()
	{
		foreach (MenuItem command in new MenuItem[] { this.cmdMsg1, this.cmdMsg2 })
		{
			if (command != null && UiManager.IsPointerIn(command.x, command.y, 64, MenuUI.ITEM_H))
			{
				UiManager.ClearPointer();
				command.Perform();
				return;
			}
		}
	}

	public void Paint(Canvas canvas)
	{
		UiManager.PaintDialogBox(canvas, this.text, UiManager.screenHeight - 35);
		foreach (MenuItem command in new MenuItem[] { this.cmdMsg1, this.cmdMsg2 })
		{
			if (command != null)
			{
				ColorCodes.defaultFont.DrawString(canvas, command.caption, command.x + 32, command.y + 10, 2);
			}
		}
	}
}
