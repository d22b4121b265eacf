public class AutoItemManager
{
}
