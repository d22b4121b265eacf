public class fx
{
}
