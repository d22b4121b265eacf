public class el
{
}
