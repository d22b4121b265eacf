/// <summary>
/// A scene kept as one lazily created instance, plus two shared static fields.
/// </summary>
public class et : SceneBase
{
	public static bool ba;

	public static object axl;

	private static et instance;

	public static et GetInstance()
	{
		if (instance == null)
		{
			instance = new et();
		}
		return instance;
	}
}
