public class EffectFactory
{
}
