/*
 * Keeps one list panel whose rows depend on a numbered type. Open installs tabName[type] as the
 * tab headers, resets scroll, selection and detail, and caches the row count from ListLength.
 * Paint and Row read the same type and tab to draw rows and a bottom detail line through Caption,
 * while HandleTouch maps taps to a tab or row with the same geometry. Select helpers open a popup
 * MenuItem carrying this panel, an action key and the row; SetValue performs such keys, and Write
 * finishes amounts typed into chatTField.
 */
using System;

public partial class PanelWindow
{
	public static int panelWidth = 170;

	public static string specialSkillInfo;

	public static short specialSkillIcon;

	public static int bfb;

	public static bool bgd;

	public static string bin;

	public static EffectList MailList = new EffectList();

	public static ByteBlock SharedBackground;

	public int type;

	public bool isShow;

	/// <summary>
	/// Set to ask for closing; UpdateSlide then clears isShow, so the panel stays visible until
	/// that runs.
	/// </summary>
	public bool isClose;

	public bool isAccept;

	public bool isLock;

	public bool isFriendLock;

	public bool isMessage;

	public bool isSearchClan;

	public bool isViewMember;

	public bool isBoxClan;

	public bool bgm;

	public bool bhq;

	public bool bja;

	/// <summary>
	/// StartMoneyInput sets this and clears currItem, and that null currItem is what makes Write
	/// send the typed value as money with item index -1.
	/// </summary>
	public bool isMoneyInputPending;

	public bool isQuantityInputPending;

	public bool bif;

	public bool bgg;

	public int bgi;

	public int bhn;

	public int bho;

	public int selectDelay;

	public int inputDelay;

	public int selectedMailIndex;

	public int combineState;

	public int itemMenuMode;

	public int[] lastSelectedByTab = new int[10];

	public int ContentOffsetX;

	/// <summary>
	/// UpdateSlide moves ContentOffsetX half the remaining gap toward this on each call, using
	/// integer division. From 0 toward 100 it goes 50, 75, 87, 93, 96, 98, 99 and stays at 99,
	/// because a gap of 1 halves to 0.
	/// </summary>
	public int ContentTargetX;

	public int ContentOffsetY;

	public int OriginX;

	/// <summary>
	/// Height of each row and of the tab strip, which occupies the band from yScroll - ITEM_HEIGHT
	/// to yScroll.
	/// </summary>
	public int ITEM_HEIGHT = 30;

	public int xScroll;

	public int yScroll = 50;

	public int wScroll;

	/// <summary>
	/// Row count cached by RefreshList; HandleTouch and Paint loop over exactly this many rows, so
	/// it must be refreshed after the backing data changes.
	/// </summary>
	public int currentListLength;

	public int currentTabIndex;

	public int selected = -1;

	public string[][] currentTabName;

	/// <summary>
	/// Tab sets indexed by panel type, so a type must be below 26. Each tab is an array whose
	/// element 0 is the label Paint draws, and Open copies the type's entry into currentTabName.
	/// </summary>
	public string[][][] tabName = new string[26][][];

	public string[][] speacialTabName;

	public string[][] shopTabName;

	public int typeShop;

	public int[] maxPageShop;

	public int[] currPageShop;

	public ItemSlot currItem;

	/// <summary>
	/// Object shown on Paint's bottom line, such as an ItemSlot, PlayerProfile, ContactEntry,
	/// MailData, text or int pair; Caption turns it into text.
	/// </summary>
	public object DetailView;

	public object bgh;

	public ChatField chatTField;

	public PanelWindow tabIcon;

	public EffectPlayer bic;

	public string topName;

	public EffectList vTop = new EffectList();

	public EffectList vFriend = new EffectList();

	public EffectList vEnemy = new EffectList();

	public EffectList vFriendGD = new EffectList();

	public EffectList vItemCombine = new EffectList();

	public EffectList MyGoodsList = new EffectList();

	public EffectList vPlayerMenu = new EffectList();

	public EffectList member;

	public EffectList myMember;

	public ClanInfo[] clans;

	public string clanReport;

	public string[] mapNames;

	public string[] planetNames;

	public string[] combineInfo;

	public string[] combineTopInfo;

	public int combineSuccess;

	public short iconID1;

	public short iconID3;

	public int idNPC;

	public int xS;

	public int yS;

	public int friendMoneyGD;

	public int hasUse;

	public PlayerCharacter charMenu;

	/// <summary>
	/// Runs the action for key on the row object in value. Most keys expect value to be an
	/// ItemSlot, key 9999 reads it as a PlayerProfile instead, keys 4005, 8000 and 10018 don't use
	/// it, and unknown keys do nothing.
	/// </summary>
	public void SetValue(int key, object value)
	{
		ItemSlot item = value as ItemSlot;
		switch (key)
		{
		case 2000:
		case 2001:
			Network.GetInstance().UseItem(0, 1, item.indexUI, item.template.id);
			break;
		case 2002:
			Network.GetInstance().UseItem(0, 0, item.indexUI, item.template.id);
			break;
		case 2003:
			if (this.type == 2)
			{
				Network.GetInstance().UseItem(1, 4, this.selected, item.template.id);
				break;
			}
			// The second argument depends on whether selected falls inside the body slots: with 10
			// body slots, row 3 gives 0 and row 12 gives 1.
			Network.GetInstance().UseItem(1, this.selected < PlayerCharacter.k().arrItemBody.Length ? 0 : 1, item.indexUI, item.template.id);
			break;
		case 2005:
			Network.GetInstance().UseItem(0, 2, item.indexUI, item.template.id);
			break;
		case 2006:
			Network.GetInstance().UseItem(1, 2, item.indexUI, item.template.id);
			break;
		case 3000:
		case 3001:
		case 3004:
		case 3005:
			// Maps the key onto a buy index: 3000 gives 0, 3001 gives 1, 3004 gives 4 and 3005
			// gives 5.
			Network.GetInstance().Buy(key - 3000, item.template.id);
			break;
		case 3002:
			Network.GetInstance().Sell(this.selected < PlayerCharacter.k().arrItemBody.Length ? 0 : 1, item.indexUI, item.template.id);
			break;
		case 4005:
			this.isAccept = false;
			break;
		case 6000:
			// isSelect marks membership, so a repeated 6000 doesn't add the item twice; the
			// refresh keeps the current selection.
			if (!item.isSelect)
			{
				item.isSelect = true;
				this.vItemCombine.Add(item);
			}
			this.RefreshCombineList();
			break;
		case 6001:
			item.isSelect = false;
			this.vItemCombine.Remove(item);
			this.RefreshCombineList();
			break;
		case 7000:
			// A stack above one waits for a typed count that Write finishes; a single unit is
			// offered at once with amount 1.
			if (item.quantity > 1)
			{
				this.chatTField = new ChatField();
				this.isQuantityInputPending = true;
			}
			else
			{
				this.MyGoodsList.Add(item);
				Network.GetInstance().Trade(2, -1, item.indexUI, 1);
			}
			break;
		case 7002:
			this.isAccept = true;
			Network.GetInstance().Trade(7, -1, -1, -1);
			break;
		case 8000:
			this.DetailView = null;
			break;
		case 9999:
			PlayerProfile profile = value as PlayerProfile;
			if (profile != null)
			{
				this.charMenu = new PlayerCharacter();
				this.charMenu.charID = profile.pId;
				this.charMenu.cName = profile.name;
			}
			Network.GetInstance().q(this.charMenu.charID);
			break;
		case 10012:
		case 10013:
		case 10014:
		case 10015:
		case 10016:
		case 10017:
			// Keys 10012 to 10017 map to 0 through 5, and this call sends itemId rather than the
			// template id.
			Network.GetInstance().Consign(key - 10012, item.itemId);
			break;
		case 10018:
			this.RequestListAndOpen();
			break;
		case 30001:
		case 30002:
		case 30003:
			Network.GetInstance().ShopItem(key - 30001, item.template.id);
			break;
		}
	}

	/// <summary>
	/// Finishes a typed amount from chatTField. Text that doesn't parse shows a notice and returns
	/// with the field still shown. With no currItem the value goes to Trade as money; otherwise it
	/// must lie between 1 and the stack quantity, so 5 from a stack of 3 is refused.
	/// </summary>
	public void Write(string key, string value)
	{
		int amount;
		try
		{
			amount = Int32.Parse(this.chatTField.tfChat.GetText());
		}
		catch
		{
			WorldScene.NoticeBox.AddMessage(StringDecoder.DecodeWithExpiry("", 63509), 0);
			return;
		}
		this.chatTField.isShow = false;
		if (this.currItem == null)
		{
			Network.GetInstance().Trade(2, -1, -1, amount);
			return;
		}
		if (amount < 1 || amount > this.currItem.quantity)
		{
			WorldScene.NoticeBox.AddMessage(StringDecoder.DecodeWithExpiry("", 63509), 0);
			return;
		}
		this.MyGoodsList.Add(this.currItem);
		Network.GetInstance().Trade(2, -1, this.currItem.indexUI, amount);
	}

	public void Flush()
	{
		this.chatTField = null;
	}

	/// <summary>
	/// Switches to a type, resetting the tab index, scroll offsets, select delay, currItem and
	/// DetailView, while RefreshList(true) clears selection and recounts rows. Other tabs must be
	/// set in tabName before this call, or currentTabIndex changed after it.
	/// </summary>
	public void Open(int type)
	{
		this.type = type;
		this.currentTabName = this.tabName[type];
		this.currentTabIndex = 0;
		this.ContentOffsetX = (this.ContentTargetX = (this.ContentOffsetY = 0));
		this.selectDelay = 0;
		this.currItem = null;
		this.DetailView = null;
		this.RefreshList(true);
	}

	public void Show()
	{
		// With screenWidth 800, the second panel gets OriginX 630.
		this.OriginX = (this == UiManager.secondPanel) ? UiManager.screenWidth - PanelWindow.panelWidth : 0;
		this.xScroll = this.OriginX;
		this.wScroll = PanelWindow.panelWidth;
		this.isClose = false;
		this.isShow = true;
	}

	public void RefreshList(bool reset)
	{
		if (reset)
		{
			this.selected = -1;
		}
		this.currentListLength = this.ListLength();
	}

	/// <summary>
	/// Row count for the current type and tab, kept in step with the sources Row reads.
	/// Body-plus-bag types count both arrays, some tabs add trailing rows that Row returns as null,
	/// and an unlisted type keeps the previous count.
	/// </summary>
	private int ListLength()
	{
		PlayerCharacter me = PlayerCharacter.k();
		switch (this.type)
		{
		case 1:
			return (this.currentTabIndex < me.arrItemShop.Length) ? me.arrItemShop[this.currentTabIndex].Length : me.arrItemBody.Length + me.arrItemBag.Length;
		case 17:
			return me.arrItemShop[4].Length;
		case 2:
			return me.arrItemBox.Length;
		case 0:
		case 7:
			return me.arrItemBody.Length + me.arrItemBag.Length;
		case 9:
			return me.arrArchive == null ? 0 : me.arrArchive.Length;
		case 10:
			return this.mapNames.Length;
		case 11:
			return this.vFriend.c();
		case 12:
			return (this.currentTabIndex == 0) ? this.vItemCombine.c() + 1 : me.arrItemBody.Length + me.arrItemBag.Length;
		case 13:
			if (this.currentTabIndex == 1)
			{
				return this.MyGoodsList.c() + 3;
			}
			return (this.currentTabIndex == 2 || this != UiManager.bny) ? this.vFriendGD.c() : me.arrItemBody.Length + me.arrItemBag.Length;
		case 15:
			return this.vTop.c();
		case 16:
			return this.vEnemy.c();
		case 21:
			return (this.currentTabIndex == 0) ? PlayerCharacter.GetMyPet().arrItemBody.Length : 6;
		case 23:
			return PanelWindow.MailList.c();
		case 25:
			return me.infoSpeacialSkill[this.currentTabIndex].Length;
		case 5:
			// Member view adds 2 trailing rows; a missing clans array or myMember list counts as 0
			// rows.
			return this.isViewMember ? this.member.c() + 2 : (this.isSearchClan ? (this.clans == null ? 0 : this.clans.Length) : (this.myMember == null ? 0 : this.myMember.c()));
		}
		return this.currentListLength;
	}

	/// <summary>
	/// Acts only when the pointer is both released and clicked, and consumes it by clearing both
	/// flags on a hit. Tabs are tested before rows, and a tap outside both panels closes this one
	/// through CloseForType.
	/// </summary>
	private void HandleTouch()
	{
		if (!UiManager.isPointerReleased || !UiManager.isPointerClicked)
		{
			return;
		}
		for (int i = 0; this.currentTabName != null && i < this.currentTabName.Length; i++)
		{
			// Each tab gets an equal share of wScroll: 170 over 3 tabs gives 56 pixels at offsets
			// 0, 56 and 112.
			int w = this.wScroll / this.currentTabName.Length;
			if (UiManager.IsPointerIn(this.xScroll + i * w, this.yScroll - this.ITEM_HEIGHT, w, this.ITEM_HEIGHT))
			{
				UiManager.isPointerReleased = (UiManager.isPointerClicked = false);
				this.currentTabIndex = i;
				this.RefreshList(true);
				return;
			}
		}
		for (int i = 0; i < this.currentListLength; i++)
		{
			// Row i starts at yScroll + i * ITEM_HEIGHT minus ContentOffsetY, the same y at which
			// Paint draws it.
			if (UiManager.IsPointerIn(this.xScroll, this.yScroll + i * this.ITEM_HEIGHT - this.ContentOffsetY, this.wScroll, this.ITEM_HEIGHT))
			{
				UiManager.isPointerReleased = (UiManager.isPointerClicked = false);
				this.selected = i;
				this.selectDelay = 2;
				return;
			}
		}
		// secondPanel may be null, and the != true test counts that as outside.
		if (!UiManager.bny.InBox() && UiManager.secondPanel?.InBox() != true)
		{
			this.CloseForType();
		}
	}

	/// <summary>
	/// True only while shown and the pointer is in the rectangle Paint fills, from the tab strip
	/// down to the screen bottom.
	/// </summary>
	private bool InBox()
	{
		return this.isShow && UiManager.IsPointerIn(this.xScroll, this.yScroll - this.ITEM_HEIGHT, this.wScroll, UiManager.screenHeight - this.yScroll + this.ITEM_HEIGHT);
	}

	private void UpdateSlide()
	{
		this.ContentOffsetX += (this.ContentTargetX - this.ContentOffsetX) / 2;
		if (this.isClose)
		{
			this.isShow = false;
		}
	}

	public bool IsPreviewingItem()
	{
		return this.currItem != null && (this.type == 1 || this.type == 7 || this.type == 17);
	}

	public void OpenInventory()
	{
		this.Open(0);
	}

	private void OpenInventoryTab2()
	{
		this.Open(0);
		this.currentTabIndex = 2;
	}

	private void RequestClose()
	{
		this.isClose = true;
	}

	private void ShowItemDetail(ItemSlot item)
	{
		this.DetailView = item;
	}

	private void ShowProfileDetail(PlayerProfile profile)
	{
		this.DetailView = profile;
	}

	/// <summary>
	/// Caption draws this pair as received/max, for example 3/10.
	/// </summary>
	public void ShowReceiveCount(int recieve, int maxCap)
	{
		this.DetailView = new int[] { recieve, maxCap };
	}

	private void ShowMailDetail()
	{
		this.DetailView = PanelWindow.MailList.Get(this.selectedMailIndex);
	}

	private void StartMoneyInput()
	{
		this.currItem = null;
		this.chatTField = new ChatField();
		this.isMoneyInputPending = true;
	}

	/// <summary>
	/// Ignores out-of-range selections; the list must hold ContactEntry rows, since the row is cast
	/// to that type. The entry's charInfo becomes charMenu, and a one-entry menu with key 9999
	/// opens under the row.
	/// </summary>
	private void SelectListEntry(EffectList list)
	{
		if (this.selected < 0 || this.selected >= list.c())
		{
			return;
		}
		ContactEntry entry = (ContactEntry)list.Get(this.selected);
		this.charMenu = entry.charInfo;
		EffectList menu = new EffectList();
		menu.Add(new MenuItem(AppSettings.TextList6[0], this, 9999, entry));
		// Menu y is the bottom of the selected row: row 2, height 30, no scroll and yScroll 50
		// give 140.
		UiManager.menu.ShowAt(menu, this.OriginX, (this.selected + 1) * this.ITEM_HEIGHT - this.ContentOffsetY + this.yScroll);
		this.DetailView = entry;
	}

	/// <summary>
	/// Like SelectListEntry, but for item arrays; an empty slot still replaces currItem with null
	/// but opens no menu. Keys 2002 and 2001 get their own labels, and any other key gets the third
	/// text.
	/// </summary>
	private void SelectItem(ItemSlot[] items, int action)
	{
		if (this.selected < 0 || this.selected >= items.Length)
		{
			return;
		}
		this.currItem = items[this.selected];
		if (this.currItem != null)
		{
			EffectList menu = new EffectList();
			menu.Add(new MenuItem(action == 2002 ? AppSettings.Text275 : action == 2001 ? AppSettings.Text118 : AppSettings.Text276, this, action, this.currItem));
			UiManager.menu.ShowAt(menu, this.OriginX, (this.selected + 1) * this.ITEM_HEIGHT - this.ContentOffsetY + this.yScroll);
			this.ShowItemDetail(this.currItem);
		}
	}

	private void SelectType0()
	{
		this.SelectInventoryItem();
	}

	private void SelectBoxItem()
	{
		this.SelectItem(PlayerCharacter.k().arrItemBox, 2003);
	}

	private void SelectBodyItem()
	{
		this.SelectItem(PlayerCharacter.k().arrItemBody, 2002);
	}

	private void SelectBagItem()
	{
		this.SelectItem(PlayerCharacter.k().arrItemBag, 2001);
	}

	private void SelectType8()
	{
		this.SelectListEntry(this.vFriend);
	}

	private void SelectFriend()
	{
		this.SelectListEntry(this.vFriend);
	}

	private void SelectEnemy()
	{
		this.SelectListEntry(this.vEnemy);
	}

	private void SelectType18()
	{
		this.SelectPetItem();
	}

	private void SelectType19()
	{
		this.SelectPetStatus();
	}

	private void SelectPetBodyItem()
	{
		this.SelectItem(PlayerCharacter.GetMyPet().arrItemBody, 2006);
	}

	public void OpenSpecialSkills()
	{
		this.Open(25);
	}

	public void OpenTop(sbyte topType)
	{
		this.bgg = topType != 0;
		this.Open(15);
	}

	public void OpenMapList()
	{
		this.Open(10);
	}

	/// <summary>
	/// Clears both trade lists, the lock and accept flags and the partner money, then installs
	/// three tabs so Open picks them up.
	/// </summary>
	public void OpenTrade(PlayerCharacter partner)
	{
		this.charMenu = partner;
		this.MyGoodsList.Clear();
		this.vFriendGD.Clear();
		this.isLock = (this.isAccept = (this.isFriendLock = false));
		this.friendMoneyGD = 0;
		this.tabName[13] = new string[][] { new string[] { string.Empty }, new string[] { string.Empty }, new string[] { string.Empty } };
		this.Open(13);
	}

	/// <summary>
	/// Sum of the item's option params minus the sums of every equipped item with the same template
	/// type: options 5 and 3 against a worn item with 4 give 4. Null options count as 0, but
	/// item.itemOption itself must not be null.
	/// </summary>
	public int CompareWithEquipped(ItemSlot item)
	{
		int diff = 0;
		ItemSlot[] body = PlayerCharacter.k().arrItemBody;
		for (int i = 0; body != null && i < body.Length; i++)
		{
			if (body[i] != null && body[i].template.type == item.template.type && body[i].itemOption != null)
			{
				foreach (ItemOption option in body[i].itemOption)
				{
					diff -= (option == null) ? 0 : option.param;
				}
			}
		}
		foreach (ItemOption option in item.itemOption)
		{
			diff += (option == null) ? 0 : option.param;
		}
		return diff;
	}

	public void OpenCombine()
	{
		this.tabName[12] = new string[][] { new string[] { string.Empty }, new string[] { string.Empty } };
		this.Open(12);
	}

	public void RefreshCombineList()
	{
		this.RefreshList(false);
	}

	public void SetCombineState(int state)
	{
		this.combineState = state;
	}

	public void OpenFriendList()
	{
		this.Open(11);
	}

	public void RefreshFriendList()
	{
		this.RefreshList(false);
	}

	public void OpenEnemyList()
	{
		this.Open(16);
	}

	public void OpenArchive()
	{
		this.Open(9);
	}

	public void ShowDetailText(sbyte type, string text, sbyte first, sbyte second)
	{
		this.DetailView = text;
	}

	public void RefreshClanList()
	{
		this.RefreshList(false);
	}

	public void ResetClanView()
	{
		this.isViewMember = (this.isSearchClan = (this.isMessage = false));
		this.RefreshList(true);
	}

	public void RefreshClanPanel()
	{
		this.RefreshList(false);
	}

	public void OpenSideInventory()
	{
		this.Open(7);
	}

	public void OpenConsignShop()
	{
		this.Open(17);
	}

	public void OpenPetPanel()
	{
		this.Open(21);
	}

	public void OpenBox()
	{
		this.Open(2);
	}

	public void OpenShop(sbyte shopType)
	{
		this.typeShop = shopType;
		PlayerCharacter.k().HudPanel();
		this.Open(1);
	}

	public void RefreshChatPanel()
	{
		this.RefreshList(false);
	}

	public void ShowTextWithIcon(sbyte type, string text, short iconId)
	{
		this.iconID1 = iconId;
		this.DetailView = text;
	}

	/// <summary>
	/// Copies the pending entries into a new list before clearing vPlayerMenu, so the shown menu
	/// keeps them.
	/// </summary>
	public void ShowPlayerMenu()
	{
		EffectList menu = new EffectList();
		for (int i = 0; i < this.vPlayerMenu.c(); i++)
		{
			menu.Add(this.vPlayerMenu.Get(i));
		}
		this.vPlayerMenu.Clear();
		UiManager.menu.ShowCentered(menu, 3);
	}

	public void CloseIfShown()
	{
		if (this.isShow)
		{
			this.CloseForType();
		}
	}

	public void Refresh()
	{
		this.RefreshList(false);
	}

	/// <summary>
	/// Fills the panel area, then draws tab labels and one caption per row at the positions
	/// HandleTouch tests. DetailView goes on the last row of the screen, where mail shows its
	/// content instead of its caption.
	/// </summary>
	public void Paint(Canvas canvas)
	{
		canvas.SetColor(0);
		canvas.FillRect(this.xScroll, this.yScroll - this.ITEM_HEIGHT, this.wScroll, UiManager.screenHeight - this.yScroll + this.ITEM_HEIGHT);
		for (int i = 0; this.currentTabName != null && i < this.currentTabName.Length; i++)
		{
			int w = this.wScroll / this.currentTabName.Length;
			ColorCodes.defaultFont.DrawString(canvas, this.currentTabName[i][0], this.xScroll + i * w + w / 2, this.yScroll - this.ITEM_HEIGHT + 9, 2);
		}
		for (int i = 0; i < this.currentListLength; i++)
		{
			ColorCodes.defaultFont.DrawString(canvas, PanelWindow.Caption(this.Row(i)), this.xScroll + 4, this.yScroll + i * this.ITEM_HEIGHT - this.ContentOffsetY + 9, 0);
		}
		if (this.DetailView != null)
		{
			ColorCodes.defaultFont.DrawString(canvas, (this.DetailView is MailData mail) ? mail.content : PanelWindow.Caption(this.DetailView), this.xScroll + 4, UiManager.screenHeight - this.ITEM_HEIGHT + 9, 0);
		}
	}

	/// <summary>
	/// Returns row i for the current type and tab, or null for padding rows. Cases that break, and
	/// types not listed, fall to the combined list: indexes below the body length are body slots
	/// and the rest are bag slots, so with 10 body slots row 12 is bag slot 2.
	/// </summary>
	private object Row(int i)
	{
		PlayerCharacter me = PlayerCharacter.k();
		switch (this.type)
		{
		case 1:
			if (this.currentTabIndex < me.arrItemShop.Length)
			{
				return me.arrItemShop[this.currentTabIndex][i];
			}
			break;
		case 17:
			return me.arrItemShop[4][i];
		case 2:
			return me.arrItemBox[i];
		case 9:
			return me.arrArchive[i];
		case 10:
			return this.mapNames[i];
		case 11:
			return this.vFriend.Get(i);
		case 12:
			if (this.currentTabIndex == 0)
			{
				return (i < this.vItemCombine.c()) ? this.vItemCombine.Get(i) : null;
			}
			break;
		case 13:
			if (this.currentTabIndex == 1)
			{
				return (i < this.MyGoodsList.c()) ? this.MyGoodsList.Get(i) : null;
			}
			if (this.currentTabIndex == 2 || this != UiManager.bny)
			{
				return this.vFriendGD.Get(i);
			}
			break;
		case 15:
			return this.vTop.Get(i);
		case 16:
			return this.vEnemy.Get(i);
		case 21:
			return (this.currentTabIndex == 0) ? PlayerCharacter.GetMyPet().arrItemBody[i] : null;
		case 23:
			return PanelWindow.MailList.Get(i);
		case 5:
			return this.isViewMember ? ((i < this.member.c()) ? this.member.Get(i) : null) : (this.isSearchClan ? this.clans[i] : this.myMember.Get(i));
		case 25:
			return me.infoSpeacialSkill[this.currentTabIndex][i];
		}
		return (i < me.arrItemBody.Length) ? me.arrItemBody[i] : me.arrItemBag[i - me.arrItemBody.Length];
	}

	/// <summary>
	/// Gives a row's text by runtime type: items give name and quantity, int pairs give a/b, and
	/// anything else gives its string form, which is empty for null.
	/// </summary>
	private static string Caption(object row)
	{
		return row switch
		{
			ItemSlot item => item.template.name + " " + item.quantity,
			PlayerProfile profile => profile.name,
			ContactEntry entry => entry.name,
			ClanMember member => member.name,
			ClanInfo clan => clan.name,
			Achievement archive => archive.info1,
			MailData mail => mail.main,
			int[] pair => pair[0] + "/" + pair[1],
			_ => row + string.Empty,
		};
	}
}
