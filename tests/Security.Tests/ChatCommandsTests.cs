using Xunit;

// Typed stat upgrades (ChatCommands): the menus, the number typed in the chat line, the automatic upgrade.
// The command texts are hidden strings (empty), so every typed line is taken as an upgrade amount.
public class ChatCommandsTests
{
	private static PlayerCharacter Setup()
	{
		TestWire.Start();
		ChatCommands.autoModeEnabled = false;
		ChatField.GetInstance().isShow = false;
		ChatField.GetInstance().tfChat.SetText(string.Empty);
		UiManager.frameCount = 0;
		WorldScene.CharacterList.Clear();
		WorldScene.MobList.Clear();
		WorldScene.NpcList.Clear();
		WorldScene.ItemList.Clear();
		Teleporter.Pool.Clear();
		PlayerCharacter me = PlayerCharacter.k();
		me.cDamGoc = me.cHPGoc = me.cMPGoc = 0;
		me.cTiemNang = 0;
		return me;
	}

	private static void Pick(int index)
	{
		((MenuItem)UiManager.menu.menuItems.Get(index)).Perform();
	}

	// Types the text into the chat line, presses Enter and runs one tick of the world screen.
	private static void Type(string text)
	{
		foreach (char ch in text)
		{
			ChatInputField.HandleKey(ch);
		}
		ChatInputField.HandleKey(13);
		WorldScene.GetInstance().Update();
	}

	[Fact]
	public void TypedUpgradeSendsAmountInSteps()
	{
		Setup();
		using (Peer peer = new Peer())
		{
			ChatCommands.ShowUpgradeMenu();
			Pick(1);   // MP
			Pick(0);   // add an amount
			Assert.True(ChatField.GetInstance().isShow);
			Type("60");
			var (command, body) = peer.Next();
			Assert.Equal(12, command);
			Assert.Equal(1, body.ReadByte());
			Assert.Equal(3, body.ReadInt());
			Assert.False(ChatField.GetInstance().isShow);
		}
	}

	[Fact]
	public void StatusMenuTurnsOnAutomaticUpgradeThatWorldUpdateAsksFor()
	{
		PlayerCharacter me = Setup();
		using (Peer peer = new Peer())
		{
			ChatCommands.damageThreshold = 1500;
			me.cDamGoc = 5;
			me.cTiemNang = 501;
			ChatCommands.ShowMainMenu();
			Pick(0);   // status
			Assert.Equal("1,500", ((MenuItem)UiManager.menu.menuItems.Get(1)).caption);
			Pick(0);   // automatic mode on
			Assert.True(ChatCommands.autoModeEnabled);
			WorldScene.GetInstance().Update();
			var (command, body) = peer.Next();
			Assert.Equal(12, command);
			Assert.Equal(2, body.ReadByte());
			Assert.Equal(1, body.ReadInt());
		}
	}

	private static void Open(int kind)
	{
		ChatCommands.ShowUpgradeConfirm(kind);
		Pick(0);
		ChatField.GetInstance().tfChat.SetText(string.Empty);
	}

	[Fact]
	public void TypedAmountRules()
	{
		Setup();
		using (Peer peer = new Peer())
		{
			Open(0);
			Type("30");   // HP goes in steps of 20: refused, the line stays open
			Assert.True(peer.Quiet());
			Assert.True(ChatField.GetInstance().isShow);
			Open(2);
			Type("7");   // damage is sent as typed
			var (command, body) = peer.Next();
			Assert.Equal(12, command);
			Assert.Equal(2, body.ReadByte());
			Assert.Equal(7, body.ReadInt());
			Open(3);
			Type("x1");
			Assert.True(peer.Quiet());
			Assert.False(ChatField.GetInstance().isShow);
			Open(4);
			Type(string.Empty);
			Assert.True(peer.Quiet());
			Assert.False(ChatField.GetInstance().isShow);
		}
	}

	[Fact]
	public void AutomaticUpgradeOrderAndConditions()
	{
		PlayerCharacter me = Setup();
		using (Peer peer = new Peer())
		{
			ChatCommands.damageThreshold = 10;
			ChatCommands.hpThreshold = 5000;
			ChatCommands.mpThreshold = 5000;
			me.cDamGoc = 5;
			me.cHPGoc = 100;
			me.cMPGoc = 100;
			me.cTiemNang = 501;
			ChatCommands.UpdateIfEnabled();   // off
			Assert.True(peer.Quiet());
			ChatCommands.autoModeEnabled = true;
			me.cTiemNang = 500;
			ChatCommands.UpdateIfEnabled();   // damage comes first, and 500 points are not enough for it
			Assert.True(peer.Quiet());
			me.cDamGoc = 10;
			me.cTiemNang = 1101;
			UiManager.frameCount = 7;
			ChatCommands.UpdateIfEnabled();   // only every 20th tick
			Assert.True(peer.Quiet());
			UiManager.frameCount = 40;
			ChatCommands.UpdateIfEnabled();
			var (command, body) = peer.Next();
			Assert.Equal(12, command);
			Assert.Equal(0, body.ReadByte());
			Assert.Equal(1, body.ReadInt());
			me.cHPGoc = 5000;
			me.cMPGoc = 101;   // MP needs more than 1000 points past it
			ChatCommands.UpdateIfEnabled();
			Assert.True(peer.Quiet());
			me.cMPGoc = 100;
			ChatCommands.UpdateIfEnabled();
			(command, body) = peer.Next();
			Assert.Equal(1, body.ReadByte());
			me.cMPGoc = 5000;
			ChatCommands.UpdateIfEnabled();
			Assert.True(peer.Quiet());
		}
	}
}
