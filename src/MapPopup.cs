/// <summary>
/// Keeps clickable labels placed in world coordinates in one shared list. UpdateAll checks each for
/// a click, and DrawAll paints each one whose isPaint is set as a W by H box. The box sits
/// bottom-centred on the popup's point, with the text inside it.
/// </summary>
public class MapPopup
{
	public static EffectList popups = new EffectList();

	public const int W = 60;

	public const int H = 24;

	public string text;

	public int x;

	public int y;

	public MenuItem command;

	public bool isWayPoint;

	public bool isPaint;

	public MapPopup(string text, int x, int y)
	{
		this.text = text;
		this.x = x;
		this.y = y;
	}

	public static void Add(MapPopup popup)
	{
		MapPopup.popups.Add(popup);
	}

	public static void UpdateAll()
	{
		for (int i = 0; i < MapPopup.popups.c(); i++)
		{
			((MapPopup)MapPopup.popups.Get(i)).CheckClick();
		}
	}

	public void CheckClick()
	{
		// The hit box is the drawn box shifted into screen space by the camera; popups without a
		// command ignore clicks.
		if (this.command != null && UiManager.isPointerReleased && UiManager.isPointerClicked && UiManager.IsPointerIn(this.x - W / 2 - WorldScene.CameraX, this.y - H - WorldScene.CameraY, W, H))
		{
			// A hit clears both click flags before acting, so no other popup or control handles
			// the same click.
			UiManager.isPointerReleased = (UiManager.isPointerClicked = false);
			this.command.Perform();
		}
	}

	public static void DrawAll(Canvas canvas)
	{
		for (int i = 0; i < MapPopup.popups.c(); i++)
		{
			MapPopup popup = (MapPopup)MapPopup.popups.Get(i);
			if (popup.isPaint)
			{
				MapPopup.DrawBox(canvas, popup.x - W / 2, popup.y - H, W, H, 16777215, popup.isWayPoint);
				ColorCodes.defaultFont.DrawString(canvas, popup.text, popup.x, popup.y - H + 6, 2);
			}
		}
	}

	public static void DrawBox(Canvas canvas, int x, int y, int w, int h, int color, bool wayPoint)
	{
		canvas.SetColor(color);
		canvas.FillRect(x, y, w, h);
	}
}
