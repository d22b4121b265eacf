public class Canvas
{
}
