public class NpcTemplate
{
}
