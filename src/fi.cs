public class fi
{
}
