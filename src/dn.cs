public class dn
{
}
