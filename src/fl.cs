public class fl
{
}
