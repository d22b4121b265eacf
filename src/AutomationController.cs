public class AutomationController
{
}
