public class df
{
}
