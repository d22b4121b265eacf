/// <summary>
/// A SceneBase subclass with one lazily created shared instance via GetInstance.
/// </summary>
public class GameState : SceneBase
{
	public static EffectList sd;

	private static GameState instance;

	public static GameState GetInstance()
	{
		if (instance == null)
		{
			instance = new GameState();
		}
		return instance;
	}
}
