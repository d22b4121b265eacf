public class ItemSlot
{
}
