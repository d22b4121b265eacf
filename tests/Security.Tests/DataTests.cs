/*
 * Sends the handler the data messages that follow login, then checks what is read into the game's
 * tables and what is kept in storage by version. Template data arrives under -28 and is stored
 * under keys from StringDecoder.DecodeWithExpiry, then read back through StringUtil.LoadBytes.
 * Resources (-74) and small images (-77, -67) are fetched again only when a version or a check
 * value differs. The last test shows that a read running past the payload's end throws
 * EndOfStreamException.
 */
using System;
using System.IO;
using Xunit;

// The game's data the server sends after the login: read by the handler and kept by version in storage.
public class DataTests
{
	/// <summary>
	/// Sets every local and server version pair to v, so a test only has to change the one it
	/// exercises.
	/// </summary>
	private static void Versions(sbyte v)
	{
		WorldScene.ServerResourceVersion = WorldScene.ResourceVersion = WorldScene.ServerNpcMobVersion = WorldScene.NpcMobVersion = WorldScene.ServerSkillVersion = WorldScene.SkillVersion = WorldScene.ServerItemVersion = WorldScene.ItemVersion = v;
	}

	[Fact]
	public void NpcAndMobTemplatesAreReadAndStoredByVersion()
	{
		TestWire.Start();
		Versions(0);
		WorldScene.ServerNpcMobVersion = 5;
		TestWire.Hand(-28, w =>
		{
			// These are sub 6 and version 5. The version becomes NpcMobVersion and is also the
			// single byte stored below.
			w.WriteByte(6); w.WriteByte(5);
			w.WriteByte(1); w.WriteString("ground");
			w.WriteByte(1); w.WriteString("Elder"); w.WriteShort(10); w.WriteShort(11); w.WriteShort(12);
			w.WriteByte(1); w.WriteByte(2); w.WriteString("Talk"); w.WriteString("Shop");
			w.WriteByte(2);
			// Each mob is a type byte, a name, a 32-bit HP value and three bytes, of which the
			// first two are read as rangeMove and speed. Its id is its place in the list, so Bat
			// is 1.
			w.WriteByte(0); w.WriteString("Wolf"); w.WriteInt(300); w.WriteByte(1); w.WriteByte(2); w.WriteByte(3);
			w.WriteByte(4); w.WriteString("Bat"); w.WriteInt(70000); w.WriteByte(5); w.WriteByte(6); w.WriteByte(7);
		});
		Assert.Equal(5, WorldScene.NpcMobVersion);
		Assert.Equal(new[] { "ground" }, GameConfig.bn);
		NpcTemplate npc = Assert.Single(Npc.templates);
		Assert.Equal(("Elder", 10, 11, 12), (npc.name, npc.headId, npc.bodyId, npc.legId));
		Assert.Equal(new[] { "Talk", "Shop" }, Assert.Single(npc.menu));
		Assert.Equal(2, Mob.templates.Length);
		MobTemplate bat = Mob.templates[1];
		Assert.Equal((1, 4, "Bat", 70000, 5, 6), (bat.mobTemplateId, bat.type, bat.name, bat.hp, bat.rangeMove, bat.speed));
		// The stored bytes under this key hold only the version, 5.
		Assert.Equal(new sbyte[] { 5 }, StringUtil.LoadBytes(StringDecoder.DecodeWithExpiry("", 61629)));
		Assert.False(NetworkState.isNpcDataPending);
	}

	[Fact]
	public void SkillTemplatesAreReadIndexedAndStoredByVersion()
	{
		TestWire.Start();
		Versions(0);
		WorldScene.ServerSkillVersion = 3;
		TestWire.Hand(-28, w =>
		{
			w.WriteByte(7); w.WriteByte(3);
			w.WriteByte(1); w.WriteString("damage");
			w.WriteByte(1); w.WriteString("Fighter");
			w.WriteByte(1); w.WriteByte(2); w.WriteString("Punch"); w.WriteByte(7); w.WriteByte(0); w.WriteByte(1); w.WriteShort(500); w.WriteString("x1"); w.WriteString("Hits once");
			w.WriteByte(1); w.WriteShort(901); w.WriteByte(1); w.WriteInt(0); w.WriteInt(5000); w.WriteShort(4); w.WriteInt(800); w.WriteShort(30); w.WriteShort(20); w.WriteByte(1); w.WriteShort(120); w.WriteShort(9); w.WriteString("more");
		});
		Assert.Equal(3, WorldScene.SkillVersion);
		Assert.Equal("damage", Assert.Single(WorldScene.GetInstance().sOptionTemplates).name);
		SkillTemplate punch = Assert.Single(Assert.Single(WorldScene.ClassTemplates).skillTemplates);
		Assert.Equal(("Punch", 7, (short)500), (punch.name, punch.maxPoint, punch.iconId));
		// FindSkillById returns the very object held in the template's skill list, so skills are
		// indexed by id as they are read.
		Skill skill = SkillDatabase.FindSkillById(901);
		Assert.Same(punch.skills[0], skill);
		Assert.Equal((5000L, 800, (short)120, "more"), (skill.powRequire, skill.coolDown, skill.damage, skill.moreInfo));
		// As with the NPC data, the stored bytes hold only the version, here 3.
		Assert.Equal(new sbyte[] { 3 }, StringUtil.LoadBytes(StringDecoder.DecodeWithExpiry("", 58843)));
	}

	// -74: the resource files; the version stored when they are all in (action 3) decides at the next
	// check (action 0) whether they are fetched again.
	[Fact]
	public void ResourcesAreKeptByVersion()
	{
		TestWire.Start();
		// These flags are static and shared, so they are set before the handler is driven.
		fu.tx = false;
		UiManager.isLowGraphics = false;
		using (Peer peer = new Peer())
		{
			// Action 3 with 41 marks the download complete, and the client answers with action 3.
			TestWire.Hand(-74, w => { w.WriteByte(3); w.WriteInt(41); });
			var (command, body) = peer.Next();
			Assert.Equal((-74, 3), ((int)command, (int)body.ReadByte()));
			Assert.True(fu.isDownloadComplete);

			fu.isUpToDate = false;
			// A check that names the stored 41 fetches nothing and sends nothing.
			TestWire.Hand(-74, w => { w.WriteByte(0); w.WriteInt(41); });
			Assert.True(fu.isUpToDate);
			Assert.True(peer.Quiet());

			// 42 differs from the stored 41, so UiManager.bnw becomes UiManager.fi and the client
			// asks again with action 1.
			TestWire.Hand(-74, w => { w.WriteByte(0); w.WriteInt(42); });
			Assert.False(fu.isUpToDate);
			Assert.Same(UiManager.fi, UiManager.bnw);
			(command, body) = peer.Next();
			Assert.Equal((-74, 1), ((int)command, (int)body.ReadByte()));
		}
	}

	// -77 lists the small images with a check value each; -67 sends one that is drawn, and keeps it. At the
	// next list, a check that still matches the kept image lets it load from storage when drawn.
	[Fact]
	public void SmallImagesAreKeptWhileTheirCheckMatches()
	{
		TestWire.Start();
		// The zoom level is part of an image's storage key, as the SaveBytes call shows; finally
		// sets it back to 1 because it is static.
		Canvas.zoomLevel = 2;
		try
		{
			byte[] png = new byte[24];
			// Texture2D.LoadImage accepts these 24 bytes and reads from them the width of 3 that
			// the assertions expect.
			new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 3, 0, 0, 0, 2 }.CopyTo(png, 0);
			foreach (sbyte check in new sbyte[] { 24, 25 })
			{
				// The list gives four check bytes, all 0.
				TestWire.Hand(-77, w => { w.WriteShort(4); w.WriteByte(0); w.WriteByte(0); w.WriteByte(0); w.WriteByte(0); });
				SmallImages.Draw(new Canvas(), 3, 0, 0, 0, 0);
				// Empties the stored copy of image 3 first, so only what -67 keeps can match the
				// later check.
				StringUtil.SaveBytes(Canvas.zoomLevel + StringDecoder.DecodeWithExpiry("", 59061) + 3, new sbyte[0]);
				TestWire.Hand(-67, w => { w.WriteInt(3); w.WriteInt(png.Length); foreach (byte b in png) w.WriteByte((sbyte)b); });
				Assert.Equal(3, Canvas.GetImageWidth(SmallImages.images[3].img));
				TestWire.Hand(-77, w => { w.WriteShort(4); w.WriteByte(0); w.WriteByte(0); w.WriteByte(0); w.WriteByte(check); });
				// A new list drops the loaded image 3.
				Assert.Null(SmallImages.images[3]);
				SmallImages.Draw(new Canvas(), 3, 0, 0, 0, 0);
				SmallImages.LoadNext();
				// A check of 24 equals the kept image's 24 bytes, so the image loads from storage
				// with width 3; with 25 the width is 1.
				Assert.Equal(check == 24 ? 3 : 1, Canvas.GetImageWidth(SmallImages.images[3].img));
			}
		}
		finally
		{
			Canvas.zoomLevel = 1;
		}
	}

	// The next login (-28 / 4) reads the data it holds the server's version of from storage; what cannot
	// be read there is asked for again.
	[Fact]
	public void UnreadableStoredDataIsAskedForAgain()
	{
		TestWire.Start();
		Versions(2);
		WorldScene.IsDataLoaded = false;
		using (Peer peer = new Peer())
		{
			// Four version bytes of 2 follow sub 4, then a byte 0 that is not checked here, then a
			// count of 1 and one 64-bit threshold sent as two ints, 0 and 9, which gives 9.
			TestWire.Hand(-28, w => { w.WriteByte(4); w.WriteByte(2); w.WriteByte(2); w.WriteByte(2); w.WriteByte(2); w.WriteByte(0); w.WriteByte(1); w.WriteInt(0); w.WriteInt(9); });
			Assert.Equal(new long[] { 9 }, WorldScene.LevelPowerThresholds);
			Assert.Equal(-1, WorldScene.NpcMobVersion);
			// The client asks again for exactly sub 6 and sub 7, and nothing else.
			for (int sub = 6; sub <= 7; sub++)
			{
				var (command, body) = peer.Next();
				Assert.Equal((-28, sub), ((int)command, (int)body.ReadByte()));
			}
			Assert.True(peer.Quiet());
		}
	}

	// The options of a worn item are read until the payload ends: the reader must stop exactly there.
	[Fact]
	public void ReadingPastTheEndEndsTheOptionList()
	{
		TestWire.Start();
		WorldScene.gd = PlayerCharacter.k();
		// Message 90 writes into PlayerCharacter.k()'s worn slots, so two are set up to receive
		// index 1.
		PlayerCharacter.k().arrItemBody = new ItemSlot[] { new ItemSlot(), new ItemSlot() };
		TestWire.Hand(90, w => { w.WriteByte(1); w.WriteInt(77); w.WriteByte(2); w.WriteByte(5); w.WriteShort(100); w.WriteByte(-56); w.WriteShort(-1); });
		ItemSlot slot = PlayerCharacter.k().arrItemBody[1];
		Assert.Equal((77, 2, 2), (slot.saleCoinLock, slot.sys, slot.options.c()));
		ItemOption second = (ItemOption)slot.options.Get(1);
		// Both parts are read unsigned: byte -56 becomes id 200 and short -1 becomes param 65535.
		Assert.Equal((200, 65535), (second.id, second.param));
		// One byte is too few for a 16-bit read, and that read throws EndOfStreamException.
		Assert.Throws<EndOfStreamException>(() => new NetworkPacket(new sbyte[] { 1 }).ReadShort());
	}
}
