public class en
{
}
