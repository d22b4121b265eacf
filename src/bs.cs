public class bs
{
}
