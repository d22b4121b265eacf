public class fu : SceneBase
{
	public static string ty;

	public static string tv;

	public static bool tx;

	public static string uc = string.Empty;

	public static bool ue;

	public static int uf;

	public static string ug;

	public static int uh;

	public static int uj;

	public static int uo;

	public static bool up;

	public void o()
	{
		Activate();
		Network.GetInstance().ResourceUpdate(1, null);
	}

	public static void d(string text)
	{
		UiManager.ShowMessage(text);
	}
}
