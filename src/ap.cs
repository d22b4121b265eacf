public class ap
{
}
