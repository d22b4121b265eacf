public class ds
{
}
