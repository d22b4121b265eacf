public class ErrorLog
{
}
