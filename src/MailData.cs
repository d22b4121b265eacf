public class MailData
{
}
