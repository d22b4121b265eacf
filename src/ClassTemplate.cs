public class ClassTemplate
{
}
