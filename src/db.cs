public class db
{
}
