public class ax
{
}
