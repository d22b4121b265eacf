/*
 * Checks combat messages. Each test builds a fresh mob with Slime and feeds a server message
 * through TestWire.Hand. It then either asserts the immediate change or runs WorldScene updates
 * with Frames so that animations can land the effect. Several results arrive in two steps: the
 * message records the blow, and the hp changes only on a later frame when the mob reaches its
 * target.
 */
using Xunit;

// Mobs and fights: the handler's messages as the server sends them, and the world screen's update that plays them out.
public class FightTests
{
	/// <summary>
	/// Resets the wire and the static entity, attacking-mob and effect lists, then adds one mob at
	/// x 200, y 216, with the given hp passed in both hp positions; index 0 in the tests' messages
	/// refers to this mob.
	/// </summary>
	private static Mob Slime(int hp)
	{
		TestWire.Start();
		WorldScene.ClearEntityLists();
		Mob.attackingMobs.Clear();
		MapEffects.effects.Clear();
		Mob mob = new Mob(0, false, false, false, false, false, 0, 0, hp, 1, hp, 200, 216, 5, 0);
		WorldScene.MobList.Add(mob);
		return mob;
	}

	/// <summary>
	/// Runs n world updates, the clock that moves mobs, damage texts and effects; the tests count
	/// frames to reach each result.
	/// </summary>
	private static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			WorldScene.GetInstance().Update();
		}
	}

	[Fact]
	public void MobTakesTheDamageTheServerReports()
	{
		Mob mob = Slime(100);
		// -9 on mob 0 sets hp to 60 and reports 40 damage; the last byte, 7, becomes the id of the
		// single map effect.
		TestWire.Hand(-9, w => { w.WriteByte(0); w.WriteInt(60); w.WriteInt(40); w.WriteByte(0); w.WriteByte(7); });
		Assert.Equal(60, mob.hp);
		Assert.Equal(1, MapEffects.effects.c());
		Assert.Equal(7, ((Effect)MapEffects.effects.Get(0)).effId);

		// A miss sends the mob home before the "miss" text (which reads AppSettings and stops there).
		mob.x = 260;
		// Damage 0 with effect byte -1 is a miss: hp still takes the sent 55, and the mob, moved
		// to x 260, goes back to its home x 200.
		TestWire.Hand(-9, w => { w.WriteByte(0); w.WriteInt(55); w.WriteInt(0); w.WriteByte(0); w.WriteByte(-1); });
		Assert.Equal(55, mob.hp);
		Assert.Equal(200, mob.x);

		// An index with no mob is dropped.
		TestWire.Hand(-9, w => { w.WriteByte(3); w.WriteInt(1); w.WriteInt(9); w.WriteByte(0); w.WriteByte(-1); });
		Assert.Equal(55, mob.hp);
	}

	[Fact]
	public void MobDiesFallsAndDropsItsLoot()
	{
		Mob mob = Slime(100);
		// -12 kills mob 0 (hp 0, flagged to die after the hurt frame) and drops one item with map
		// id 5 at 210, 216, owned by player 1.
		TestWire.Hand(-12, w => { w.WriteByte(0); w.WriteInt(100); w.WriteByte(0); w.WriteByte(1); w.WriteShort(5); w.WriteShort(0); w.WriteShort(210); w.WriteShort(216); w.WriteInt(1); });
		Assert.Equal(0, mob.hp);
		Assert.True(mob.injureThenDie);
		Assert.Equal(1, WorldScene.ItemList.c());
		ItemDrop drop = (ItemDrop)WorldScene.ItemList.Get(0);
		Assert.Equal(5, drop.itemMapID);
		Assert.Equal(1, drop.playerId);

		// Twelve frames complete the death: status 0, the mob empty, and the drop at x 210.
		Frames(12);
		Assert.Equal(0, mob.status);
		Assert.True(mob.IsEmpty());
		Assert.Equal(210, drop.x);
	}

	[Fact]
	public void PlayerHitByMobLosesHpWhenTheMobReachesHim()
	{
		Mob mob = Slime(100);
		PlayerCharacter me = PlayerCharacter.k();
		me.ScreenX = 300;
		me.ScreenY = 216;
		me.Hp = 500;
		me.Mp = 50;
		// -11 on mob 0 with losses of 30 hp and 5 mp starts the mob's attack, but the player's hp
		// stays 500 until the mob reaches him at x 300.
		TestWire.Hand(-11, w => { w.WriteByte(0); w.WriteInt(30); w.WriteInt(5); });
		Assert.True(mob.isBusyAttackSomeOne);
		Assert.Equal(500, me.Hp);

		// After 25 frames the blow has landed: 500 - 30 = 470 hp, 50 - 5 = 45 mp, and the mob is
		// free again.
		Frames(25);
		Assert.Equal(470, me.Hp);
		Assert.Equal(45, me.Mp);
		Assert.False(mob.isBusyAttackSomeOne);

		// A mob still busy with its last blow lands this one at once.
		mob.AttackCharacter(me);
		TestWire.Hand(-11, w => { w.WriteByte(0); w.WriteInt(20); w.WriteInt(0); });
		Assert.Equal(450, me.Hp);
	}

	[Fact]
	public void MobHitsAnotherPlayerForTheHpHeLost()
	{
		Mob mob = Slime(100);
		PlayerCharacter other = new PlayerCharacter { charID = 7, Hp = 80, ScreenX = 210, ScreenY = 216 };
		WorldScene.CharacterList.Add(other);
		mob.AttackCharacter(other);
		// -10 carries player 7's new hp 65 and mp 3; the mob's damage comes out as 80 - 65 = 15.
		TestWire.Hand(-10, w => { w.WriteByte(0); w.WriteInt(7); w.WriteInt(65); w.WriteInt(3); });
		Assert.Equal(15, mob.dame);
		Assert.Equal(65, other.Hp);
		Assert.Equal(3, other.Mp);
	}

	// The blow lands when the mob reaches its target and leaves the hp the server sent; its text rises, then goes.
	[Fact]
	public void MobBlowLeavesTheHpTheServerSent()
	{
		Slime(100);
		PlayerCharacter.k().charID = 1;
		WorldScene.DamageTexts.Clear();
		PlayerCharacter other = new PlayerCharacter { charID = 7, Hp = 150, ScreenX = 210, ScreenY = 216 };
		WorldScene.CharacterList.Add(other);
		// -95 sub-type 2 names mob 0, target 7, damage 20 and resulting hp 110; the hp changes on
		// the next frame, not when the message arrives.
		TestWire.Hand(-95, w => { w.WriteByte(2); w.WriteInt(0); w.WriteInt(7); w.WriteInt(20); w.WriteInt(110); });
		Assert.Equal(150, other.Hp);
		Frames(1);
		Assert.Equal(110, other.Hp);
		WorldScene.DamageText text = (WorldScene.DamageText)WorldScene.DamageTexts.Get(0);
		Assert.Equal("-20", text.text);
		// The "-20" text rises two pixels per frame and is gone within the following 20 frames.
		int y = text.y;
		Frames(1);
		Assert.Equal(y - 2, text.y);
		Frames(20);
		Assert.Equal(0, WorldScene.DamageTexts.c());
	}

	[Fact]
	public void SkillHitOnThePlayerTakesHisHp()
	{
		Slime(100);
		PlayerCharacter me = PlayerCharacter.k();
		me.charID = 1;
		me.ScreenX = 100;
		me.Hp = 300;
		PlayerCharacter attacker = new PlayerCharacter { charID = 9, ScreenX = 400, ScreenY = 216 };
		WorldScene.CharacterList.Add(attacker);
		// -60 from attacker 9 hits the player for 120 with the crit flag set: 300 - 120 = 180 hp.
		// The attacker focuses the player and gets cdir -1, standing at x 400 to the right of the
		// player at 100.
		TestWire.Hand(-60, w => { w.WriteInt(9); w.WriteByte(0); w.WriteByte(1); w.WriteInt(1); w.WriteByte(1); w.WriteByte(0); w.WriteInt(120); w.WriteByte(0); w.WriteByte(1); });
		Assert.Same(me, attacker.charFocus);
		Assert.Equal(-1, attacker.cdir);
		Assert.Equal(180, me.Hp);
		Assert.True(me.isCrit);
		Assert.False(me.IsDead);
	}

	[Fact]
	public void PetIsSummonedFollowsAndIsDismissed()
	{
		Slime(100);
		PlayerCharacter me = PlayerCharacter.k();
		me.charID = 1;
		me.cdir = 1;
		me.ScreenX = 100;
		me.ScreenY = 216;
		// -95 sub-type 0 gives player 1 a pet; with cdir 1 it lands at 100 + 40 = 140, and it can
		// be found by id 1 among the mobs.
		TestWire.Hand(-95, w => { w.WriteByte(0); w.WriteInt(1); w.WriteShort(0); w.WriteInt(40); });
		Mob pet = me.mobMe;
		Assert.NotNull(pet);
		Assert.True(pet.isMobMe);
		Assert.Equal(140, pet.x);
		Assert.Same(pet, WorldScene.FindMobById(1));

		// One frame lifts the pet above the ground line at 216.
		Frames(1);
		Assert.True(pet.y < 216);

		// Sub-type 7 dismisses the pet from both the player and the mob lookup.
		TestWire.Hand(-95, w => { w.WriteByte(7); w.WriteInt(1); });
		Assert.Null(me.mobMe);
		Assert.Null(WorldScene.FindMobById(1));
	}

	[Fact]
	public void MobRevivesAtHomeWithFullHp()
	{
		Mob mob = Slime(100);
		// Dying, then forcing status 0 and moving to x 260, leaves a dead mob away from home; -13
		// revives it at x 200 with status 5, hp and max hp of 120 from the message, and one
		// overlay effect.
		mob.StartDying();
		mob.status = 0;
		mob.x = 260;
		EffectOverlay.active.Clear();
		TestWire.Hand(-13, w => { w.WriteByte(0); w.WriteByte(1); w.WriteByte(0); w.WriteInt(120); });
		Assert.Equal(5, mob.status);
		Assert.Equal(120, mob.hp);
		Assert.Equal(120, mob.maxHp);
		Assert.Equal(200, mob.x);
		Assert.False(mob.injureThenDie);
		Assert.Equal(1, EffectOverlay.active.c());
	}

	[Fact]
	public void LeaveEffectAdvancesAndEndsOnTheWorldUpdate()
	{
		Slime(100);
		EffectOverlay.active.Clear();
		EffectOverlay.finished.Clear();
		WorldScene.CharacterList.Add(new PlayerCharacter { charID = 4, ScreenX = 120, ScreenY = 216 });
		// -6 removes character 4 at once and starts one leave effect; the effect moves to finished
		// on the first frame, and both lists are empty after the second.
		TestWire.Hand(-6, w => w.WriteInt(4));
		Assert.Null(WorldScene.FindCharacterById(4));
		Assert.Equal(1, EffectOverlay.active.c());

		Frames(1);
		Assert.Equal(1, EffectOverlay.finished.c());
		Frames(1);
		Assert.Equal(0, EffectOverlay.active.c());
		Assert.Equal(0, EffectOverlay.finished.c());
	}
}
