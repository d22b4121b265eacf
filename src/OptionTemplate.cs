public class OptionTemplate
{
}
