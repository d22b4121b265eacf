/// <summary>
/// A scene holding the resource download's shared static state. StartDownload activates this scene,
/// then asks Network for a resource update; ShowMessage hands its text to UiManager.
/// </summary>
public class fu : SceneBase
{
	public static string ty;

	public static string serverMessage;

	public static bool tx;

	public static string uc = string.Empty;

	public static bool isDownloadComplete;

	public static int downloadPercent;

	public static string statusText;

	public static int totalFiles;

	public static int receivedFiles;

	public static int uo;

	public static bool isUpToDate;

	public void StartDownload()
	{
		Activate();
		Network.GetInstance().ResourceUpdate(1, null);
	}

	public static void ShowMessage(string text)
	{
		UiManager.ShowMessage(text);
	}
}
