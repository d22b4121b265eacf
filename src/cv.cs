public class cv
{
}
