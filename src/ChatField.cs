public class ChatField
{
	private static ChatField instance;

	public bool isShow;

	public string strChat = string.Empty;

	public string to = string.Empty;

	public ChatInputField tfChat = new ChatInputField();

	private IStringSink sink;

	private MenuItem command;

	public static ChatField d()
	{
		if (ChatField.instance == null)
		{
			ChatField.instance = new ChatField();
		}
		return ChatField.instance;
	}

	public void a(string text, MenuItem command, int mode)
	{
		this.strChat = text;
		this.tfChat.af(mode);
		this.f(null, string.Empty);
		this.command = command;
	}

	public void f(IStringSink sink, string text)
	{
		this.sink = sink;
		this.command = null;
		this.tfChat.aa(text);
		this.tfChat.b();
		this.isShow = true;
	}

	public void g(IStringSink sink, string to)
	{
		this.to = to;
		this.f(sink, string.Empty);
	}

	public void i()
	{
		if (!this.isShow || !this.tfChat.isEnter)
		{
			return;
		}
		this.tfChat.isEnter = false;
		if (this.command != null)
		{
			this.isShow = false;
			this.command.b();
			return;
		}
		this.sink?.Write(this.tfChat.y(), this.to);
	}

	public void k(Canvas a)
	{
		if (this.isShow)
		{
			ColorCodes.defaultFont.DrawString(a, this.strChat + this.tfChat.y(), 5, UiManager.screenHeight - 20, 0);
		}
	}

	public void j(Canvas a)
	{
		if (this.isShow)
		{
			a.SetColor(0);
			a.FillRect(0, UiManager.screenHeight - 30, UiManager.screenWidth, 30);
			this.k(a);
		}
	}
}
