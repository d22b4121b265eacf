/// <summary>
/// An Npc subclass with fields for a magic tree's position, level, pea counts, pea positions and
/// update flags; its constructor passes everything to the Npc constructor and sets none of them
/// itself.
/// </summary>
public class MagicTreeNpc : Npc
{
	public short id;

	public string name;

	public short x;

	public short y;

	public sbyte level;

	public short currPeas;

	public short maxPeas;

	public short remainPeas;

	public string strInfo;

	public int timeToRecieve;

	public int[] peaPostionX;

	public int[] peaPostionY;

	public bool isUpdate;

	public bool isUpdateTree;

	public bool isPeasEffect;

	public long cur;

	public MagicTreeNpc(int npcId, sbyte status, short x, short y, sbyte templateId, short avatar) : base(npcId, status, x, y, templateId, avatar)
	{
	}
}
