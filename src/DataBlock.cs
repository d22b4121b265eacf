public class DataBlock
{
}
