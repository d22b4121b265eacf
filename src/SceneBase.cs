public class SceneBase
{
	public static int ta;

	public static int tb;

	public virtual void fe()
	{
	}

	public virtual void ff(Canvas a)
	{
	}

	public void fa()
	{
		UiManager.bnw = this;
	}
}
