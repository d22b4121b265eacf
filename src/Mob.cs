public class Mob
{
}
