public class eo
{
}
