public class bp
{
}
