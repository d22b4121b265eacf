/// <summary>
/// One shared chat line whose typed text is passed on when Enter is pressed. Open gives it a sink,
/// resets and focuses its ChatInputField and shows it; OpenForCommand sets the prompt and stores
/// its MenuItem after calling Open, because Open clears the command. HandleEnter acts only when
/// shown with Enter set: it clears the flag, then either hides the field and performs the command
/// or writes the text and OpenTo's recipient to the sink.
/// </summary>
public class ChatField
{
	private static ChatField instance;

	public bool isShow;

	public string strChat = string.Empty;

	public string to = string.Empty;

	public ChatInputField tfChat = new ChatInputField();

	private IStringSink sink;

	private MenuItem command;

	public static ChatField GetInstance()
	{
		if (ChatField.instance == null)
		{
			ChatField.instance = new ChatField();
		}
		return ChatField.instance;
	}

	public void OpenForCommand(string text, MenuItem command, int mode)
	{
		this.strChat = text;
		this.tfChat.SetMode(mode);
		this.Open(null, string.Empty);
		this.command = command;
	}

	public void Open(IStringSink sink, string text)
	{
		this.sink = sink;
		this.command = null;
		this.tfChat.SetText(text);
		this.tfChat.Focus();
		this.isShow = true;
	}

	public void OpenTo(IStringSink sink, string to)
	{
		this.to = to;
		this.Open(sink, string.Empty);
	}

	public void HandleEnter()
	{
		if (!this.isShow || !this.tfChat.isEnter)
		{
			return;
		}
		this.tfChat.isEnter = false;
		if (this.command != null)
		{
			this.isShow = false;
			this.command.Perform();
			return;
		}
		this.sink?.Write(this.tfChat.GetText(), this.to);
	}

	public void PaintText(Canvas canvas)
	{
		if (this.isShow)
		{
			ColorCodes.defaultFont.DrawString(canvas, this.strChat + this.tfChat.GetText(), 5, UiManager.screenHeight - 20, 0);
		}
	}

	public void PaintWithBackground(Canvas canvas)
	{
		if (this.isShow)
		{
			canvas.SetColor(0);
			canvas.FillRect(0, UiManager.screenHeight - 30, UiManager.screenWidth, 30);
			this.PaintText(canvas);
		}
	}
}
