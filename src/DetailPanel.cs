public class DetailPanel : IValueSink
{
	public static DetailPanel ahq;

	public static DetailPanel ahr;

	public MenuItem cmdMsg1;

	public MenuItem cmdMsg2;

	public static void b(string text, int time, Npc npc)
	{
		DetailPanel.ahr = new DetailPanel();
	}

	public static void c(string text, int time, Npc npc)
	{
		DetailPanel.ahq = new DetailPanel();
	}

	public static void e(string text, int time, Npc npc)
	{
		DetailPanel.c(text, time, npc);
	}

	public void SetValue(int action, object value)
	{
		if (action == 1000 || action == 1001)
		{
			DetailPanel.ahr = null;
		}
	}
}
