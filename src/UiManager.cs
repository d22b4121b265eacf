public class UiManager
{
}
