public class dw
{
}
