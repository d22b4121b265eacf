public class Clock
{
}
