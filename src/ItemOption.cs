public class ItemOption
{
}
