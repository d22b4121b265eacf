public class EffectPlayer
{
}
