// Requests that the handler's replies answer under -28, -74 and -87 go under that command (and its sub-command);
// the others have numbers of their own.
public class Network
{
	private static Network instance;

	public static Network a()
	{
		if (Network.instance == null)
		{
			Network.instance = new Network();
		}
		return Network.instance;
	}

	private static void Send(ItemInfo msg)
	{
		Session.Current?.Send(msg);
	}

	private static void Send(sbyte command)
	{
		Network.Send(new ItemInfo(command));
	}

	private static void Send(sbyte command, sbyte sub)
	{
		ItemInfo msg = new ItemInfo(command);
		msg.b().c(sub);
		Network.Send(msg);
	}

	private static void Send(sbyte command, sbyte sub, short id)
	{
		ItemInfo msg = new ItemInfo(command);
		msg.b().c(sub);
		msg.b().g(id);
		Network.Send(msg);
	}

	public void @as(int first, int second)
	{
		ItemInfo msg = new ItemInfo(1);
		msg.b().i(first);
		msg.b().i(second);
		Network.Send(msg);
	}

	public void ae(sbyte gender)
	{
		Network.Send(2, gender);
	}

	public void aq()
	{
		Network.Send(3);
	}

	public void ar(int type)
	{
		Network.Send(4, (sbyte)type);
	}

	public void at(int seconds)
	{
		ItemInfo msg = new ItemInfo(5);
		msg.b().i(seconds);
		Network.Send(msg);
	}

	public void au()
	{
		PlayerCharacter me = PlayerCharacter.k();
		me.cxSend = me.ScreenX;
		me.cySend = me.ScreenY;
		ItemInfo msg = new ItemInfo(6);
		msg.b().g((short)me.ScreenX);
		msg.b().g((short)me.ScreenY);
		Network.Send(msg);
	}

	public void bg(int skillTemplateId)
	{
		Network.Send(7, (sbyte)skillTemplateId);
	}

	public void c()
	{
		Network.Send(8);
	}

	public void ce()
	{
		Network.Send(-87);
	}

	public void cf()
	{
		Network.Send(-28, 6);
	}

	public void cg()
	{
		Network.Send(-28, 7);
	}

	public void ch()
	{
		Network.Send(-28, 8);
	}

	public void ci()
	{
		Network.Send(9);
	}

	public void cr(int mapId)
	{
		ItemInfo msg = new ItemInfo(-28);
		msg.b().c(10);
		msg.b().c((sbyte)mapId);
		Network.Send(msg);
	}

	public void dm(int imageId)
	{
		ItemInfo msg = new ItemInfo(10);
		msg.b().g((short)imageId);
		Network.Send(msg);
	}

	public void dn()
	{
		Network.Send(11);
	}

	public void dx(int kind, int value)
	{
		ItemInfo msg = new ItemInfo(12);
		msg.b().c((sbyte)kind);
		msg.b().i(value);
		Network.Send(msg);
	}

	public void dy(int action, string text)
	{
		ItemInfo msg = new ItemInfo(-74);
		msg.b().c((sbyte)action);
		if (text != null)
		{
			msg.b().o(text);
		}
		Network.Send(msg);
	}

	public void eb(string topName, sbyte index)
	{
		ItemInfo msg = new ItemInfo(13);
		msg.b().o(topName);
		msg.b().c(index);
		Network.Send(msg);
	}

	public void eg(sbyte index)
	{
		Network.Send(14, index);
	}

	public void ei(sbyte type)
	{
		Network.Send(15, type);
	}

	public void eo(int type)
	{
		Network.Send(16, (sbyte)type);
	}

	public void et(int action, int id)
	{
		ItemInfo msg = new ItemInfo(17);
		msg.b().c((sbyte)action);
		msg.b().i(id);
		Network.Send(msg);
	}

	public void g(int action, EffectList items)
	{
		ItemInfo msg = new ItemInfo(18);
		msg.b().c((sbyte)action);
		msg.b().c((sbyte)items.c());
		for (int i = 0; i < items.c(); i++)
		{
			msg.b().c((sbyte)((ItemSlot)items.d(i)).indexUI);
		}
		Network.Send(msg);
	}

	public void h(int action, int playerId, int index, int quantity)
	{
		ItemInfo msg = new ItemInfo(19);
		msg.b().c((sbyte)action);
		msg.b().i(playerId);
		msg.b().c((sbyte)index);
		msg.b().i(quantity);
		Network.Send(msg);
	}

	public void p(int index)
	{
		Network.Send(20, (sbyte)index);
	}

	public void q(int charId)
	{
		ItemInfo msg = new ItemInfo(21);
		msg.b().i(charId);
		Network.Send(msg);
	}

	public void v(int type, int where, int index, int templateId)
	{
		ItemInfo msg = new ItemInfo(22);
		msg.b().c((sbyte)type);
		msg.b().c((sbyte)where);
		msg.b().c((sbyte)index);
		msg.b().g((short)templateId);
		Network.Send(msg);
	}

	public void Chat(string text)
	{
		ItemInfo msg = new ItemInfo(23);
		msg.b().o(text);
		Network.Send(msg);
	}

	public void AttackMob(Skill skill, Mob mob)
	{
		ItemInfo msg = new ItemInfo(24);
		msg.b().g(skill.skillId);
		msg.b().i(mob.mobId);
		Network.Send(msg);
	}

	public void AttackChar(Skill skill, PlayerCharacter target)
	{
		ItemInfo msg = new ItemInfo(25);
		msg.b().g(skill.skillId);
		msg.b().i(target.charID);
		Network.Send(msg);
	}

	public void PlayerMenu(int charId, short select, int index)
	{
		ItemInfo msg = new ItemInfo(30);
		msg.b().i(charId);
		msg.b().g(select);
		msg.b().c((sbyte)index);
		Network.Send(msg);
	}

	public void NpcMenu(int templateId, int index)
	{
		ItemInfo msg = new ItemInfo(31);
		msg.b().g((short)templateId);
		msg.b().c((sbyte)index);
		Network.Send(msg);
	}

	public void ServerMenu(short value)
	{
		ItemInfo msg = new ItemInfo(32);
		msg.b().g(value);
		Network.Send(msg);
	}

	public void MagicTree(int index)
	{
		Network.Send(33, (sbyte)index);
	}

	public void Confirm(string text)
	{
		ItemInfo msg = new ItemInfo(34);
		msg.b().o(text);
		Network.Send(msg);
	}

	public void ServerPrompt(short value, string text)
	{
		ItemInfo msg = new ItemInfo(35);
		msg.b().g(value);
		msg.b().o(text);
		Network.Send(msg);
	}

	public void Prompt(int value, string text)
	{
		ItemInfo msg = new ItemInfo(36);
		msg.b().i(value);
		msg.b().o(text);
		Network.Send(msg);
	}

	public void MenuEntry()
	{
		Network.Send(37);
	}

	public void Captcha(string keys)
	{
		ItemInfo msg = new ItemInfo(38);
		msg.b().o(keys);
		Network.Send(msg);
	}

	public void Popup()
	{
		Network.Send(39);
	}

	public void Buy(int kind, int templateId)
	{
		Network.Send(40, (sbyte)kind, (short)templateId);
	}

	public void Sell(int where, int index, int templateId)
	{
		ItemInfo msg = new ItemInfo(41);
		msg.b().c((sbyte)where);
		msg.b().c((sbyte)index);
		msg.b().g((short)templateId);
		Network.Send(msg);
	}

	public void Consign(int action, int itemId)
	{
		Network.Send(42, (sbyte)action, (short)itemId);
	}

	public void ShopItem(int action, int templateId)
	{
		Network.Send(43, (sbyte)action, (short)templateId);
	}

	public void Map(int index)
	{
		Network.Send(44, (sbyte)index);
	}
}
