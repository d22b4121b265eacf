public class ColorCodes
{
}
