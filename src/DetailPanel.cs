public class DetailPanel
{
}
