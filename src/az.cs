public class az
{
}
