public class fn
{
}
