/*
 * Chat bubbles kept in one shared list. AddOrReplace finds an entry by id and replaces it in
 * place; otherwise an index of -1 appends and any other index inserts there. Paint stacks the
 * lines upward in 12-pixel steps, ending just above y, centred on x.
 */
using System.Collections.Generic;

public class ChatEntry
{
	public static List<ChatEntry> list = new List<ChatEntry>();

	public int type;

	public int id;

	public int playerId;

	public string playerName;

	public int role;

	public long time;

	public string[] chat;

	public int color;

	public int recieve;

	public int maxCap;

	public string[] option;

	public static void AddOrReplace(ChatEntry entry, int index, bool marked)
	{
		int old = list.FindIndex(e => e.id == entry.id);
		if (old >= 0)
		{
			list[old] = entry;
		}
		else if (index == -1)
		{
			list.Add(entry);
		}
		else
		{
			list.Insert(index, entry);
		}
	}

	public void Paint(Canvas canvas, int x, int y, int dir)
	{
		for (int i = 0; i < this.chat.Length; i++)
		{
			ColorCodes.defaultFont.DrawString(canvas, this.chat[i], x, y - (this.chat.Length - i) * 12, 2);
		}
	}
}
