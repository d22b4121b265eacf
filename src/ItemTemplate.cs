public class ItemTemplate
{
}
