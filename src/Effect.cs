public class Effect
{
}
