public class AutomationController
{
	public static void DrawInfoOverlay(Canvas a)
	{
		if (!ChatCommands.autoModeEnabled)
		{
			return;
		}
		ColorCodes.aa.h(a, Format.k(ChatCommands.damageThreshold), 5, 5, 0);
		ColorCodes.aa.h(a, Format.k(ChatCommands.hpThreshold), 5, 17, 0);
		ColorCodes.aa.h(a, Format.k(ChatCommands.mpThreshold), 5, 29, 0);
	}
}
