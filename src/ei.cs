public class ei
{
}
