public class SkillDatabase
{
}
