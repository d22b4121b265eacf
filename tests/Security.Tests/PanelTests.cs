/*
 * Drives the side panel UiManager.bny. Start resets the wire, activates a plain scene and returns
 * a Main bound to a Peer. The tests then feed server messages, tap through UnityEngine.Input with
 * Main.Update, or call the panel's SetValue and Write directly. A tap becomes a selection on one
 * update and the selected action is sent on the next, so the tests count updates before reading
 * the peer. Each request body is read in the order the panel writes it.
 */
using Xunit;

// The side panel as the program runs it: opened by the handler, a pointer tap turned into a selection by the
// panel's tick (Main.Update), and the requests its actions send.
public class PanelTests
{
	// The top list (-96) with two entries; the panel's rows start at y 50 and are 30 high.
	private static void TopList(sbyte topType)
	{
		// -96 writes the top type, the list name "power", a count of 2 and, per entry, rank i + 1,
		// player id 500 + i, three shorts and three strings.
		TestWire.Hand(-96, w =>
		{
			w.WriteByte(topType);
			w.WriteString("power");
			w.WriteByte(2);
			for (int i = 0; i < 2; i++)
			{
				w.WriteInt(i + 1);
				w.WriteInt(500 + i);
				w.WriteShort(1);
				w.WriteShort(2);
				w.WriteShort(3);
				w.WriteString("p" + i);
				w.WriteString("info" + i);
				w.WriteString("more" + i);
			}
		});
	}

	/// <summary>
	/// Each test starts from a fresh wire and a newly activated SceneBase; the returned Main sends
	/// through the peer's session.
	/// </summary>
	private static Main Start(Peer peer)
	{
		TestWire.Start();
		new SceneBase().Activate();
		return new Main { session = peer.Session };
	}

	[Fact]
	public void TopListTapOnAnEntrySendsItsRequest()
	{
		using (Peer peer = new Peer())
		{
			Main main = Start(peer);
			TopList(1);
			PanelWindow panel = UiManager.bny;
			Assert.True(panel.isShow);
			Assert.Equal(15, panel.type);
			Assert.Equal(2, panel.currentListLength);
			PlayerProfile second = (PlayerProfile)panel.vTop.Get(1);
			Assert.Equal(2, second.rank);
			Assert.Equal(501, second.pId);
			Assert.Equal("p1", second.name);
			Assert.Equal("more1", second.info2);

			// y 85 falls in the second row (50 + 30 = 80 up to 110), so the first update selects
			// index 1 and the next sends 13 with the list name and the index; a third update sends
			// nothing more.
			UnityEngine.Input.Tap(10, 85);
			main.Update();
			Assert.Equal(1, panel.selected);
			main.Update();
			var (command, body) = peer.Next();
			Assert.Equal(13, command);
			Assert.Equal("power", body.ReadString());
			Assert.Equal(1, body.ReadByte());
			main.Update();
			Assert.True(peer.Quiet());
		}
	}

	[Fact]
	public void TopEntryMenuAsksForThePlayerAndTakesTheReply()
	{
		using (Peer peer = new Peer())
		{
			Main main = Start(peer);
			TopList(0);
			PanelWindow panel = UiManager.bny;
			// With top type 0 the tap only selects row 0 and sends nothing; SetValue 9999 on an
			// entry instead asks for that player with 21 and fills charMenu, which -79 then
			// completes with power and level text.
			UnityEngine.Input.Tap(10, 55);
			main.Update();
			Assert.Equal(0, panel.selected);
			Assert.True(peer.Quiet());

			panel.SetValue(9999, panel.vTop.Get(1));
			var (command, body) = peer.Next();
			Assert.Equal(21, command);
			Assert.Equal(501, body.ReadInt());
			Assert.Equal(501, panel.charMenu.charID);
			Assert.Equal("p1", panel.charMenu.cName);
			TestWire.Hand(-79, w => { w.WriteInt(501); w.WriteInt(0); w.WriteInt(123456); w.WriteString("master"); });
			Assert.Equal(123456L, panel.charMenu.cPower);
			Assert.Equal("master", panel.charMenu.currStrLevel);
		}
	}

	[Fact]
	public void TopListTickSendsNothingWhenTheSelectionWasCleared()
	{
		using (Peer peer = new Peer())
		{
			Main main = Start(peer);
			TopList(1);
			UnityEngine.Input.Tap(10, 55);
			main.Update();
			// Leaving the clan (-53, id -1) in the world resets the panel's selection before the next tick.
			WorldScene.GetInstance().Activate();
			// -53 is handled with the world screen active, which is why the world is activated
			// around it and the plain scene restored afterwards.
			TestWire.Hand(-53, w => w.WriteInt(-1));
			new SceneBase().Activate();
			Assert.Equal(-1, UiManager.bny.selected);
			main.Update();
			Assert.True(peer.Quiet());
		}
	}

	private static ItemSlot Item(int index, int quantity)
	{
		// Template id 33 is what the later requests carry as the template, and indexUI is the
		// index sent with each action.
		return new ItemSlot { template = new ItemTemplate(33, 0, 0, "", "", 0, 0, 0, 0, false), indexUI = index, quantity = quantity };
	}

	[Fact]
	public void TradeAmountTypedAtThePromptOffersTheItem()
	{
		using (Peer peer = new Peer())
		{
			Start(peer);
			PanelWindow panel = UiManager.bny;
			ItemSlot item = Item(6, 5);
			panel.currItem = item;
			panel.chatTField = new ChatField();
			panel.chatTField.isShow = true;
			// "x", "9" and "0" each fail the amount check against the 5 held, so nothing is sent
			// and nothing is offered.
			foreach (string typed in new[] { "x", "9", "0" })
			{
				panel.chatTField.tfChat.SetText(typed);
				panel.Write(typed, "");
			}
			Assert.True(peer.Quiet());
			Assert.Equal(0, panel.MyGoodsList.c());

			// "3" lies within 1 to 5, so request 19 sends sub-type 2, -1, index 6 and amount 3,
			// adds the item to MyGoodsList and closes the prompt.
			panel.chatTField.tfChat.SetText("3");
			panel.Write("3", "");
			var (command, body) = peer.Next();
			Assert.Equal(19, command);
			Assert.Equal(2, body.ReadByte());
			Assert.Equal(-1, body.ReadInt());
			Assert.Equal(6, body.ReadByte());
			Assert.Equal(3, body.ReadInt());
			Assert.Same(item, panel.MyGoodsList.Get(0));
			Assert.False(panel.chatTField.isShow);
		}
	}

	[Fact]
	public void MenuActionsSendTheirRequests()
	{
		using (Peer peer = new Peer())
		{
			Start(peer);
			PanelWindow panel = UiManager.bny;
			PlayerCharacter.k().arrItemBody = new ItemSlot[4];
			ItemSlot item = Item(2, 1);
			// 2001 and 2002 (bag and body), 2003 from a bag row (the selected row is past the body slots)
			panel.selected = 5;
			// Each key sends 22 with its own type and where bytes, followed by the item's index 2
			// and template 33.
			foreach (var (key, type, where) in new[] { (2001, 0, 1), (2002, 0, 0), (2003, 1, 1) })
			{
				panel.SetValue(key, item);
				var (command, body) = peer.Next();
				Assert.Equal(22, command);
				Assert.Equal((key, type, where, 2, 33), (key, (int)body.ReadByte(), (int)body.ReadByte(), (int)body.ReadByte(), (int)body.ReadShort()));
			}

			// trade: offering a single item sends it at once; accepting locks the deal
			panel.SetValue(7000, item);
			// A quantity of 1 skips the amount prompt: 19 carries sub-type 2, -1, index 2 and
			// amount 1.
			var (offer, offerBody) = peer.Next();
			Assert.Equal(19, offer);
			Assert.Equal(2, offerBody.ReadByte());
			Assert.Equal(-1, offerBody.ReadInt());
			Assert.Equal(2, offerBody.ReadByte());
			Assert.Equal(1, offerBody.ReadInt());
			Assert.Same(item, panel.MyGoodsList.Get(0));
			// 7002 sends 19 with sub-type 7 and sets isAccept.
			panel.SetValue(7002, null);
			var (accept, acceptBody) = peer.Next();
			Assert.Equal(19, accept);
			Assert.Equal(7, acceptBody.ReadByte());
			Assert.True(panel.isAccept);

			// the shop's menus: buy with gold, sell the bag row, a consignment's buy with coins, a type 4 shop's second action
			item.itemId = 9;
			// Each shop key has its own command and leading byte; selling (41) sends index 2 as a
			// byte, and the others send a short, either template 33 or the itemId 9 set above.
			foreach (var (key, command, first, id) in new[] { (3001, 40, 1, 33), (3002, 41, 1, 2), (10016, 42, 4, 9), (30002, 43, 1, 33) })
			{
				panel.SetValue(key, item);
				var (sent, body) = peer.Next();
				Assert.Equal((key, command, first), (key, (int)sent, (int)body.ReadByte()));
				Assert.Equal(id, command == 41 ? body.ReadByte() : body.ReadShort());
			}
		}
	}

	[Fact]
	public void ShopPreviewIsUndoneOnClose()
	{
		using (Peer peer = new Peer())
		{
			Main main = Start(peer);
			PlayerCharacter me = PlayerCharacter.k();
			me.head = 1;
			me.body = 2;
			ItemSlot coat = Item(0, 1);
			coat.buyCoin = coat.buyGold = -1;
			// With part templates 5 and 6 set, selecting the coat (a tap, then two updates)
			// dresses the player in them; closing the panel with -86 sub-type 7 puts back head 1
			// and body 2.
			coat.SetPartTemplates(5, 6, -1, -1);
			me.arrItemShop = new ItemSlot[][] { new ItemSlot[] { coat } };
			PanelWindow panel = UiManager.bny;
			panel.tabName[1] = new string[][] { new string[] { "coats" }, new string[] { "bag" } };
			panel.OpenShop(0);
			panel.Show();
			UnityEngine.Input.Tap(10, 55);
			main.Update();
			main.Update();
			Assert.Equal((5, 6), (me.head, me.body));
			TestWire.Hand(-86, w => w.WriteByte(7));
			Assert.Equal((1, 2), (me.head, me.body));
		}
	}

	[Fact]
	public void ClosedPanelIsHiddenOnTheNextTick()
	{
		using (Peer peer = new Peer())
		{
			Main main = Start(peer);
			TopList(1);
			// -86 sub-type 7 sends a request whose first byte is -1; isShow clears only on the
			// next update.
			TestWire.Hand(-86, w => w.WriteByte(7));
			Assert.Equal(-1, peer.Next().body.ReadByte());
			main.Update();
			Assert.False(UiManager.bny.isShow);
		}
	}

	[Fact]
	public void TappedDialogButtonRunsItsCommand()
	{
		using (Peer peer = new Peer())
		{
			Main main = Start(peer);
			PanelWindow panel = UiManager.bny;
			panel.isAccept = false;
			// the trade's yes/no dialog (PanelWindow.cs:463), tapped on its second button
			UiManager.ShowYesNoDialog("accept?", new MenuItem("yes", panel, 7002, null), new MenuItem("no", panel, 4005, null));
			// Bottom-right is no, with key 4005: it clears the dialog commands, sends nothing and
			// leaves isAccept false. Bottom-left is yes, with 7002, which sends 19 and accepts.
			UnityEngine.Input.Tap(UiManager.screenWidth - 10, UiManager.screenHeight - 5);
			main.Update();
			Assert.Null(UiManager.dialogCommands);
			Assert.False(panel.isAccept);
			Assert.True(peer.Quiet());
			UiManager.ShowYesNoDialog("accept?", new MenuItem("yes", panel, 7002, null), new MenuItem("no", panel, 4005, null));
			UnityEngine.Input.Tap(10, UiManager.screenHeight - 5);
			main.Update();
			Assert.Equal(19, peer.Next().command);
			Assert.True(panel.isAccept);
		}
	}
}
