public class MobTemplate
{
}
