public class Main
{
}
