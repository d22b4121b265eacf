public class FileStore
{
}
