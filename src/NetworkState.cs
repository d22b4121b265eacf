// The login screen (UiManager.loginScene) and the flags of the data the server sends after the login.
public class NetworkState : SceneBase
{
	public static bool oz;

	public static bool pe;

	public static bool isResourceDataPending;

	public static bool isNpcDataPending;

	public static bool isSkillDataPending;

	public static bool isItemDataPending;

	public static bool qh;

	public static ByteBlock pk;

	public bool isLogin2;

	// After a registration the login screen shows again.
	public void OnRegistered()
	{
		this.Activate();
	}

	// The login was accepted: this screen, which draws nothing here, has nothing to change.
	public void OnLoginAccepted()
	{
	}
}
