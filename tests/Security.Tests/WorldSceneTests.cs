/*
 * Loads a small map by handing the handler the map messages, then drives Main.Update with taps fed
 * through UnityEngine.Input. It checks walking, mob focus and attack, the skill bar, jumping and
 * the map shake at paint time. World.Enter sets the static scene flags and touch mode and makes a
 * fresh Main with an unconnected session. Tests that check outgoing requests replace main.session
 * with a Peer's session and read its frames.
 */
using Xunit;

// A small map entered through the handler, and the program's tick (Main.Update) with engine input.
internal static class World
{
	// Map 102: 16 x 10 tiles, ground (tile 1, type 2) on row 5; the player at (100, 120), one mob at (200, 120).
	public static Main Enter()
	{
		TestWire.Start();
		// Reading the mouse button until it is false, and reading inputString, keep a press or
		// text left by an earlier test out of this one.
		while (UnityEngine.Input.GetMouseButtonDown(0))
		{
		}
		_ = UnityEngine.Input.inputString;
		// One mob template at index 0, for the mob the map message places.
		Mob.templates = new MobTemplate[] { new MobTemplate() };
		TestWire.Hand(-82, w => { w.WriteByte(1); w.WriteByte(1); w.WriteInt(2); w.WriteByte(1); w.WriteByte(1); });
		TestWire.Hand(-24, w =>
		{
			w.WriteByte(102); w.WriteByte(0); w.WriteByte(0); w.WriteByte(0); w.WriteByte(0); w.WriteString("Field"); w.WriteByte(0);
			w.WriteShort(100); w.WriteShort(120); w.WriteByte(0);
			w.WriteByte(1); w.WriteByte(0); w.WriteByte(0); w.WriteByte(0); w.WriteByte(0); w.WriteByte(0); w.WriteByte(0); w.WriteByte(0); w.WriteInt(100); w.WriteByte(1); w.WriteInt(100); w.WriteShort(200); w.WriteShort(120); w.WriteByte(5); w.WriteByte(0); w.WriteByte(0);
			w.WriteByte(0); w.WriteByte(0); w.WriteByte(0); w.WriteShort(0); w.WriteShort(0); w.WriteByte(0); w.WriteByte(0);
		});
		// Subcommand 10 gives the tile grid: width 16, height 10, then 160 tile bytes row by row.
		// i / 16 == 5 marks indexes 80 to 95, row 5, as tile 1.
		TestWire.Hand(-28, w =>
		{
			w.WriteByte(10); w.WriteByte(16); w.WriteByte(10);
			for (int i = 0; i < 160; i++)
			{
				w.WriteByte(i / 16 == 5 ? (sbyte)1 : (sbyte)0);
			}
		});
		WorldScene.HideHud = false;
		WorldScene.CanPaint = true;
		WorldScene.ShortSkillBar = new Skill[5];
		ChatCommands.autoModeEnabled = false;
		ChatField.GetInstance().isShow = false;
		// The tests tap as on a touch screen, not as on a PC, with an empty five-slot skill bar
		// and speed 4.
		UiManager.isTouchScreen = UiManager.hasTouchControls = true;
		Main.isPC = false;
		PlayerCharacter.k().cspeed = 4;
		Main main = new Main();
		main.session = new Session(CharacterPacketHandler.GetFirstInstance());
		// After two ticks the world scene is the current screen, as the first test checks.
		Tick(main, 2);
		return main;
	}

	public static void Tick(Main main, int n = 1)
	{
		for (int i = 0; i < n; i++)
		{
			main.Update();
		}
	}

	public static void Tap(Main main, int x, int y)
	{
		// Input takes screen positions, so world coordinates are shifted by the camera. A single
		// Update then handles the tap.
		UnityEngine.Input.Tap(x - WorldScene.CameraX, y - WorldScene.CameraY);
		main.Update();
	}
}

public class WorldSceneTests
{
	[Fact]
	public void TappedGroundIsWalkedTo()
	{
		Main main = World.Enter();
		Assert.Same(WorldScene.GetInstance(), UiManager.bnw);
		PlayerCharacter me = PlayerCharacter.k();
		Assert.Equal(100, me.ScreenX);
		World.Tap(main, 300, 120);
		Assert.Equal(300, WorldScene.GetInstance().clickX);
		Assert.Equal(120, WorldScene.GetInstance().clickY);
		Assert.Equal(300, me.currentMovePoint.xEnd);
		World.Tick(main);
		// At cspeed 4, one tick moves the player from 100 to 104, facing right (cdir 1).
		Assert.Equal(104, me.ScreenX);
		Assert.Equal(1, me.cdir);
		// Walking 200 px at 4 per tick takes about 50 ticks. The loop is capped at 100 and stops
		// once the move point clears.
		for (int i = 0; i < 100 && me.currentMovePoint != null; i++)
		{
			World.Tick(main);
		}
		Assert.Null(me.currentMovePoint);
		Assert.Equal(300, me.ScreenX);
	}

	// A tap on the mob focuses it and marks it (HandleFocusClick from ProcessClickMove); the mark has a cooldown.
	[Fact]
	public void TappedMobIsFocusedAndMarkedOncePerCooldown()
	{
		Main main = World.Enter();
		WorldScene scene = WorldScene.GetInstance();
		Mob mob = (Mob)WorldScene.MobList.Get(0);
		EffectOverlay.active.Clear();
		World.Tap(main, mob.x, mob.y);
		Assert.Same(mob, PlayerCharacter.k().mobFocus);
		Assert.Null(PlayerCharacter.k().currentMovePoint);
		// A mob tap sets no move point. It starts a 10-tick click cooldown and adds one effect
		// overlay.
		Assert.Equal(10, scene.clickCooldown);
		Assert.Equal(1, EffectOverlay.active.c());
		World.Tap(main, mob.x, mob.y);
		// A second tap during the cooldown marks nothing, and the cooldown just ticks to 9.
		Assert.Equal(9, scene.clickCooldown);
		World.Tick(main, 9);
		World.Tap(main, mob.x, mob.y);
		// Nine more ticks bring the cooldown to 0, so this tap marks again and resets it to 10.
		Assert.Equal(10, scene.clickCooldown);
	}

	// A tap on the focused mob uses the player's skill on it and names both to the server, once per skill cooldown.
	[Fact]
	public void TappedMobIsAttackedOncePerSkillCooldown()
	{
		Main main = World.Enter();
		Mob mob = (Mob)WorldScene.MobList.Get(0);
		Skill skill = new Skill { skillId = 5, coolDown = 60000, template = new SkillTemplate() };
		PlayerCharacter.k().myskill = skill;
		using (Peer peer = new Peer())
		{
			main.session = peer.Session;
			World.Tap(main, mob.x, mob.y);
			var (command, body) = peer.Next();
			// Command 24 carries the skill id as a short, then the mob's id as an int.
			Assert.Equal(24, command);
			Assert.Equal(5, body.ReadShort());
			Assert.Equal(mob.mobId, body.ReadInt());
			Assert.Same(skill, PlayerCharacter.k().skillPaint);

			World.Tick(main, 10);
			World.Tap(main, mob.x, mob.y);
			// Ten ticks clear the click cooldown, but the skill's 60000 cooldown has not passed.
			// The tap only re-marks the mob, and no request is sent.
			Assert.Equal(10, WorldScene.GetInstance().clickCooldown);
			Assert.True(peer.Quiet());

			// Moving lastTimeUseThisSkill back by the full cooldown makes the skill ready, so the
			// next tap sends 24 again.
			skill.lastTimeUseThisSkill -= 60000;
			World.Tick(main, 10);
			World.Tap(main, mob.x, mob.y);
			Assert.Equal(24, peer.Next().command);
		}
		// myskill is shared player state, so it is cleared for later tests.
		PlayerCharacter.k().myskill = null;
	}

	[Fact]
	public void SkillButtonTapPicksTheSkillAndTellsTheServer()
	{
		Main main = World.Enter();
		WorldScene scene = WorldScene.GetInstance();
		Skill first = new Skill { template = new SkillTemplate { id = 3 } };
		Skill second = new Skill { template = new SkillTemplate { id = 4 } };
		WorldScene.ShortSkillBar[0] = first;
		WorldScene.ShortSkillBar[1] = second;
		scene.skillBarOffsetX = 0;
		using (Peer peer = new Peer())
		{
			main.session = peer.Session;
			// The point lies 17 px inside slot 0's corner, found from its centre minus half the
			// slot size. Adding skillSlotSize reaches slot 1.
			int x = scene.skillBarOffsetX + scene.skillBarX[0] - scene.skillSlotSize / 2 + 12 + 5;
			int y = scene.skillBarY[0] - scene.skillSlotSize / 2 + 12 + 5;
			UnityEngine.Input.Tap(x + scene.skillSlotSize, y);
			main.Update();
			Assert.Same(second, PlayerCharacter.k().myskill);
			Assert.Equal(4, PlayerCharacter.k().skillTemplateId);
			var (command, body) = peer.Next();
			// Command 7 sends the picked template id, 4, as a byte. Picking a skill starts no
			// walk.
			Assert.Equal(7, command);
			Assert.Equal(4, body.ReadByte());
			Assert.Null(PlayerCharacter.k().currentMovePoint);

			// An empty slot picks nothing.
			UnityEngine.Input.Tap(x + 3 * scene.skillSlotSize, y);
			main.Update();
			Assert.Same(second, PlayerCharacter.k().myskill);
			// The empty slot sends no request either.
			Assert.True(peer.Quiet());
		}
	}

	// Jump has no caller in the files (no key or button reaches it): called directly, then ticked.
	[Fact]
	public void JumpRisesAndLandsOnTheGround()
	{
		Main main = World.Enter();
		PlayerCharacter me = PlayerCharacter.k();
		int ground = me.ScreenY;
		WorldScene.GetInstance().Jump();
		World.Tick(main);
		// The first tick lifts the player 10 px and sets statusMe to 3. After 30 more ticks
		// statusMe is 1, and the landing Y is at most 23 px below the starting ground.
		Assert.Equal(ground - 10, me.ScreenY);
		Assert.Equal(3, me.statusMe);
		World.Tick(main, 30);
		Assert.Equal(1, me.statusMe);
		Assert.InRange(me.ScreenY, ground, ground + 23);
	}

	// The HUD reads AppSettings (the expiry check): it is hidden here, and the map part is painted.
	[Fact]
	public void PaintShakesTheMapOnlyWhileTheWorldIsShown()
	{
		Main main = World.Enter();
		WorldScene.HideHud = true;
		try
		{
			WorldScene.ShakeTicks = 3;
			main.OnGUI();
			// Each painted frame takes one from ShakeTicks, so 3 becomes 2. With CanPaint off,
			// painting leaves it at 2.
			Assert.Equal(2, WorldScene.ShakeTicks);
			WorldScene.CanPaint = false;
			main.OnGUI();
			Assert.Equal(2, WorldScene.ShakeTicks);
		}
		finally
		{
			// These flags are static, so they are reset even if an assertion fails.
			WorldScene.HideHud = false;
			WorldScene.CanPaint = true;
			WorldScene.ShakeTicks = 0;
		}
	}
}
