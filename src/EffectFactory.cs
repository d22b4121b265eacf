/// <summary>
/// Queues a new EffectOverlay with loop 1 on the active list.
/// </summary>
public class EffectFactory
{
	public static void Create(int x, int y, bool fly, int targetX, int targetY, PlayerCharacter target, int id)
	{
		EffectOverlay.active.Add(new EffectOverlay(id, x, y, 1, 0, target, fly));
	}
}
