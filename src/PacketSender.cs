/// <summary>
/// Appends effect overlays to the shared EffectOverlay.active list: the shorter overload passes
/// direction 0, and the character overload starts the effect at that character's screen position
/// and attaches it.
/// </summary>
public class PacketSender
{
	public static void AddEffect(int id, int x, int y, int loop)
	{
		PacketSender.AddEffect(id, x, y, loop, 0);
	}

	public static void AddEffect(int id, int x, int y, int loop, int dir)
	{
		EffectOverlay.active.Add(new EffectOverlay(id, x, y, loop, dir, null, false));
	}

	public static void AddCharacterEffect(int id, PlayerCharacter character, int loop)
	{
		EffectOverlay.active.Add(new EffectOverlay(id, character.ScreenX, character.ScreenY, loop, 0, character, false));
	}
}
