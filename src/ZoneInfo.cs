public class ZoneInfo
{
}
