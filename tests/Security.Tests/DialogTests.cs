/*
 * Drives dialogs and menus end to end. Each test enters the world, feeds a server message through
 * TestWire.Hand and taps through the engine input and Main.Update. It then checks either the
 * request a Peer captured or the state left on UiManager, DetailPanel and WorldScene. Peer.Next
 * returns the next request as a command and a readable body, so each test reads the body fields in
 * the order they were written. Peer.Quiet confirms that nothing was sent.
 */
using Xunit;

// Menus and dialogs in the world: what their entries send back, the texts they keep, the captcha, the menu button.
public class DialogTests
{
	/// <summary>
	/// Queues one tap and runs a single Main.Update frame, which is where the tap is dispatched;
	/// each assertion after a call relies on that frame having run.
	/// </summary>
	private static void Tap(Main main, int x, int y)
	{
		UnityEngine.Input.Tap(x, y);
		main.Update();
	}

	[Fact]
	public void MenuEntriesAndTheYesAnswerTheServer()
	{
		Main main = World.Enter();
		// The using block disposes the peer at the end, even when an assertion fails.
		using (Peer peer = new Peer())
		{
			main.session = peer.Session;
			// The focused character's id 21 is the first field the entry request carries, as the
			// body read below shows.
			PlayerCharacter.k().charFocus = new PlayerCharacter { charID = 21 };
			// A -30 message with sub-case 63 and two entries, each with a caption, a second string
			// and a short id (5 and 6); tapping the second entry must send id 6.
			TestWire.Hand(-30, w => { w.WriteByte(63); w.WriteByte(2); w.WriteString("trade"); w.WriteString("t2"); w.WriteShort(5); w.WriteString("duel"); w.WriteString("d2"); w.WriteShort(6); });
			Tap(main, 380, 250);   // the centred menu's second entry
			// The body is read in write order: command 30, then the focused id 21, the chosen
			// entry's id 6 and a trailing byte 1.
			var (command, body) = peer.Next();
			Assert.Equal(30, command);
			Assert.Equal(21, body.ReadInt());
			Assert.Equal(6, body.ReadShort());
			Assert.Equal(1, body.ReadByte());
			// Message 27 builds a titled menu whose two entries have ids 7 and 8; the tap picks
			// the second entry, so command 32 carries only 8.
			TestWire.Hand(27, w => { w.WriteString("title"); w.WriteByte(2); w.WriteString("one"); w.WriteShort(7); w.WriteString("two"); w.WriteShort(8); });
			Tap(main, 380, 460);   // the bottom menu's second entry
			(command, body) = peer.Next();
			Assert.Equal(32, command);
			Assert.Equal(8, body.ReadShort());
			// -34 with one flag byte and two captions; the body read below shows that the tap at y
			// 220 chose index 0.
			TestWire.Hand(-34, w => { w.WriteByte(1); w.WriteString("harvest"); w.WriteString("upgrade"); });
			Tap(main, 380, 220);
			(command, body) = peer.Next();
			Assert.Equal(33, command);
			Assert.Equal(0, body.ReadByte());
			// the -98 question's buttons (their captions are AppSettings texts, behind the expiry check)
			UiManager.ShowYesNoDialog("sure?", new MenuItem("yes", UiManager.instance, 888397, "token"), new MenuItem("no", UiManager.instance, 888396, null));
			Assert.Equal("sure?", UiManager.dialogText);
			// The bottom-right corner hits the no button, whose MenuItem has a null argument; the
			// quiet peer shows it sends nothing.
			Tap(main, UiManager.screenWidth - 10, UiManager.screenHeight - 5);
			Assert.True(peer.Quiet());
			UiManager.ShowYesNoDialog("sure?", new MenuItem("yes", UiManager.instance, 888397, "token"), new MenuItem("no", UiManager.instance, 888396, null));
			// The bottom-left corner is the yes button; its request 34 carries the MenuItem's
			// argument string.
			Tap(main, 10, UiManager.screenHeight - 5);
			(command, body) = peer.Next();
			Assert.Equal(34, command);
			Assert.Equal("token", body.ReadString());
		}
	}

	[Fact]
	public void DialogsKeepTheirTextsATapClosesTheWordsAndThePopupAnswersTheNext()
	{
		Main main = World.Enter();
		Npc.templates = new NpcTemplate[] { new NpcTemplate() };
		using (Peer peer = new Peer())
		{
			main.session = peer.Session;
			// Three messages open three dialogs at once: an NPC chat, a notice with type byte 2,
			// and a yes/no popup at 300, 100 that is also registered as popup 0.
			TestWire.Hand(38, w => { w.WriteShort(0); w.WriteString("welcome"); });
			TestWire.Hand(-70, w => { w.WriteShort(1); w.WriteString("notice"); w.WriteByte(2); });
			TestWire.Hand(-57, w => { w.WriteString("enter?"); w.WriteInt(300); w.WriteInt(100); });
			MapPopup popup = WorldScene.GetInstance().popUpYesNo;
			try
			{
				Assert.Equal("welcome", DetailPanel.npcChat.text);
				Assert.Equal("notice", DetailPanel.messageDialog.text);
				Assert.Equal("enter?", popup.text);
				Assert.Same(popup, MapPopup.popups.Get(0));
				// With the HUD hidden and one OnGUI pass drawn, the first tap at 300, 90 closes
				// the NPC chat without sending anything; only a second tap at the same spot
				// reaches the popup, which answers with 39.
				WorldScene.HideHud = true;
				main.OnGUI();
				World.Tap(main, 300, 90);
				Assert.Null(DetailPanel.npcChat);
				Assert.True(peer.Quiet());
				World.Tap(main, 300, 90);
				Assert.Equal(39, peer.Next().command);
			}
			finally
			{
				// These static dialog and popup fields are reset even when an assertion fails, so
				// they do not carry over into other tests.
				WorldScene.HideHud = false;
				DetailPanel.npcChat = DetailPanel.messageDialog = null;
				WorldScene.GetInstance().popUpYesNo = null;
			}
		}
	}

	// -70 with two buttons: only a tap on a button's box (64 x 30 at its x, y) runs it.
	[Fact]
	public void NoticeButtonTappedRunsIt()
	{
		Main main = World.Enter();
		TestWire.Hand(-70, w => { w.WriteShort(1); w.WriteString("notice"); w.WriteByte(1); w.WriteString("act"); w.WriteString("Go"); });
		MenuItem go = DetailPanel.messageDialog.cmdMsg1;
		Assert.Equal("Go", go.caption);
		// go.x + 70 is six pixels past the 64-wide box, so the notice stays open; go.x + 60 falls
		// inside the box, so the button runs and closes the notice.
		Tap(main, go.x + 70, go.y + 15);
		Assert.NotNull(DetailPanel.messageDialog);
		Tap(main, go.x + 60, go.y + 15);
		Assert.Null(DetailPanel.messageDialog);
	}

	[Fact]
	public void CaptchaKeysAreSentUntilTheServerEndsIt()
	{
		Main main = World.Enter();
		using (Peer peer = new Peer())
		{
			main.session = peer.Session;
			// -85 sub-type 0 opens the captcha with the keys "ab"; the taps press b at 415 first,
			// then a at 385.
			TestWire.Hand(-85, w => { w.WriteByte(0); w.WriteShort(0); w.WriteString("ab"); });
			Tap(main, 415, 455);   // key "b" (the keys are centred, 30 px each)
			Tap(main, 385, 455);
			// Each key tap sends its own letter, and after the second letter a 38 request carries
			// the whole typed string "ba".
			Assert.Equal("b", peer.Next().body.ReadString());
			var (command, body) = peer.Next();
			Assert.Equal(38, command);
			Assert.Equal("ba", body.ReadString());
			// Sub-type 2 ends the captcha; after one World.Tick it is gone, and a further tap
			// where b was sends nothing.
			TestWire.Hand(-85, w => w.WriteByte(2));
			World.Tick(main);
			Assert.Null(WorldScene.GetInstance().mobCapcha);
			Tap(main, 415, 455);
			Assert.True(peer.Quiet());
		}
	}

	[Fact]
	public void MenuButtonOpensTheBagAndATapOutsideClosesIt()
	{
		Main main = World.Enter();
		// Two body slots plus three bag slots give the bag list its five rows.
		PlayerCharacter.k().arrItemBody = new ItemSlot[2];
		PlayerCharacter.k().arrItemBag = new ItemSlot[3];
		Tap(main, PlayerCharacter.k().cmdMenu.x, PlayerCharacter.k().cmdMenu.y);
		Assert.True(UiManager.bny.isShow);
		Assert.Equal(0, UiManager.bny.type);
		Assert.Equal(5, UiManager.bny.currentListLength);
		// Neither this tap nor the tap inside the second panel's box closes the bag; only the tap
		// at 400, 300, outside both, closes it, drops the second panel and starts no walk.
		Tap(main, 100, 400);   // inside the panel's box, below its rows
		UiManager.secondPanel = new PanelWindow();
		UiManager.secondPanel.Show();
		Tap(main, 700, 300);   // inside the right panel's box
		Assert.True(UiManager.bny.isShow);
		Tap(main, 400, 300);
		Assert.False(UiManager.bny.isShow);
		Assert.Null(UiManager.secondPanel);
		Assert.Null(PlayerCharacter.k().currentMovePoint);
		// Once the panels are closed, a world tap at x 300 becomes the player's move target.
		World.Tap(main, 300, 120);
		Assert.Equal(300, PlayerCharacter.k().currentMovePoint.xEnd);
	}
}
