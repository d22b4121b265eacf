public class fl : SceneBase
{
	private static fl instance;

	public static fl a()
	{
		if (instance == null)
		{
			instance = new fl();
		}
		return instance;
	}
}
