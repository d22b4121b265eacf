using UnityEngine;
using Xunit;

// Engine input (taps and keys) through Main.Update to the world screen's chat line and to the menus.
public class InputTests
{
	private static void Type(Main main, string text)
	{
		foreach (char ch in text)
		{
			Input.Key(ch);
		}
		main.Update();
	}

	// The chat button opens the chat line for the world screen (its Write sends the chat request).
	private static void OpenChat(Main main)
	{
		Input.Tap(WorldScene.ChatButtonX + 5, WorldScene.ChatButtonY + 5);
		main.Update();
		Assert.True(ChatField.GetInstance().isShow);
	}

	// Enter sends the typed line and is not also taken as the world's skill key.
	[Fact]
	public void ChatLineTextIsSentAsChat()
	{
		Main main = World.Enter();
		using (Peer peer = new Peer())
		{
			main.session = peer.Session;
			PlayerCharacter me = PlayerCharacter.k();
			me.myskill = new Skill { template = new SkillTemplate() };
			me.mobFocus = (Mob)WorldScene.MobList.Get(0);
			OpenChat(main);
			Type(main, "hx\bi\r");
			var (command, body) = peer.Next();
			Assert.Equal(23, command);
			Assert.Equal("hi", body.ReadString());
			Assert.False(ChatField.GetInstance().isShow);
			Assert.Null(me.currentMovePoint);
			Assert.Null(me.skillPaint);
		}
	}

	[Fact]
	public void EmptyChatLineClosesWithoutSending()
	{
		Main main = World.Enter();
		using (Peer peer = new Peer())
		{
			main.session = peer.Session;
			OpenChat(main);
			Type(main, "\r");
			Assert.False(ChatField.GetInstance().isShow);
			Assert.True(peer.Quiet());
		}
	}

	// A tap on a menu entry reaches its sink (ChatCommands' status menu: the first entry turns automatic mode on);
	// the world screen does not also take the tap.
	[Fact]
	public void MenuEntryTapReachesItsSink()
	{
		Main main = World.Enter();
		ChatCommands.ShowStatusMenu();
		MenuUI menu = UiManager.menu;
		Assert.True(menu.showMenu);
		Input.Tap(menu.menuX + 5, menu.menuY + 5);
		main.Update();
		Assert.True(ChatCommands.autoModeEnabled);
		Assert.False(menu.showMenu);
		Assert.Null(PlayerCharacter.k().currentMovePoint);
		ChatCommands.autoModeEnabled = false;
	}

	[Fact]
	public void TapOutsideTheMenuClosesItWithoutChoosing()
	{
		Main main = World.Enter();
		ChatCommands.ShowStatusMenu();
		PlayerCharacter.k().currentMovePoint = null;
		Input.Tap(UiManager.menu.menuX - 20, UiManager.menu.menuY + 5);
		main.Update();
		Assert.False(UiManager.menu.showMenu);
		Assert.False(ChatCommands.autoModeEnabled);
		Assert.Null(PlayerCharacter.k().currentMovePoint);
	}
}
