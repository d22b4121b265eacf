/// <summary>
/// When auto mode is on, draws the damage, HP and MP thresholds as numbers near the top left, 12
/// pixels apart.
/// </summary>
public class AutomationController
{
	public static void DrawInfoOverlay(Canvas canvas)
	{
		if (!ChatCommands.autoModeEnabled)
		{
			return;
		}
		ColorCodes.defaultFont.DrawString(canvas, Logger.FormatNumber(ChatCommands.damageThreshold), 5, 5, 0);
		ColorCodes.defaultFont.DrawString(canvas, Logger.FormatNumber(ChatCommands.hpThreshold), 5, 17, 0);
		ColorCodes.defaultFont.DrawString(canvas, Logger.FormatNumber(ChatCommands.mpThreshold), 5, 29, 0);
	}
}
