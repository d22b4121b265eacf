public class ChatInputField
{
}
