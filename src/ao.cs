public class ao
{
}
