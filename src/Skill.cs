public class Skill
{
}
