public class StringUtil
{
}
