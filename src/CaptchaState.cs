// The captcha's state: s and m are set as the server answers; DrawImage shows its image over the player.
public class CaptchaState
{
	public static bool s;

	public static bool m;

	public static void DrawImage(Canvas canvas, int x, int y)
	{
		if (WorldScene.CaptchaImage != null)
		{
			canvas.DrawImage(WorldScene.CaptchaImage, x, y - 60, Canvas.anchorHCenter | Canvas.anchorBottom);
		}
	}
}
