/// <summary>
/// A scene whose single instance is created on the first GetInstance call.
/// </summary>
public class fl : SceneBase
{
	private static fl instance;

	public static fl GetInstance()
	{
		if (instance == null)
		{
			instance = new fl();
		}
		return instance;
	}
}
