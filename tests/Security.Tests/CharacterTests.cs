/*
 * Feeds the handler crafted server messages through TestWire.Hand and checks the player state they
 * leave, along with the PlayerCharacter rules that rest on it. Each test begins with Me(), which
 * restarts the wire, clears the entity lists, registers four item templates and returns the shared
 * PlayerCharacter.k() marked alive. Requests the client sends are caught by a Peer and read back
 * as a command and a body. The item table, skill database and world lists are static, so the tests
 * share them.
 */
using Xunit;

// The player's own state as the handler's messages set it, and the rules of PlayerCharacter that rest on it.
public class CharacterTests
{
	/// <summary>
	/// Registers templates 1 to 4 again on every call. Their ninth argument is the part that the
	/// body message copies into body and LegId, which is how the Shirt's 33 and the Pants' 44
	/// appear there.
	/// </summary>
	private static PlayerCharacter Me()
	{
		TestWire.Start();
		WorldScene.ClearEntityLists();
		ItemTable.Add(new ItemTemplate(1, 6, 0, "Potion", "", 0, 0, 0, -1, false));
		ItemTable.Add(new ItemTemplate(2, 0, 0, "Shirt", "", 0, 0, 0, 33, false));
		ItemTable.Add(new ItemTemplate(3, 1, 0, "Pants", "", 0, 0, 0, 44, false));
		ItemTable.Add(new ItemTemplate(4, 8, 0, "Letter", "", 0, 0, 0, -1, false));
		PlayerCharacter me = PlayerCharacter.k();
		me.charID = 1;
		me.IsDead = false;
		// statusMe 1 is the live state that respawn restores and that death replaces with 5.
		me.statusMe = 1;
		return me;
	}

	private static ItemSlot Slot(short templateId)
	{
		return new ItemSlot { template = ItemTable.GetTemplate(templateId), quantity = 1 };
	}

	/// <summary>
	/// The skill gets a 5000 ms cooldown and is added to SkillDatabase, so the skill list message
	/// can find it by id. The type, maxPoint and point arguments decide whether it counts as a
	/// usable attack.
	/// </summary>
	private static Skill Attack(short id, sbyte type, sbyte maxPoint, sbyte point)
	{
		Skill skill = new Skill { skillId = id, point = point, coolDown = 5000, template = new SkillTemplate { id = (sbyte)id, type = type, maxPoint = maxPoint } };
		SkillDatabase.Add(skill);
		return skill;
	}

	[Fact]
	public void StatsMessageSetsThePlayersStats()
	{
		PlayerCharacter me = Me();
		TestWire.Hand(-42, w =>
		{
			w.WriteInt(100); w.WriteInt(90); w.WriteInt(10); w.WriteInt(400); w.WriteInt(300); w.WriteInt(350); w.WriteInt(250);
			// Of these four bytes, the first is read as cspeed and the last as
			// damFrom1000TiemNang; the 1 and 2 between them are not checked here.
			w.WriteByte(5); w.WriteByte(1); w.WriteByte(2); w.WriteByte(3); w.WriteInt(12); w.WriteInt(4); w.WriteByte(6);
			w.WriteInt(1); w.WriteInt(2); w.WriteShort(7); w.WriteShort(8); w.WriteByte(9);
		});
		Assert.Equal((100, 90, 10, 400, 300), (me.cHPGoc, me.cMPGoc, me.cDamGoc, me.cHPFull, me.cMPFull));
		Assert.Equal((350, 250, 5, 3), (me.Hp, me.Mp, me.cspeed, me.damFrom1000TiemNang));
		Assert.Equal((12, 4, 6), (me.cDamFull, me.cDefull, me.cCriticalFull));
		// The two ints 1 and 2 form one 64-bit value with the high half first: 1 × 2^32 + 2 =
		// 4294967298.
		Assert.Equal(4294967298L, me.cTiemNang);
		Assert.Equal((7, 8, 9), (me.expForOneAdd, me.cDefGoc, me.cCriticalGoc));
	}

	[Fact]
	public void BagBodyAndBoxMessagesFillTheSlots()
	{
		PlayerCharacter me = Me();
		// After the head id 5 comes a count of 2 slots. Each slot is a template id, a quantity,
		// two strings and an option count; the second slot has one option with id 2 and param 30.
		TestWire.Hand(-37, w => { w.WriteByte(0); w.WriteShort(5); w.WriteByte(2); w.WriteShort(2); w.WriteInt(1); w.WriteString("i"); w.WriteString("c"); w.WriteByte(0); w.WriteShort(3); w.WriteInt(1); w.WriteString(""); w.WriteString(""); w.WriteByte(1); w.WriteByte(2); w.WriteShort(30); });
		Assert.Equal((5, 33, 44), (me.head, me.body, me.LegId));
		Assert.Equal(30, me.arrItemBody[1].itemOption[0].param);

		TestWire.Hand(-36, w => { w.WriteByte(0); w.WriteByte(3); w.WriteShort(1); w.WriteInt(5); w.WriteString(""); w.WriteString(""); w.WriteByte(0); w.WriteShort(-1); w.WriteShort(3); w.WriteInt(1); w.WriteString(""); w.WriteString(""); w.WriteByte(1); w.WriteByte(2); w.WriteShort(50); });
		// A template id of -1 leaves its slot null, and the five potions in slot 0 become the
		// healing count.
		Assert.Equal(3, me.arrItemBag.Length);
		Assert.Null(me.arrItemBag[1]);
		Assert.Equal(2, me.arrItemBag[2].indexUI);
		Assert.Equal(20, me.arrItemBag[2].compare);
		Assert.Equal(5, WorldScene.HealingItemCount);

		// Using potions lowers the potion count; a slot at zero is emptied.
		TestWire.Hand(-36, w => { w.WriteByte(2); w.WriteByte(0); w.WriteByte(2); });
		// Sub 2 gives slot 0 a new quantity of 2, and the healing count follows it from 5 to 2.
		Assert.Equal(2, WorldScene.HealingItemCount);
		TestWire.Hand(-36, w => { w.WriteByte(2); w.WriteByte(0); w.WriteByte(0); });
		Assert.Null(me.arrItemBag[0]);
		Assert.Equal(0, WorldScene.HealingItemCount);

		TestWire.Hand(-35, w => { w.WriteByte(0); w.WriteByte(2); w.WriteShort(-1); w.WriteShort(4); w.WriteInt(3); w.WriteString(""); w.WriteString(""); w.WriteByte(0); });
		// The box uses the bag's slot layout: slot 0 is -1 and so empty, and slot 1 holds three of
		// template 4.
		Assert.Equal(3, me.arrItemBox[1].quantity);
		Assert.Equal(1, UiManager.bny.hasUse);
	}

	[Fact]
	public void GoldMovesBetweenPurseAndBox()
	{
		PlayerCharacter me = Me();
		TestWire.Hand(-30, w => { w.WriteByte(4); w.WriteInt(1000); w.WriteInt(20); w.WriteInt(77); w.WriteInt(66); w.WriteInt(5); });
		Assert.Equal((1000, 20, 77, 66, 5), (me.xu, me.luong, me.Hp, me.Mp, me.luongKhoa));
		// Sub 4 does not carry the box amount, so it is set to 0 here to give the moves below a
		// known start.
		me.xuInBox = 0;
		TestWire.Hand(-30, w => { w.WriteByte(20); w.WriteInt(300); });
		// Sub 20 moves the amount from purse to box (1000 − 300 = 700, 0 + 300 = 300), and sub 21
		// moves it back (700 + 100, 300 − 100).
		Assert.Equal((700, 300), (me.xu, me.xuInBox));
		TestWire.Hand(-30, w => { w.WriteByte(21); w.WriteInt(100); });
		Assert.Equal((800, 200), (me.xu, me.xuInBox));
	}

	[Fact]
	public void SkillListKeepsOnlyUsableAttacksAndCooldownsResume()
	{
		PlayerCharacter me = Me();
		// With myskill null, the skill list message has to choose the current skill itself.
		me.myskill = null;
		me.cHPFull = 400;
		// HP at 10 of 400 shows that the skill list message refills HP to full.
		me.Hp = 10;
		WorldScene.ClearSkillBars();
		Skill punch = Attack(41, 1, 0, 0);
		Attack(42, 0, 5, 1);
		Attack(43, 1, 5, 0);
		Skill kick = Attack(44, 4, 5, 2);
		TestWire.Hand(-30, w => { w.WriteByte(2); w.WriteByte(4); w.WriteShort(41); w.WriteShort(42); w.WriteShort(43); w.WriteShort(44); });
		Assert.Equal(400, me.Hp);
		Assert.Same(punch, me.myskill);
		Assert.Equal(4, me.vSkill.c());
		// Skill 42 (type 0) and skill 43 (0 points out of 5) are left out of vSkillFight. Punch
		// (maxPoint 0) and kick (type 4, 2 points) stay, in list order.
		Assert.Equal(2, me.vSkillFight.c());
		Assert.Same(kick, me.vSkillFight.Get(1));
		Assert.Same(punch, WorldScene.ShortSkillBar[0]);

		long before = Clock.CurrentTimeMillis();
		kick.lastTimeUseThisSkill = 0;
		punch.lastTimeUseThisSkill = 0;
		TestWire.Hand(-94, w => { w.WriteShort(44); w.WriteInt(2000); w.WriteShort(41); w.WriteInt(9000); });
		// Kick has 2000 ms left of its 5000 ms cooldown, so its last use becomes now − 3000.
		// Punch's 9000 ms is more than its cooldown, and its last use stays 0.
		Assert.InRange(kick.lastTimeUseThisSkill, before - 3000, Clock.CurrentTimeMillis() - 3000);
		Assert.Equal(0, punch.lastTimeUseThisSkill);
	}

	[Fact]
	public void TaskMessagesSetAndAdvanceTheTask()
	{
		PlayerCharacter me = Me();
		TestWire.Hand(40, w => { w.WriteShort(10); w.WriteByte(0); w.WriteString("Explore"); w.WriteString("Walk"); w.WriteByte(1); w.WriteString("Find"); w.WriteByte(0); w.WriteShort(-1); w.WriteString(""); w.WriteShort(2); w.WriteShort(1); });
		Assert.Equal(10, me.taskMaint.taskId);
		Assert.Equal(2, me.taskMaint.count);
		Assert.Equal("Find", me.taskMaint.subNames[0]);
		Assert.Equal(1, me.taskMaint.counts[0]);
		// Message 41 has no payload; it moves the task index from 0 to 1 and sets count from 2
		// back to 0.
		TestWire.Hand(41);
		Assert.Equal((1, 0), (me.taskMaint.index, (int)me.taskMaint.count));
	}

	[Fact]
	public void CanAttackFollowsPkTypesAndFlags()
	{
		PlayerCharacter me = Me();
		me.myskill = Attack(41, 1, 0, 0);
		// -9999 in both ids names no target, so the first block is decided by pk types and flags
		// alone.
		me.testCharId = me.killCharId = -9999;
		PlayerCharacter them = new PlayerCharacter { charID = 2 };
		bool Can(int myPk, int theirPk, int myFlag, int theirFlag)
		{
			me.cTypePk = myPk;
			them.cTypePk = theirPk;
			me.cFlag = myFlag;
			them.cFlag = theirFlag;
			return me.CanAttack(them);
		}
		// The attack is allowed when either side has pk 5, or both have the same pk 1, 3 or 4; 1
		// against 0 and 3 against 1 are refused.
		Assert.True(Can(3, 3, 0, 0));
		Assert.True(Can(5, 0, 0, 0));
		Assert.True(Can(0, 5, 0, 0));
		Assert.True(Can(1, 1, 0, 0));
		Assert.True(Can(4, 4, 0, 0));
		Assert.False(Can(1, 0, 0, 0));
		Assert.False(Can(3, 1, 0, 0));
		// Flags 8 against 2 and 2 against 3 allow the attack; equal flags of 2, or a zero flag on
		// the attacker, refuse it.
		Assert.True(Can(0, 0, 8, 2));
		Assert.True(Can(0, 0, 2, 3));
		Assert.False(Can(0, 0, 2, 2));
		Assert.False(Can(0, 0, 0, 3));

		// A testCharId that names the target allows the attack with no pk type or flag at all.
		me.testCharId = 2;
		Assert.True(Can(0, 0, 0, 0));
		// statusMe 14 on the target, or a current skill of type 2, refuses the attack even when
		// both sides are pk 5.
		them.statusMe = 14;
		Assert.False(Can(5, 5, 0, 0));
		them.statusMe = 1;
		me.myskill = Attack(46, 2, 0, 0);
		Assert.False(Can(5, 5, 0, 0));
		Assert.False(me.CanAttack(null));
	}

	[Fact]
	public void DeathAndRespawnMessagesSetTheirStates()
	{
		PlayerCharacter me = Me();
		PlayerCharacter other = new PlayerCharacter { charID = 2, killCharId = 1 };
		WorldScene.CharacterList.Add(other);
		UiManager.bny.bgh = "trade";
		me.cTypePk = 3;
		me.Hp = 90;
		// The byte becomes cPk and the two shorts become cvx and cvy; death also sets statusMe to
		// 5, HP to 0 and cTypePk to 0.
		TestWire.Hand(-17, w => { w.WriteByte(2); w.WriteShort(3); w.WriteShort(-6); w.WriteInt(0); w.WriteInt(0); });
		Assert.True(me.meDead);
		Assert.Equal((5, 3, -6, 0, 0, 2), (me.statusMe, me.cvx, me.cvy, me.Hp, me.cTypePk, me.cPk));
		// Another player whose killCharId pointed at this character is reset to -9999.
		Assert.Equal(-9999, other.killCharId);
		Assert.Null(UiManager.bny.bgh);
		Assert.True(me.isLockMove);

		me.cHPFull = 400;
		me.cMPFull = 200;
		// The -16 respawn places the character at this walk destination, 60 and 216, and the
		// destination then reads 0, 0.
		me.SetWalkDestination(60, 216);
		WorldScene.IsSkillBarEnabled = false;
		EffectOverlay.active.Clear();
		TestWire.Hand(-16);
		Assert.Equal((1, 400, 200, 60, 216), (me.statusMe, me.Hp, me.Mp, me.ScreenX, me.ScreenY));
		Assert.Equal((0, 0), (me.WalkDestX, me.WalkDestY));
		Assert.False(me.meDead || me.isLockMove);
		Assert.True(WorldScene.IsSkillBarEnabled);
		// Respawn adds one effect; the list was emptied beforehand so the count is exact.
		Assert.Equal(1, EffectOverlay.active.c());

		// A player the server already marked dead is not struck down twice.
		me.IsDead = true;
		me.Revive(9, 9);
		Assert.Equal(1, me.statusMe);
	}

	[Fact]
	public void HealingItemRequestNamesTheFirstPotionInTheBag()
	{
		PlayerCharacter me = Me();
		using (Peer peer = new Peer())
		{
			me.arrItemBag = new ItemSlot[] { Slot(2), null, Slot(4) };
			// The null slot is skipped, and with no potion in the bag the request is refused and
			// nothing is sent.
			Assert.False(me.UseHealingItem());
			Assert.True(peer.Quiet());

			me.arrItemBag = new ItemSlot[] { Slot(2), null, Slot(1) };
			Assert.True(me.UseHealingItem());
			var (command, body) = peer.Next();
			Assert.Equal(22, command);
			// The closing short is 1, the potion's template id, not its bag index 2.
			Assert.Equal((0, 1, -1, 1), ((int)body.ReadByte(), (int)body.ReadByte(), (int)body.ReadByte(), (int)body.ReadShort()));
		}
	}

	[Fact]
	public void DropTaskItemsClearsTheTaskAndItsItems()
	{
		PlayerCharacter me = Me();
		me.taskMaint = new TaskData(10, 0, "", "", new string[0], new short[0], 0, new string[0]);
		me.arrItemBag = new ItemSlot[] { Slot(4), Slot(1), null, Slot(4) };
		me.DropTaskItems();
		Assert.Null(me.taskMaint);
		// Both slots holding template 4 become null, while the potion and the empty slot stay as
		// they were.
		Assert.Equal(new[] { false, true, false, false }, System.Array.ConvertAll(me.arrItemBag, s => s != null));
	}
}
