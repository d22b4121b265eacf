public class df
{
	public static EffectList amj = new EffectList();

	public const int W = 60;

	public const int H = 24;

	public string text;

	public int x;

	public int y;

	public MenuItem command;

	public bool isWayPoint;

	public bool isPaint;

	public df(string text, int x, int y)
	{
		this.text = text;
		this.x = x;
		this.y = y;
	}

	public static void d(df popup)
	{
		df.amj.Add(popup);
	}

	public static void l()
	{
		for (int i = 0; i < df.amj.c(); i++)
		{
			((df)df.amj.Get(i)).c();
		}
	}

	public void c()
	{
		if (this.command != null && UiManager.isPointerReleased && UiManager.isPointerClicked && UiManager.IsPointerIn(this.x - W / 2 - WorldScene.CameraX, this.y - H - WorldScene.CameraY, W, H))
		{
			UiManager.isPointerReleased = (UiManager.isPointerClicked = false);
			this.command.Perform();
		}
	}

	public static void k(Canvas a)
	{
		for (int i = 0; i < df.amj.c(); i++)
		{
			df popup = (df)df.amj.Get(i);
			if (popup.isPaint)
			{
				df.g(a, popup.x - W / 2, popup.y - H, W, H, 16777215, popup.isWayPoint);
				ColorCodes.defaultFont.DrawString(a, popup.text, popup.x, popup.y - H + 6, 2);
			}
		}
	}

	public static void g(Canvas a, int x, int y, int w, int h, int color, bool wayPoint)
	{
		a.SetColor(color);
		a.FillRect(x, y, w, h);
	}
}
