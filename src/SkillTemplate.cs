public class SkillTemplate
{
}
