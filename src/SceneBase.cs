/// <summary>
/// Scene base with empty Update and Paint; Activate stores it in UiManager.bnw.
/// </summary>
public class SceneBase
{
	public static int touchedButton;

	public static int tb;

	public virtual void Update()
	{
	}

	public virtual void Paint(Canvas canvas)
	{
	}

	public void Activate()
	{
		UiManager.bnw = this;
	}
}
