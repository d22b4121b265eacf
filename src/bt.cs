public class bt
{
}
