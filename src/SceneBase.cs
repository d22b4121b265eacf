public class SceneBase
{
	public virtual void fe()
	{
	}

	public virtual void ff(Canvas a)
	{
	}
}
