public class ItemTable
{
}
