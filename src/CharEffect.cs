public class CharEffect
{
}
