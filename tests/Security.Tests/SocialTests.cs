/*
 * Feeds hand-built server messages for chat, friend and enemy lists, the player menu, status
 * icons, the magic tree and special skills straight into the packet handler through TestWire.Hand.
 * It then checks the static UI and player state each message leaves behind. Each test first calls
 * TestWire.Start to rebuild the UI manager. Some tests also clear shared lists such as
 * ChatEntry.list or WorldScene.StatusIcons, because the handler writes into static state that
 * survives across tests. The last test calls HandleCommand directly, with PanelWindow.bfb switched
 * and restored afterwards.
 */
using Xunit;

// Social messages (chat, friends, player menus) and server dialogs (status icons, magic tree, special skills,
// map effect commands), handed to the handler as the session hands them.
public class SocialTests
{
	/// <summary>
	/// Builds one -51 frame with subcommand 0: the entry id, a fixed player id 77, the sender name,
	/// a byte 1, a time value 5, the text and colour 3. The clan chat test reads 77, 5 and 3 back
	/// from the stored entry.
	/// </summary>
	private static void Chat(int id, string name, string text)
	{
		TestWire.Hand(-51, w =>
		{
			w.WriteByte(0);
			w.WriteInt(id);
			w.WriteInt(77);
			w.WriteString(name);
			w.WriteByte(1);
			// The test expects this 5 stored as time 1000000005, that is 5 offset by 1000000000.
			w.WriteInt(5);
			w.WriteString(text);
			w.WriteByte(3);
		});
	}

	[Fact]
	public void ClanChatGoesOnTopOfTheChatList()
	{
		TestWire.Start();
		ChatEntry.list.Clear();
		Chat(901, "ann", "hello");
		Chat(902, "bob", "bye");
		Assert.Equal(2, ChatEntry.list.Count);
		// Bob's entry was sent second but is expected at index 0, so each new clan line goes on
		// top and the earlier one moves down to index 1.
		ChatEntry top = ChatEntry.list[0];
		Assert.Equal(902, top.id);
		Assert.Equal(77, top.playerId);
		Assert.Equal("bob", top.playerName);
		Assert.Equal(1000000005L, top.time);
		// The text is kept as an array of lines, and "bye" fits on one.
		Assert.Equal(new[] { "bye" }, top.chat);
		Assert.Equal(3, top.color);
		Assert.Equal("hello", ChatEntry.list[1].chat[0]);
	}

	// 92: a player's line on the world's chat keeps his name.
	[Fact]
	public void WorldChatKeepsTheSender()
	{
		TestWire.Start();
		TestWire.Hand(92, w => { w.WriteString("ann"); w.WriteString("hello"); w.WriteInt(901); w.WriteShort(1); w.WriteShort(2); w.WriteShort(-1); w.WriteShort(3); w.WriteByte(0); });
		// Only the sender is checked, in the chat box's last line (c() - 1), so a world chat line
		// is expected at the end, unlike clan chat.
		Assert.Contains("ann", (string)WorldScene.ChatBox.lines.Get(WorldScene.ChatBox.lines.c() - 1));
	}

	[Fact]
	public void FriendUpdatesFollowTheIdAndEnemyListOpensItsPanel()
	{
		TestWire.Start();
		ContactEntry first = new ContactEntry("a") { charInfo = new PlayerCharacter { charID = 11 } };
		ContactEntry second = new ContactEntry("b") { charInfo = new PlayerCharacter { charID = 12 } };
		UiManager.bny.vFriend.Add(first);
		UiManager.bny.vFriend.Add(second);
		// Subcommand 3 sets online status by charID: 12 with 1 marks the second friend online and
		// leaves the first one offline.
		TestWire.Hand(-80, w => { w.WriteByte(3); w.WriteInt(12); w.WriteByte(1); });
		Assert.False(first.isOnline);
		Assert.True(second.isOnline);
		// Subcommand 2 removes the friend with charID 11, which leaves the second friend alone at
		// index 0.
		TestWire.Hand(-80, w => { w.WriteByte(2); w.WriteInt(11); });
		Assert.Equal(1, UiManager.bny.vFriend.c());
		Assert.Same(second, UiManager.bny.vFriend.Get(0));

		// Subcommand 0 with a count of 1 fills the enemy list: charID 21, four shorts, the
		// character name "foe", a second string "info" and an online byte 1.
		TestWire.Hand(-99, w =>
		{
			w.WriteByte(0);
			w.WriteByte(1);
			w.WriteInt(21);
			w.WriteShort(1);
			w.WriteShort(2);
			w.WriteShort(3);
			w.WriteShort(4);
			w.WriteString("foe");
			w.WriteString("info");
			w.WriteByte(1);
		});
		ContactEntry enemy = (ContactEntry)UiManager.bny.vEnemy.Get(0);
		Assert.Equal(1, UiManager.bny.vEnemy.c());
		// The second string becomes the entry's name, and the first string the character's cName.
		Assert.Equal("info", enemy.name);
		Assert.Equal(21, enemy.charInfo.charID);
		Assert.Equal("foe", enemy.charInfo.cName);
		Assert.True(enemy.isOnline);
		// Receiving the enemy list also opens the panel as type 16 with one row.
		Assert.True(UiManager.bny.isShow);
		Assert.Equal(16, UiManager.bny.type);
		Assert.Equal(1, UiManager.bny.currentListLength);
	}

	[Fact]
	public void PlayerMenuFromServerOpensForTheFocusedCharacter()
	{
		TestWire.Start();
		PlayerCharacter focus = new PlayerCharacter();
		PlayerCharacter.k().charFocus = focus;
		// Subcommand 63 carries an item count (2), then for each item a caption, a second caption
		// and a short.
		TestWire.Hand(-30, w =>
		{
			w.WriteByte(63);
			w.WriteByte(2);
			w.WriteString("trade");
			w.WriteString("t2");
			w.WriteShort(5);
			w.WriteString("duel");
			w.WriteString("d2");
			w.WriteShort(6);
		});
		Assert.True(UiManager.menu.showMenu);
		Assert.Equal(2, UiManager.menu.menuItems.c());
		MenuItem duel = (MenuItem)UiManager.menu.menuItems.Get(1);
		Assert.Equal("duel", duel.caption);
		Assert.Equal("d2", duel.caption2);
		// Each item is expected to carry action 11115 with the focused character as its parameter.
		// The second item's short, 6, is expected to land in focus.menuSelect. vPlayerMenu stays
		// empty, so the menu comes from the frame.
		Assert.Equal(11115, duel.action);
		Assert.Same(focus, duel.param);
		Assert.Equal(6, focus.menuSelect);
		Assert.Equal(0, UiManager.bny.vPlayerMenu.c());
	}

	[Fact]
	public void StatusIconsAreAddedUpdatedAndRemovedById()
	{
		TestWire.Start();
		WorldScene.StatusIcons.Clear();
		// Each 65 frame carries an icon id, a name and a short. Haste is sent with 0 and is still
		// added, so the count is 2.
		TestWire.Hand(65, w => { w.WriteByte(4); w.WriteString("shield"); w.WriteShort(30); });
		TestWire.Hand(65, w => { w.WriteByte(5); w.WriteString("haste"); w.WriteShort(0); });
		StatusIcon shield = StatusIcon.FindById(4);
		Assert.Equal(2, WorldScene.StatusIcons.c());
		TestWire.Hand(65, w => { w.WriteByte(4); w.WriteString("shield+"); w.WriteShort(60); });
		Assert.Equal(2, WorldScene.StatusIcons.c());
		// Sending id 4 again updates the existing icon in place: the count stays 2, and FindById
		// returns the same object.
		Assert.Same(shield, StatusIcon.FindById(4));
		// Id 4 sent with no name and 0 is expected to remove that icon, while id 5 stays.
		TestWire.Hand(65, w => { w.WriteByte(4); w.WriteString(""); w.WriteShort(0); });
		Assert.False(StatusIcon.Exists(4));
		Assert.True(StatusIcon.Exists(5));
	}

	[Fact]
	public void MagicTreeTakesItsStateAndHarvest()
	{
		TestWire.Start();
		MagicTreeNpc tree = new MagicTreeNpc(0, 0, 100, 200, 4, 0);
		WorldScene.GetInstance().magicTree = tree;
		// Subcommand 0 is the full tree state: id, name, x, y, level, current and max peas, info,
		// seconds to receive, then a count of pea position pairs.
		TestWire.Hand(-34, w =>
		{
			w.WriteByte(0);
			w.WriteShort(9);
			// The name is sent with a literal backslash-n and is expected back with a real
			// newline.
			w.WriteString("tree\\nlv 3");
			w.WriteShort(110);
			w.WriteShort(210);
			w.WriteByte(3);
			w.WriteShort(4);
			w.WriteShort(7);
			w.WriteString("info");
			w.WriteInt(120);
			// Two pairs follow, interleaved x then y. (-5, 6) and (8, -9) become peaPostionX {-5,
			// 8} and peaPostionY {6, -9}.
			w.WriteByte(2);
			w.WriteByte(-5);
			w.WriteByte(6);
			w.WriteByte(8);
			w.WriteByte(-9);
			w.WriteByte(1);
		});
		Assert.Equal(9, tree.id);
		Assert.Equal("tree\nlv 3", tree.name);
		Assert.Equal(110, tree.x);
		Assert.Equal(210, tree.y);
		Assert.Equal(3, tree.level);
		Assert.Equal(4, tree.currPeas);
		Assert.Equal(7, tree.maxPeas);
		Assert.Equal("info", tree.strInfo);
		Assert.Equal(120, tree.timeToRecieve);
		Assert.Equal(new[] { -5, 8 }, tree.peaPostionX);
		Assert.Equal(new[] { 6, -9 }, tree.peaPostionY);
		Assert.True(tree.isUpdate);
		Assert.True(tree.isUpdateTree);
		Assert.False(tree.isPeasEffect);

		// Subcommand 2 is the harvest: 2 remaining peas and 45 seconds. It also turns on the pea
		// effect that the full update left off.
		TestWire.Hand(-34, w => { w.WriteByte(2); w.WriteShort(2); w.WriteInt(45); });
		Assert.Equal(2, tree.remainPeas);
		Assert.Equal(45, tree.seconds);
		Assert.True(tree.isPeasEffect);
	}

	[Fact]
	public void SpecialSkillsOpenTheirPanelTabs()
	{
		TestWire.Start();
		// Subcommand 1 with 2 skills. Each skill has a name, then a count of rows, each row an
		// image id short and an info string; "ice" has a count of 0.
		TestWire.Hand(112, w =>
		{
			w.WriteByte(1);
			w.WriteByte(2);
			w.WriteString("fire");
			w.WriteByte(1);
			w.WriteShort(300);
			w.WriteString("burns");
			w.WriteString("ice");
			w.WriteByte(0);
		});
		PanelWindow panel = UiManager.bny;
		Assert.True(panel.isShow);
		// The panel opens as type 25, and its current tabs are the very array of special tab
		// names. Each tab pairs a skill name with an empty second caption.
		Assert.Equal(25, panel.type);
		Assert.Same(panel.speacialTabName, panel.currentTabName);
		Assert.Equal(1, panel.currentListLength);
		Assert.Equal(new[] { "fire", "" }, panel.speacialTabName[0]);
		Assert.Equal(new[] { "ice", "" }, panel.speacialTabName[1]);
		Assert.Equal(300, PlayerCharacter.k().imgSpeacialSkill[0][0]);
		Assert.Equal("burns", PlayerCharacter.k().infoSpeacialSkill[0][0]);
		// "ice" sent 0 rows, so its info array is empty.
		Assert.Empty(PlayerCharacter.k().infoSpeacialSkill[1]);
	}

	[Fact]
	public void EffectCommandIsSkippedWhenEffectsAreOff()
	{
		// PanelWindow.bfb is static and shared by every test, so it is saved here and restored in
		// finally. With it set to 1, the command is expected to add no map effect.
		int was = PanelWindow.bfb;
		MapEffects.effects.Clear();
		PanelWindow.bfb = 1;
		try
		{
			CharacterPacketHandler.GetFirstInstance().HandleCommand("", "not an effect");
			Assert.Equal(0, MapEffects.effects.c());
		}
		finally
		{
			PanelWindow.bfb = was;
		}
	}
}
