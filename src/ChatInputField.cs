/// <summary>
/// A text buffer fed by the static HandleKey, which edits only the field last given Focus, shared
/// across all instances. Key 13 sets isEnter for the owner to consume, 8 deletes the last
/// character, and any code from 32 up is appended while shorter than maxLength (500 unless set),
/// digits only in numeric mode.
/// </summary>
public class ChatInputField
{
	public const int ModeAny = 0;

	public const int ModeNumeric = 1;

	public static ChatInputField focus;

	public string name = string.Empty;

	public string strInfo;

	public bool isEnter;

	private string text = string.Empty;

	private int maxLength = 500;

	private int mode;

	public void SetText(string text)
	{
		this.text = text ?? string.Empty;
		this.isEnter = false;
	}

	public string GetText()
	{
		return this.text;
	}

	public void SetMaxLength(int maxLength)
	{
		this.maxLength = maxLength;
	}

	public void SetMode(int mode)
	{
		this.mode = mode;
	}

	public void Focus()
	{
		ChatInputField.focus = this;
	}

	public static void HandleKey(int key)
	{
		ChatInputField field = ChatInputField.focus;
		if (field == null)
		{
			return;
		}
		if (key == 13)
		{
			field.isEnter = true;
		}
		else if (key == 8)
		{
			if (field.text.Length > 0)
			{
				field.text = field.text.Substring(0, field.text.Length - 1);
			}
		}
		else if (key >= 32 && field.text.Length < field.maxLength && (field.mode != ModeNumeric || (key >= '0' && key <= '9')))
		{
			field.text += (char)key;
		}
	}
}
