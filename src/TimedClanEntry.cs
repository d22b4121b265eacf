// A clan panel entry that stays for a while: each frame step counts it down and the last one takes it off the list.
public class TimedClanEntry
{
	public static EffectList entries = new EffectList();

	private int frames = 100;

	public void CountDown()
	{
		if (--this.frames <= 0)
		{
			TimedClanEntry.entries.Remove(this);
		}
	}
}
