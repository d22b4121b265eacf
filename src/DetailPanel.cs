public class DetailPanel : IValueSink
{
	public static DetailPanel ahq;

	public static DetailPanel ahr;

	public string text;

	public int time;

	public Npc npc;

	public MenuItem cmdMsg1;

	public MenuItem cmdMsg2;

	public DetailPanel(string text, int time, Npc npc)
	{
		this.text = text;
		this.time = time;
		this.npc = npc;
	}

	public static void b(string text, int time, Npc npc)
	{
		DetailPanel.ahr = new DetailPanel(text, time, npc);
	}

	public static void c(string text, int time, Npc npc)
	{
		DetailPanel.ahq = new DetailPanel(text, time, npc);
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
