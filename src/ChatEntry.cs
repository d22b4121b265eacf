public class ChatEntry
{
}
