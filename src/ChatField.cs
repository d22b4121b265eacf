public class ChatField
{
}
