using System;
using Xunit;

// Entering a map, other players, map exits and the landing ship, through the handler's messages.
public class MapTests
{
	private const int MapId = 101;

	// The data a map needs before it is entered: ground tiles (value 1 is type 2 in tile set 0), one NPC and one mob
	// template, and a task (the NPC filter reads it).
	private static void Setup()
	{
		TestWire.Start();
		TestWire.Hand(-82, w => { w.WriteByte(1); w.WriteByte(1); w.WriteInt(2); w.WriteByte(1); w.WriteByte(1); });
		TestWire.Hand(-28, w => { w.WriteByte(6); w.WriteByte(1); w.WriteByte(1); w.WriteString("Village"); w.WriteByte(1); w.WriteString("Elder"); w.WriteShort(1); w.WriteShort(2); w.WriteShort(3); w.WriteByte(1); w.WriteByte(1); w.WriteString("Talk"); w.WriteByte(1); w.WriteByte(0); w.WriteString("Slime"); w.WriteInt(100); w.WriteByte(10); w.WriteByte(2); w.WriteByte(0); });
		TestWire.Hand(40, w => { w.WriteShort(10); w.WriteByte(0); w.WriteString("Explore"); w.WriteString("Walk"); w.WriteByte(0); w.WriteShort(-1); });
		UiManager.bnw = new SceneBase();
		Teleporter.Pool.Clear();
		PlayerCharacter.k().charID = 1;
		PlayerCharacter.k().cTypePk = 0;
	}

	private static void Enter(short x, short y, sbyte mode, params (short, short, short, short, bool, bool)[] exits)
	{
		Setup();
		TestWire.Hand(EnterMap(x, y, mode, null, false, exits));
		TestWire.Hand(Tiles());
	}

	// -5: another player appears at (x, y); teleport type 1 brings it by ship when y <= 10.
	private static void Appear(int id, short x, short y, sbyte teleportType)
	{
		TestWire.Hand(-5, w =>
		{
			w.WriteInt(id); w.WriteInt(0);
			w.WriteByte(1); w.WriteByte(0); w.WriteByte(0); w.WriteByte(0); w.WriteByte(0); w.WriteShort(1); w.WriteString("Other"); w.WriteInt(100); w.WriteInt(100); w.WriteShort(2); w.WriteShort(3); w.WriteByte(0); w.WriteByte(0);
			w.WriteShort(x); w.WriteShort(y); w.WriteShort(0); w.WriteShort(0); w.WriteByte(0);
			w.WriteByte(teleportType); w.WriteByte(0); w.WriteShort(-1); w.WriteByte(0); w.WriteByte(0); w.WriteShort(-1);
		});
	}

	private static void Tick(int n, Func<bool> until = null)
	{
		for (int i = 0; i < n && (until == null || !until()); i++)
		{
			WorldScene.GetInstance().Update();
		}
	}

	// -24: the map's info, the player at (x, y), the exits, one mob, the NPCs (types; one of type 0 if null), one item,
	// and with tile one tile of background template 0 at (2, 3).
	private static ItemInfo EnterMap(short x, short y, sbyte mode, sbyte[] npcs, bool tile, params (short minX, short minY, short maxX, short maxY, bool enter, bool offline)[] exits)
	{
		return TestWire.Msg(-24, w =>
		{
			w.WriteByte((sbyte)MapId); w.WriteByte(0); w.WriteByte(0); w.WriteByte(0); w.WriteByte(0); w.WriteString("Village"); w.WriteByte(0);
			w.WriteShort(x); w.WriteShort(y);
			w.WriteByte((sbyte)exits.Length);
			foreach (var e in exits)
			{
				w.WriteShort(e.minX); w.WriteShort(e.minY); w.WriteShort(e.maxX); w.WriteShort(e.maxY); w.WriteByte(e.enter ? (sbyte)1 : (sbyte)0); w.WriteByte(e.offline ? (sbyte)1 : (sbyte)0); w.WriteString("Exit");
			}
			w.WriteByte(1); w.WriteByte(0); w.WriteByte(0); w.WriteByte(0); w.WriteByte(0); w.WriteByte(0); w.WriteByte(0); w.WriteByte(0); w.WriteInt(100); w.WriteByte(1); w.WriteInt(100); w.WriteShort(200); w.WriteShort(216); w.WriteByte(5); w.WriteByte(0); w.WriteByte(0);
			w.WriteByte(0);
			npcs = npcs ?? new sbyte[] { 0 };
			w.WriteByte((sbyte)npcs.Length);
			foreach (sbyte type in npcs)
			{
				w.WriteByte(0); w.WriteShort(50); w.WriteShort(216); w.WriteByte(type); w.WriteShort(0);
			}
			w.WriteByte(1); w.WriteShort(1); w.WriteShort(0); w.WriteShort(150); w.WriteShort(216); w.WriteInt(-1);
			w.WriteShort((short)(tile ? 1 : 0)); if (tile) { w.WriteShort(0); w.WriteShort(2); w.WriteShort(3); }
			w.WriteShort(0);
			w.WriteByte(0); w.WriteByte(mode);
		});
	}

	// -28 case 10: the map's 16 x 10 tiles, ground (1) on the bottom row.
	private static ItemInfo Tiles()
	{
		return TestWire.Msg(-28, w =>
		{
			w.WriteByte(10); w.WriteByte(16); w.WriteByte(10);
			for (int i = 0; i < 160; i++)
			{
				w.WriteByte(i >= 144 ? (sbyte)1 : (sbyte)0);
			}
		});
	}

	[Fact]
	public void EnteringAMapLoadsItAndShowsTheWorld()
	{
		Setup();
		TestWire.Hand(-31, w => { w.WriteShort(1); w.WriteShort(5); w.WriteByte(1); w.WriteShort(0); w.WriteShort(0); w.WriteByte(0); });
		using (Peer peer = new Peer())
		{
			TestWire.Hand(EnterMap(100, 216, 0, null, true));
			var (command, body) = peer.Next();
			Assert.Equal(-28, command);
			Assert.Equal(10, body.ReadByte());
			Assert.Equal(MapId, body.ReadByte());
			Assert.NotNull(CharacterPacketHandler.GetFirstInstance().messWait);

			TestWire.Hand(Tiles());
			(command, body) = peer.Next();
			Assert.Equal(10, command);
			Assert.Equal(5, body.ReadShort());
		}
		Assert.Null(CharacterPacketHandler.GetFirstInstance().messWait);
		Assert.Same(WorldScene.Instance, UiManager.bnw);
		Assert.Equal(1, WorldScene.MobList.c());
		Assert.Equal(1, WorldScene.NpcList.c());
		Assert.Equal(1, WorldScene.ItemList.c());
		Assert.Equal(216, PlayerCharacter.k().ScreenY);
		Assert.True(GameConfig.IsTileTypeAt(100, 220, 2));
		Assert.False(GameConfig.IsTileTypeAt(100, 200, 2));
	}

	[Fact]
	public void OtherPlayersAppearMoveAndLeave()
	{
		Enter(100, 216, 0);
		TestWire.Hand(-28, w => { w.WriteByte(7); w.WriteByte(1); w.WriteByte(0); w.WriteByte(1); w.WriteString("Fighter"); w.WriteByte(0); });
		Appear(500, 300, 216, 0);
		Appear(500, 300, 216, 0);
		Assert.Equal(1, WorldScene.CharacterList.c());
		PlayerCharacter other = WorldScene.FindCharacterById(500);
		Assert.Equal(300, other.ScreenX);

		TestWire.Hand(-7, w => { w.WriteInt(500); w.WriteShort(340); w.WriteShort(216); });
		Tick(50, () => other.ScreenX == 340);
		Assert.Equal(340, other.ScreenX);

		TestWire.Hand(-6, w => w.WriteInt(500));
		Assert.Null(WorldScene.FindCharacterById(500));
	}

	[Fact]
	public void TappingAnExitWalksThere()
	{
		Enter(100, 216, 0, (300, 192, 340, 216, false, false));
		Assert.Equal(1, GameConfig.townPortals.c());
		TownPortal exit = (TownPortal)GameConfig.townPortals.Get(0);
		using (Peer peer = new Peer())
		{
			UiManager.Tap(exit.popup.x - WorldScene.CameraX, exit.popup.y - 12 - WorldScene.CameraY);
			Tick(1);
			Assert.Equal(6, peer.Next().command);
		}
		Tick(400, () => PlayerCharacter.k().currentMovePoint == null);
		Assert.Equal(320, PlayerCharacter.k().ScreenX);
	}

	// The ship holds the player at its place until it lets him go; he then stands on the ground's top. The ship that
	// -65 sends for him takes the camera with it.
	[Fact]
	public void TheShipLandsThePlayerAndLeaves()
	{
		Enter(100, 5, 1);
		Assert.Equal(1, Teleporter.Pool.c());
		Teleporter ship = (Teleporter)Teleporter.Pool.Get(0);
		Assert.True(PlayerCharacter.k().isTeleport);
		Tick(1);
		Tick(200, () => !PlayerCharacter.k().isTeleport || PlayerCharacter.k().ScreenY != ship.PosY - 30);
		Assert.False(PlayerCharacter.k().isTeleport);
		Assert.InRange(PlayerCharacter.k().ScreenY, 186, 190);
		Tick(300, () => Teleporter.Pool.c() == 0);
		Assert.Equal(0, Teleporter.Pool.c());
		Assert.Equal(216, PlayerCharacter.k().ScreenY);

		TestWire.Hand(-65, w => { w.WriteInt(1); w.WriteByte(1); });
		ship = (Teleporter)Teleporter.Pool.Get(0);
		Tick(300, () => ship.isUp && ship.PosY < 100);
		Assert.Equal(ship.PosY - WorldScene.HalfViewHeight, WorldScene.TargetCameraY);
		Teleporter.Pool.Clear();
		Enter(100, 200, 0);
		Assert.False(PlayerCharacter.k().isTeleport);
	}

	// -30 case 35: another player's PK type now matches the player's: the player's NPC focus is dropped.
	[Fact]
	public void SamePkTypeNearbyDropsTheNpcFocus()
	{
		Enter(100, 216, 0);
		TestWire.Hand(-28, w => { w.WriteByte(7); w.WriteByte(1); w.WriteByte(0); w.WriteByte(1); w.WriteString("Fighter"); w.WriteByte(0); });
		Appear(500, 300, 216, 0);
		PlayerCharacter.k().cTypePk = 3;
		PlayerCharacter.k().npcFocus = (Npc)WorldScene.NpcList.Get(0);
		TestWire.Hand(-30, w => { w.WriteByte(35); w.WriteInt(500); w.WriteByte(3); });
		Assert.Equal(3, WorldScene.FindCharacterById(500).cTypePk);
		Assert.Null(PlayerCharacter.k().npcFocus);
	}

	// An entrance: the tap walks the player to it, and on arrival the program asks to go through (11); the entrance he
	// stands in is not the one tapped.
	[Fact]
	public void TappingAnEntranceWalksThereAndEnters()
	{
		Enter(100, 216, 0, (300, 192, 340, 216, true, false), (80, 192, 120, 216, true, false));
		TownPortal exit = (TownPortal)GameConfig.townPortals.Get(0);
		using (Peer peer = new Peer())
		{
			UiManager.Tap(exit.popup.x - WorldScene.CameraX, exit.popup.y - 12 - WorldScene.CameraY);
			Tick(400, () => PlayerCharacter.isChangingMap);
			Assert.Equal(320, PlayerCharacter.k().ScreenX);
			Assert.Equal(6, peer.Next().command);
			Assert.Equal(11, peer.Next().command);
		}
	}

	// -65 type 1: another player leaves by ship; -6 leaves it to the ship, which takes it off the map as it flies away.
	[Fact]
	public void APlayerLeavingByShipGoesWithIt()
	{
		Enter(100, 216, 0);
		TestWire.Hand(-28, w => { w.WriteByte(7); w.WriteByte(1); w.WriteByte(0); w.WriteByte(1); w.WriteString("Fighter"); w.WriteByte(0); });
		Appear(500, 300, 216, 0);
		TestWire.Hand(-65, w => { w.WriteInt(500); w.WriteByte(1); });
		TestWire.Hand(-6, w => w.WriteInt(500));
		Assert.NotNull(WorldScene.FindCharacterById(500));
		Tick(300, () => Teleporter.Pool.c() == 0);
		Assert.Null(WorldScene.FindCharacterById(500));
	}

	// NPC type 6 is never shown; 7 to 9 wait for task 7, 16 for task 6.
	[Fact]
	public void NpcsShowAsTheTaskAdvances()
	{
		sbyte[] npcs = { 0, 6, 7, 16 };
		Setup();
		TestWire.Hand(40, w => { w.WriteShort(5); w.WriteByte(0); w.WriteString("Explore"); w.WriteString("Walk"); w.WriteByte(0); w.WriteShort(-1); });
		TestWire.Hand(EnterMap(100, 216, 0, npcs, false));
		TestWire.Hand(Tiles());
		Assert.Equal(1, WorldScene.NpcList.c());

		Setup();
		TestWire.Hand(EnterMap(100, 216, 0, npcs, false));
		TestWire.Hand(Tiles());
		Assert.Equal(3, WorldScene.NpcList.c());
	}
}
