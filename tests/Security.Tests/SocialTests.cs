using Xunit;

// Social messages (chat, friends, player menus) and server dialogs (status icons, magic tree, special skills,
// map effect commands), handed to the handler as the session hands them.
public class SocialTests
{
	private static void Chat(int id, string name, string text)
	{
		TestWire.Hand(-51, w =>
		{
			w.c(0);
			w.i(id);
			w.i(77);
			w.o(name);
			w.c(1);
			w.i(5);
			w.o(text);
			w.c(3);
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
		ChatEntry top = ChatEntry.list[0];
		Assert.Equal(902, top.id);
		Assert.Equal(77, top.playerId);
		Assert.Equal("bob", top.playerName);
		Assert.Equal(1000000005L, top.time);
		Assert.Equal(new[] { "bye" }, top.chat);
		Assert.Equal(3, top.color);
		Assert.Equal("hello", ChatEntry.list[1].chat[0]);
	}

	// 92: a player's line on the world's chat keeps his name.
	[Fact]
	public void WorldChatKeepsTheSender()
	{
		TestWire.Start();
		TestWire.Hand(92, w => { w.o("ann"); w.o("hello"); w.i(901); w.g(1); w.g(2); w.g(-1); w.g(3); w.c(0); });
		Assert.Contains("ann", (string)WorldScene.ig.lines.d(WorldScene.ig.lines.c() - 1));
	}

	[Fact]
	public void FriendUpdatesFollowTheIdAndEnemyListOpensItsPanel()
	{
		TestWire.Start();
		fb first = new fb("a") { charInfo = new PlayerCharacter { charID = 11 } };
		fb second = new fb("b") { charInfo = new PlayerCharacter { charID = 12 } };
		UiManager.bny.vFriend.a(first);
		UiManager.bny.vFriend.a(second);
		TestWire.Hand(-80, w => { w.c(3); w.i(12); w.c(1); });
		Assert.False(first.isOnline);
		Assert.True(second.isOnline);
		TestWire.Hand(-80, w => { w.c(2); w.i(11); });
		Assert.Equal(1, UiManager.bny.vFriend.c());
		Assert.Same(second, UiManager.bny.vFriend.d(0));

		TestWire.Hand(-99, w =>
		{
			w.c(0);
			w.c(1);
			w.i(21);
			w.g(1);
			w.g(2);
			w.g(3);
			w.g(4);
			w.o("foe");
			w.o("info");
			w.c(1);
		});
		fb enemy = (fb)UiManager.bny.vEnemy.d(0);
		Assert.Equal(1, UiManager.bny.vEnemy.c());
		Assert.Equal("info", enemy.name);
		Assert.Equal(21, enemy.charInfo.charID);
		Assert.Equal("foe", enemy.charInfo.cName);
		Assert.True(enemy.isOnline);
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
		TestWire.Hand(-30, w =>
		{
			w.c(63);
			w.c(2);
			w.o("trade");
			w.o("t2");
			w.g(5);
			w.o("duel");
			w.o("d2");
			w.g(6);
		});
		Assert.True(UiManager.bnx.showMenu);
		Assert.Equal(2, UiManager.bnx.menuItems.c());
		MenuItem duel = (MenuItem)UiManager.bnx.menuItems.d(1);
		Assert.Equal("duel", duel.caption);
		Assert.Equal("d2", duel.caption2);
		Assert.Equal(11115, duel.action);
		Assert.Same(focus, duel.param);
		Assert.Equal(6, focus.menuSelect);
		Assert.Equal(0, UiManager.bny.vPlayerMenu.c());
	}

	[Fact]
	public void StatusIconsAreAddedUpdatedAndRemovedById()
	{
		TestWire.Start();
		WorldScene.StatusIcons.j();
		TestWire.Hand(65, w => { w.c(4); w.o("shield"); w.g(30); });
		TestWire.Hand(65, w => { w.c(5); w.o("haste"); w.g(0); });
		cp shield = cp.d(4);
		Assert.Equal(2, WorldScene.StatusIcons.c());
		TestWire.Hand(65, w => { w.c(4); w.o("shield+"); w.g(60); });
		Assert.Equal(2, WorldScene.StatusIcons.c());
		Assert.Same(shield, cp.d(4));
		TestWire.Hand(65, w => { w.c(4); w.o(""); w.g(0); });
		Assert.False(cp.e(4));
		Assert.True(cp.e(5));
	}

	[Fact]
	public void MagicTreeTakesItsStateAndHarvest()
	{
		TestWire.Start();
		cr tree = new cr(0, 0, 100, 200, 4, 0);
		WorldScene.ac().magicTree = tree;
		TestWire.Hand(-34, w =>
		{
			w.c(0);
			w.g(9);
			w.o("tree\\nlv 3");
			w.g(110);
			w.g(210);
			w.c(3);
			w.g(4);
			w.g(7);
			w.o("info");
			w.i(120);
			w.c(2);
			w.c(-5);
			w.c(6);
			w.c(8);
			w.c(-9);
			w.c(1);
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

		TestWire.Hand(-34, w => { w.c(2); w.g(2); w.i(45); });
		Assert.Equal(2, tree.remainPeas);
		Assert.Equal(45, tree.seconds);
		Assert.True(tree.isPeasEffect);
	}

	[Fact]
	public void SpecialSkillsOpenTheirPanelTabs()
	{
		TestWire.Start();
		TestWire.Hand(112, w =>
		{
			w.c(1);
			w.c(2);
			w.o("fire");
			w.c(1);
			w.g(300);
			w.o("burns");
			w.o("ice");
			w.c(0);
		});
		PanelWindow panel = UiManager.bny;
		Assert.True(panel.isShow);
		Assert.Equal(25, panel.type);
		Assert.Same(panel.speacialTabName, panel.currentTabName);
		Assert.Equal(1, panel.currentListLength);
		Assert.Equal(new[] { "fire", "" }, panel.speacialTabName[0]);
		Assert.Equal(new[] { "ice", "" }, panel.speacialTabName[1]);
		Assert.Equal(300, PlayerCharacter.k().imgSpeacialSkill[0][0]);
		Assert.Equal("burns", PlayerCharacter.k().infoSpeacialSkill[0][0]);
		Assert.Empty(PlayerCharacter.k().infoSpeacialSkill[1]);
	}

	[Fact]
	public void EffectCommandIsSkippedWhenEffectsAreOff()
	{
		int was = PanelWindow.bfb;
		ax.aht.j();
		PanelWindow.bfb = 1;
		try
		{
			CharacterPacketHandler.GetFirstInstance().HandleCommand("", "not an effect");
			Assert.Equal(0, ax.aht.c());
		}
		finally
		{
			PanelWindow.bfb = was;
		}
	}
}
