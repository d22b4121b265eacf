public class GameConfig
{
}
