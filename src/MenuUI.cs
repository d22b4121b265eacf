public class MenuUI
{
}
