public class ItemDrop
{
}
