public class fu
{
}
