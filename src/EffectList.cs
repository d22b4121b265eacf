public class EffectList
{
}
