/*
 * Handles closing a panel and the per-tick input and selection handling for its numbered panel
 * types, which are kept in the type field. CloseAndReset always tears the panel down, while
 * CloseForType does the same cleanup and then, by type, either reopens an inventory view or marks
 * the panel closed. TickUpdate runs once per tick: an open chat field takes priority, then pending
 * numeric prompts, then the tab icon, touch handling and a deferred selection that is dispatched
 * to a Select method for the current type. Each Select method reads the selected row and
 * currentTabIndex, sets currItem, builds an EffectList of MenuItem entries carrying action
 * numbers, and shows it beside the row. Items chosen in the shop and inventory views are previewed
 * on the player through SetEquipment, and both close paths undo that through RestoreEquipment.
 */
using System;
using UnityEngine;

public partial class PanelWindow : IValueSink, IStringSink
{
    /// <summary>
    /// Performs the full close: it sends a trade cancel when needed, resets shared UI state, marks
    /// the panel closed and hidden, and may raise the death prompt.
    /// </summary>
    public void CloseAndReset()
    {
        // While bgi is positive the close is refused: isClose is cleared and none of the cleanup
        // below runs.
        if (bgi > 0)
        {
            isClose = false;
            return;
        }
        // Undoes the equipment preview applied through SetEquipment by the shop and inventory
        // selections.
        if (this.IsPreviewingItem())
        {
            PlayerCharacter.k().RestoreEquipment();
        }
        if (chatTField != null && type == 13 && chatTField.isShow)
        {
            chatTField = null;
        }

        // For a trade panel (type 13) whose trade was not accepted, Trade(3, -1, -1, -1) is sent;
        // unlocking in SelectTradeItem sends the same call.
        if (type == 13 && !this.isAccept)
        {
            Network.GetInstance().Trade(3, -1, -1, -1);
        }
        Logger.Log(StringDecoder.DecodeWithExpiry("", 57769));
        EffectPlayer.GetInstance().PlayPanelCloseSound();
        WorldScene.CanPaint = true;
        GameConfig.bi = -1;
        // Only the shared reference is dropped here; CloseForType also clears the background's
        // texture first.
        PanelWindow.SharedBackground = null;
        Clock.RequestUnload();
        this.bgm = false;
        this.isClose = true;
        MapMusic.EnsurePlaying();
        UiManager.secondPanel = null;
        UiManager.ClearInput();
        UiManager.ClearPointer();
        // bhn and bho are both set to zero in one statement.
        this.bhn = (this.bho = 0);
        this.bhq = false;
        this.isShow = false;
        // After the panel closes, a player with Hp at or below zero or statusMe 14 or 5, and
        // meDead set, gets a centre MenuItem with action 11038, and Hp is clamped to 0.
        if (PlayerCharacter.k().Hp <= 0 || PlayerCharacter.k().statusMe == 14 || PlayerCharacter.k().statusMe == 5)
        {
            if (PlayerCharacter.k().meDead)
            {
                MenuItem center = new MenuItem(AppSettings.TextList10[0], 11038, WorldScene.GetInstance());
                WorldScene.GetInstance().center = center;
                PlayerCharacter.k().Hp = 0;
            }
        }
    }
    /// <summary>
    /// Runs the same guards and cleanup as CloseAndReset, then picks what comes next by type
    /// instead of always closing; isShow is not cleared here.
    /// </summary>
    public void CloseForType()
    {
        // Same refusal rule as CloseAndReset: a positive bgi only clears isClose and returns.
        if (bgi > 0)
        {
            isClose = false;
            return;
        }
        if (this.IsPreviewingItem())
        {
            PlayerCharacter.k().RestoreEquipment();
        }
        if (chatTField != null && type == 13 && chatTField.isShow)
        {
            chatTField = null;
        }

        if (type == 13 && !this.isAccept)
        {
            Network.GetInstance().Trade(3, -1, -1, -1);
        }

        // Type 15 also sends eo(-1) on close.
        if (type == 15)
        {
            Network.GetInstance().eo(-1);
        }

        EffectPlayer.GetInstance().PlayPanelCloseSound();
        WorldScene.CanPaint = true;
        GameConfig.bi = -1;
        // The texture is cleared before the shared background reference is released.
        if (PanelWindow.SharedBackground != null)
        {
            PanelWindow.SharedBackground.texture = null;
            PanelWindow.SharedBackground = null;
        }
        Clock.RequestUnload();
        this.bgm = false;

        // Types 4, 18 to 21, and 3 or 14 without bja, return to the inventory with both content
        // offsets reset to 0.
        if (type == 4)
        {
            this.OpenInventory();
            this.ContentOffsetX = (this.ContentTargetX = 0);
        }
        else if (type == 24)
        {
            // Type 24 hands the close to RequestClose instead of setting isClose.
            this.RequestClose();
        }
        else if (type == 23)
        {
            // Type 23 reopens the inventory but keeps the current horizontal offsets.
            this.OpenInventory();
        }
        else if (type == 3 || type == 14)
        {
            // For types 3 and 14, bja decides between closing outright and returning to the
            // inventory.
            if (this.bja)
            {
                this.isClose = true;
            }
            else
            {
                this.OpenInventory();
                this.ContentOffsetX = (this.ContentTargetX = 0);
            }
        }
        else if (type == 18 || type == 19 || type == 20 || type == 21)
        {
            this.OpenInventory();
            this.ContentOffsetX = (this.ContentTargetX = 0);
        }
        else if (type == 8 || type == 11 || type == 16)
        {
            // Types 8, 11 and 16 return to the second inventory tab instead.
            this.OpenInventoryTab2();
            this.ContentOffsetX = (this.ContentTargetX = 0);
        }
        else
        {
            // Any other type, for example 10 reached from SelectAndClose, just marks the panel
            // closed.
            this.isClose = true;
        }

        MapMusic.EnsurePlaying();
        UiManager.secondPanel = null;
        UiManager.ClearInput();
        UiManager.ClearPointer();
        this.bhn = (this.bho = 0);
        this.bhq = false;

        // Same death check as in CloseAndReset.
        if (PlayerCharacter.k().Hp <= 0 || PlayerCharacter.k().statusMe == 14 || PlayerCharacter.k().statusMe == 5)
        {
            if (PlayerCharacter.k().meDead)
            {
                MenuItem center = new MenuItem(AppSettings.TextList10[0], 11038, WorldScene.GetInstance());
                WorldScene.GetInstance().center = center;
                PlayerCharacter.k().Hp = 0;
            }
        }
    }
    /// <summary>
    /// Called once per tick; the checks are ordered, and each early return skips everything after
    /// it, including the clan countdown and UpdateSlide.
    /// </summary>
    public void TickUpdate()
    {
        // While the chat field is shown it receives the tick's input and nothing else in this
        // method runs.
        if (this.chatTField != null && this.chatTField.isShow)
        {
            this.chatTField.HandleEnter();
            return;
        }
        // A pending money prompt counts ticks and opens the numeric field on the tenth: if
        // StartMoneyInput set the flag on tick 0, the field opens on tick 10, and the method
        // returns on every tick until then.
        if (this.isMoneyInputPending)
        {
            this.inputDelay++;
            if (this.inputDelay == 10)
            {
                // The counter and flag are reset before the field is set up, so the prompt opens
                // once per request.
                this.inputDelay = 0;
                this.isMoneyInputPending = false;
                this.chatTField.tfChat.SetText(string.Empty);
                this.chatTField.strChat = AppSettings.Text371 + StringDecoder.DecodeWithExpiry("", 61177);
                this.chatTField.tfChat.name = AppSettings.Text288;
                this.chatTField.to = string.Empty;
                this.chatTField.isShow = true;
                this.chatTField.tfChat.SetMode(ChatInputField.ModeNumeric);
                // Input is numeric only and limited to 9 characters.
                this.chatTField.tfChat.SetMaxLength(9);
                if (UiManager.isTouchScreen)
                {
                    this.chatTField.tfChat.Focus();
                }
                // When Main.l is set, the prompt text is also copied into strInfo.
                if (Main.l)
                {
                    this.chatTField.tfChat.strInfo = this.chatTField.strChat;
                }
                // On builds where Main.isPC is false, the field is opened with this panel as its
                // target.
                if (!Main.isPC)
                {
                    this.chatTField.OpenTo(this, string.Empty);
                }
            }
            return;
        }
        // Same ten-tick delay and setup as the money prompt, with the Text372 prompt.
        if (this.isQuantityInputPending)
        {
            this.inputDelay++;
            if (this.inputDelay == 10)
            {
                this.inputDelay = 0;
                this.isQuantityInputPending = false;
                this.chatTField.tfChat.SetText(string.Empty);
                this.chatTField.strChat = AppSettings.Text372 + StringDecoder.DecodeWithExpiry("", 59709);
                this.chatTField.tfChat.name = AppSettings.Text288;
                this.chatTField.to = string.Empty;
                this.chatTField.isShow = true;
                this.chatTField.tfChat.SetMode(ChatInputField.ModeNumeric);
                this.chatTField.tfChat.SetMaxLength(9);
                if (UiManager.isTouchScreen)
                {
                    this.chatTField.tfChat.Focus();
                }
                if (Main.l)
                {
                    this.chatTField.tfChat.strInfo = this.chatTField.strChat;
                }
                if (!Main.isPC)
                {
                    this.chatTField.OpenTo(this, string.Empty);
                }
            }
            return;
        }
        // bic's f is called before the tab icon check, so it still runs while the map list is
        // shown.
        if (this.bic != null)
        {
            this.bic.f();
        }
        // A shown tab icon takes the rest of the tick, so touch handling and selection wait.
        if (this.tabIcon != null && this.tabIcon.isShow)
        {
            this.tabIcon.OpenMapList();
            return;
        }
        this.HandleTouch();
// Selection is deferred: the dispatch happens on the tick selectDelay reaches 0, so a value of 3
// dispatches on the third tick after it was set.
if (this.selectDelay > 0)
{
this.selectDelay--;
if (this.selectDelay == 0)
{
// The selected row is stored for the current tab before dispatching.
this.lastSelectedByTab[this.currentTabIndex] = this.selected;
// Types 22 and 25 map to empty methods, and types without a case, such as 5, 6 and 24, do nothing.
switch (this.type)
{
    case 23:
        this.SelectMail();
        break;
    case 21:
        this.SelectPetItem();
        break;
    case 0:
        this.SelectType0();
        break;
    case 2:
        this.SelectBoxItem();
        break;
    case 3:
        this.SelectBodyItem();
        break;
    case 1:
    case 17:
        this.SelectShopItem();
        break;
    case 25:
        this.SelectType25();
        break;
    case 4:
        this.SelectBagItem();
        break;
    case 14:
        this.SelectType14();
        break;
    case 7:
        // A type 7 panel shown as the second panel beside a type 2 main panel handles the row as a
        // box item, and the return also skips the clan countdown and UpdateSlide for this tick.
        if (this.Equals(UiManager.secondPanel) && UiManager.bny.type == 2)
        {
            this.SelectBoxItem();
            return;
        }
        this.SelectInventoryItem();
        break;
    case 8:
        this.SelectType8();
        break;
    case 9:
        this.SelectArchive();
        break;
    case 10:
        this.SelectAndClose();
        break;
    case 11:
        this.SelectFriend();
        break;
    case 16:
        this.SelectEnemy();
        break;
    case 15:
        this.SelectTopEntry();
        break;
    case 12:
        this.SelectCombineItem();
        break;
    case 13:
        this.SelectTradeItem();
        break;
    case 18:
        this.SelectType18();
        break;
    case 19:
        this.SelectType19();
        break;
    case 20:
        this.SelectPetBodyItem();
        break;
    case 22:
        this.SelectType22();
        break;
}
}
}
        // Every timed clan entry counts down each tick, after any selection dispatch.
        for (int i = 0; i < TimedClanEntry.entries.c(); i++)
        {
            ((TimedClanEntry)TimedClanEntry.entries.Get(i)).CountDown();
        }
        this.UpdateSlide();
    }
    /// <summary>
    /// Selection in type 25 panels has no effect.
    /// </summary>
    private void SelectType25()
    {
    }
    /// <summary>
    /// Marks the chosen mail as read, stores that flag, then shows its detail.
    /// </summary>
    private void SelectMail()
    {
        if (this.selected == -1)
        {
            return;
        }
        this.selectedMailIndex = this.selected;
        ((MailData)PanelWindow.MailList.Get(this.selectedMailIndex)).hasRead = true;
        // The flag is saved under the mail id converted to a string, with value 1.
        StringUtil.SaveInt(((MailData)PanelWindow.MailList.Get(this.selectedMailIndex)).id + string.Empty, 1);
        this.ShowMailDetail();
    }
    /// <summary>
    /// Selection in type 22 panels has no effect.
    /// </summary>
    private void SelectType22()
    {
    }
    /// <summary>
    /// Tab 0 lists the pet's body items, tab 1 the pet status rows and tab 2 the player's
    /// inventory.
    /// </summary>
    private void SelectPetItem()
    {
        if (this.currentTabIndex == 0)
        {
            if (this.selected == -1)
            {
                return;
            }
            // Rows past the pet's body array are ignored; with 7 slots, row 7 does nothing.
            if (this.selected > PlayerCharacter.GetMyPet().arrItemBody.Length - 1)
            {
                return;
            }
            EffectList menu = new EffectList(string.Empty);
            ItemSlot bodyItem = PlayerCharacter.GetMyPet().arrItemBody[this.selected];
            this.currItem = bodyItem;
            if (this.currItem != null)
            {
                menu.Add(new MenuItem(AppSettings.Text276, this, 2006, this.currItem));
                // The menu is placed at y = (selected + 1) * ITEM_HEIGHT - ContentOffsetY +
                // yScroll; with row 2, height 30, offset 40 and yScroll 50 that is 90 - 40 + 50 =
                // 100. The other Select methods use the same formula.
                UiManager.menu.ShowAt(menu, this.OriginX, (this.selected + 1) * this.ITEM_HEIGHT - this.ContentOffsetY + this.yScroll);
                this.ShowItemDetail(this.currItem);
            }
            else
            {
                // An empty slot clears the detail view and shows no menu.
                this.DetailView = null;
            }
        }
        if (this.currentTabIndex == 1)
        {
            this.SelectPetStatus();
        }
        if (this.currentTabIndex == 2)
        {
            this.SelectInventoryItem();
        }
    }
    /// <summary>
    /// Row 5 asks for confirmation (yes gives action 888351, no gives 2001) and sends nothing;
    /// every other row is sent to the server as the new status.
    /// </summary>
    private void SelectPetStatus()
    {
        if (this.selected == -1)
        {
            return;
        }
        if (this.selected == 5)
        {
            UiManager.ShowYesNoDialog(AppSettings.Text402, new MenuItem(AppSettings.Text120, 888351), new MenuItem(AppSettings.apk, 2001));
            return;
        }
        Network.GetInstance().SetPetStatus((sbyte)this.selected);
        // Only rows 0 to 3 also update the local petStatus, so row 4 is sent but not stored
        // locally.
        if (this.selected < 4)
        {
            PlayerCharacter.GetMyPet().petStatus = (sbyte)this.selected;
        }
    }
    /// <summary>
    /// When bgg is set, the row is sent with topName as a request; otherwise a menu with action
    /// 9999 and the profile detail are shown.
    /// </summary>
    private void SelectTopEntry()
    {
        if (this.selected < 0)
        {
            return;
        }
        if (this.bgg)
        {
            Network.GetInstance().SelectTopEntry(this.topName, (sbyte)this.selected);
            return;
        }
        EffectList menu = new EffectList(string.Empty);
        menu.Add(new MenuItem(AppSettings.TextList6[0], this, 9999, this.vTop.Get(this.selected)));
        UiManager.menu.ShowAt(menu, this.OriginX, (this.selected + 1) * this.ITEM_HEIGHT - this.ContentOffsetY + this.yScroll);
        this.ShowProfileDetail((PlayerProfile)this.vTop.Get(this.selected));
    }
    /// <summary>
    /// Type 14 selection behaves exactly like the body item selection of type 3.
    /// </summary>
    private void SelectType14()
    {
        this.SelectBodyItem();
    }
    /// <summary>
    /// On tab 0 the main panel (bny) shows the player's inventory, while the second panel and tab 2
    /// show the other party's goods from vFriendGD.
    /// </summary>
    private void SelectTradeItem()
    {
        if (this.currentTabIndex == 0 && this.Equals(UiManager.bny))
        {
            this.SelectInventoryItem();
            return;
        }
        if ((this.currentTabIndex == 0 && this.Equals(UiManager.secondPanel)) || this.currentTabIndex == 2)
        {
            if (this.Equals(UiManager.secondPanel))
            {
                // The goods list is read from whichever panel is handling the selection.
                this.currItem = (ItemSlot)UiManager.secondPanel.vFriendGD.Get(this.selected);
            }
            else
            {
                this.currItem = (ItemSlot)UiManager.bny.vFriendGD.Get(this.selected);
            }
            Logger.Log(StringDecoder.DecodeWithExpiry("", 60850) + this.selected);
            EffectList menu = new EffectList();
            menu.Add(new MenuItem(AppSettings.Text110, this, 8000, this.currItem));
            if (this.currItem != null)
            {
                UiManager.menu.ShowAt(menu, this.OriginX, (this.selected + 1) * this.ITEM_HEIGHT - this.ContentOffsetY + this.yScroll);
                this.ShowItemDetail(this.currItem);
            }
            else
            {
                this.DetailView = null;
            }
        }
        // On tab 1 the last three rows are controls: with currentListLength 8, row 5 is money, row
        // 6 lock, row 7 accept, and rows 0 to 4 are the player's offered goods.
        if (this.currentTabIndex == 1)
        {
            if (this.selected == this.currentListLength - 3)
            {
                // Money cannot be changed while the offer is locked.
                if (this.isLock)
                {
                    return;
                }
                this.StartMoneyInput();
            }
            else if (this.selected == this.currentListLength - 2)
            {
                // The lock toggles only before accepting: locking sends Trade(5), unlocking closes
                // the panel and menu and sends Trade(3). After accepting, this row only clears
                // isAccept.
                if (!this.isAccept)
                {
                    this.isLock = !this.isLock;
                    if (this.isLock)
                    {
                        Network.GetInstance().Trade(5, -1, -1, -1);
                    }
                    else
                    {
                        this.CloseForType();
                        MenuUI.Close();
                        Network.GetInstance().Trade(3, -1, -1, -1);
                    }
                }
                else
                {
                    this.isAccept = false;
                }
            }
            else if (this.selected == this.currentListLength - 1)
            {
                // Accepting needs the player's lock, the other side's lock and no earlier accept;
                // the dialog's yes gives 7002 and no gives 4005.
                if (this.isLock && !this.isAccept && this.isFriendLock)
                {
                    UiManager.ShowYesNoDialog(AppSettings.Text307, new MenuItem(AppSettings.Text120, this, 7002, null), new MenuItem(AppSettings.apk, this, 4005, null));
                }
            }
            else
            {
                // A locked offer cannot have its items changed.
                if (this.isLock)
                {
                    return;
                }
                // Offered goods are read from the main panel's MyGoodsList.
                this.currItem = (ItemSlot)UiManager.bny.MyGoodsList.Get(this.selected);
                EffectList myMenu = new EffectList();
                myMenu.Add(new MenuItem(AppSettings.Text110, this, 8000, this.currItem));
                if (this.currItem != null)
                {
                    UiManager.menu.ShowAt(myMenu, this.OriginX, (this.selected + 1) * this.ITEM_HEIGHT - this.ContentOffsetY + this.yScroll);
                    this.ShowItemDetail(this.currItem);
                }
                else
                {
                    this.DetailView = null;
                }
            }
        }
        // On touch screens the selection is cleared so the same row can be tapped again.
        if (UiManager.isTouchScreen)
        {
            this.selected = -1;
        }
    }
    /// <summary>
    /// On tab 0 the combine list has one extra row after its items that starts the combine; tab 1
    /// shows the inventory.
    /// </summary>
    private void SelectCombineItem()
    {
        if (this.currentTabIndex == 0)
        {
            if (this.selected == -1)
            {
                return;
            }
            // An empty combine list ignores every row, including the combine row.
            if (this.vItemCombine.c() == 0)
            {
                return;
            }
            // With 3 items, rows 0 to 2 are items and row 3 sends CombineItems(1, vItemCombine),
            // sets combineState to -1 and resets the selection to -1 on touch screens or 0
            // otherwise.
            if (this.selected == this.vItemCombine.c())
            {
                this.combineState = -1;
                this.selected = (UiManager.isTouchScreen ? -1 : 0);
                MenuUI.Close();
                Network.GetInstance().CombineItems(1, this.vItemCombine);
                return;
            }
            if (this.selected > this.vItemCombine.c() - 1)
            {
                return;
            }
            // The item is read from the main panel's vItemCombine; its menu has a single entry
            // with action 6001.
            this.currItem = (ItemSlot)UiManager.bny.vItemCombine.Get(this.selected);
            EffectList menu = new EffectList();
            menu.Add(new MenuItem(AppSettings.Text275, this, 6001, this.currItem));
            if (this.currItem != null)
            {
                UiManager.menu.ShowAt(menu, this.OriginX, (this.selected + 1) * this.ITEM_HEIGHT - this.ContentOffsetY + this.yScroll);
                this.ShowItemDetail(this.currItem);
            }
            else
            {
                this.DetailView = null;
            }
        }
        if (this.currentTabIndex == 1)
        {
            this.SelectInventoryItem();
        }
    }
    /// <summary>
    /// Sets bif, sends the selected row through Map, then closes through CloseForType.
    /// </summary>
    private void SelectAndClose()
    {
        if (this.selected == -1)
        {
            return;
        }
        this.bif = true;
        Network.GetInstance().Map(this.selected);
        this.CloseForType();
    }
    /// <summary>
    /// Builds the purchase menu for a shop row; which branch runs depends on the tab, typeShop and
    /// whether a second panel is open.
    /// </summary>
    private void SelectShopItem()
    {
        this.currItem = null;
        if (this.selected < 0)
        {
            return;
        }
        EffectList menu = new EffectList();
        // Without a second panel the last tab is not a shop tab: with four tab names, tabs 0 to 2
        // list stock and tab 3 falls to the branches below. Type 17 always skips this branch.
        if (this.currentTabIndex < this.currentTabName.Length - (UiManager.secondPanel != null ? 0 : 1) && this.type != 17)
        {
            this.currItem = PlayerCharacter.k().arrItemShop[this.currentTabIndex][this.selected];
            if (this.currItem != null)
            {
                // Items with isBuySpec get an entry (action 3005) only when buySpec is positive.
                if (this.currItem.isBuySpec)
                {
                    if (this.currItem.buySpec > 0)
                    {
                        menu.Add(new MenuItem(AppSettings.Text309 + StringDecoder.DecodeWithExpiry("", 63543) + Logger.FormatNumber(this.currItem.buySpec), this, 3005, this.currItem));
                    }
                }
                else if (this.typeShop == 4)
                {
                    menu.Add(new MenuItem(AppSettings.Text183, this, 30001, this.currItem));
                    menu.Add(new MenuItem(AppSettings.Text114, this, 30002, this.currItem));
                    menu.Add(new MenuItem(AppSettings.Text184, this, 30003, this.currItem));
                }
                else if (this.currItem.buyCoin == 0 && this.currItem.buyGold == 0)
                {
                    if (this.currItem.powerRequire != 0L)
                    {
                        menu.Add(new MenuItem(AppSettings.Text308 + StringDecoder.DecodeWithExpiry("", 63543) + Logger.FormatNumber(this.currItem.powerRequire) + StringDecoder.DecodeWithExpiry("", 60264) + AppSettings.Text347, this, 3004, this.currItem));
                    }
                    else
                    {
                        menu.Add(new MenuItem(AppSettings.Text183 + StringDecoder.DecodeWithExpiry("", 63543) + AppSettings.Text299, this, 3000, this.currItem));
                        menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("", 61220), AutoItemManager.GetInstance(), 3, new AutoItemManager.BagItem(currItem.template.id, -1, true, false)));
                    }
                }
                else if (this.typeShop != 2)
                {
                    if (this.currItem.buyCoin > 0)
                    {
                        menu.Add(new MenuItem(AppSettings.Text309 + StringDecoder.DecodeWithExpiry("", 63543) + Logger.FormatNumber(this.currItem.buyCoin) + StringDecoder.DecodeWithExpiry("", 63543) + AppSettings.Text141, this, 3000, this.currItem));
                        menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("", 62107) + Logger.FormatNumber(this.currItem.buyCoin) + StringDecoder.DecodeWithExpiry("", 60803), AutoItemManager.GetInstance(), 3, new AutoItemManager.BagItem(currItem.template.id, -1, true, false)));
                    }
                    if (this.currItem.buyGold > 0)
                    {
                        menu.Add(new MenuItem(AppSettings.Text309 + StringDecoder.DecodeWithExpiry("", 63543) + Logger.FormatNumber(this.currItem.buyGold) + StringDecoder.DecodeWithExpiry("", 63543) + AppSettings.Text142, this, 3001, this.currItem));
                        menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("", 62107) + Logger.FormatNumber(this.currItem.buyGold) + StringDecoder.DecodeWithExpiry("", 60977), AutoItemManager.GetInstance(), 3, new AutoItemManager.BagItem(currItem.template.id, -1, false, false)));
                    }
                }
                else
                {
                    if (this.currItem.buyCoin != -1)
                    {
                        menu.Add(new MenuItem(AppSettings.Text309 + StringDecoder.DecodeWithExpiry("", 63543) + Logger.FormatNumber(this.currItem.buyCoin) + StringDecoder.DecodeWithExpiry("", 63543) + AppSettings.Text141, this, 10016, this.currItem));
                    }
                    if (this.currItem.buyGold != -1)
                    {
                        menu.Add(new MenuItem(AppSettings.Text309 + StringDecoder.DecodeWithExpiry("", 63543) + Logger.FormatNumber(this.currItem.buyGold) + StringDecoder.DecodeWithExpiry("", 63543) + AppSettings.Text142, this, 10017, this.currItem));
                    }
                }
            }
        }
        else if (this.typeShop == 0)
        {
            ItemSlot[] arrItemBody = PlayerCharacter.k().arrItemBody;
            if (this.selected >= arrItemBody.Length)
            {
                sbyte bagIndex = (sbyte)(this.selected - arrItemBody.Length);
                ItemSlot bagItem = PlayerCharacter.k().arrItemBag[bagIndex];
                ItemSlot foundBagItem = null;
                if (bagItem != null)
                {
                    foundBagItem = bagItem;
                }
                this.currItem = foundBagItem;
            }
            else
            {
                ItemSlot bodyItem = PlayerCharacter.k().arrItemBody[this.selected];
                ItemSlot foundBodyItem = null;
                if (bodyItem != null)
                {
                    foundBodyItem = bodyItem;
                }
                this.currItem = foundBodyItem;
            }
            if (this.currItem != null)
            {
                menu.Add(new MenuItem(AppSettings.Text282, this, 3002, this.currItem));
            }
        }
        else
        {
            if (this.type == 17)
            {
                // Type 17 always reads shop tab 4, whatever the current tab.
                this.currItem = PlayerCharacter.k().arrItemShop[4][this.selected];
            }
            else
            {
                this.currItem = PlayerCharacter.k().arrItemShop[this.currentTabIndex][this.selected];
            }
            // buyType 0 chooses 10013 when the item has option 87 and 10012 otherwise; buyType 1
            // adds 10014 and 10018; buyType 2 adds 10015.
            if (this.currItem.buyType == 0)
            {
                if (this.currItem.HasOption(87))
                {
                    menu.Add(new MenuItem(AppSettings.Text370, this, 10013, this.currItem));
                }
                else
                {
                    menu.Add(new MenuItem(AppSettings.Text369, this, 10012, this.currItem));
                }
            }
            else if (this.currItem.buyType == 1)
            {
                menu.Add(new MenuItem(AppSettings.Text373, this, 10014, this.currItem));
                menu.Add(new MenuItem(AppSettings.Text378, this, 10018, this.currItem));
            }
            else if (this.currItem.buyType == 2)
            {
                menu.Add(new MenuItem(AppSettings.Text374, this, 10015, this.currItem));
            }
        }
        // A found item is previewed on the player before the menu appears, even when the menu has
        // no entries; without one, the detail view is cleared.
        if (this.currItem != null)
        {
            PlayerCharacter.k().SetEquipment(this.currItem.headTemp, this.currItem.bodyTemp, this.currItem.legTemp, this.currItem.bagTemp);
            UiManager.menu.ShowAt(menu, this.OriginX, (this.selected + 1) * this.ITEM_HEIGHT - this.ContentOffsetY + this.yScroll);
            this.ShowItemDetail(this.currItem);
            return;
        }
        this.DetailView = null;
    }
    /// <summary>
    /// Claims an achievement reward only when it is finished and not yet received.
    /// </summary>
    private void SelectArchive()
    {
        if (this.selected < 0)
        {
            return;
        }
        if (PlayerCharacter.k().arrArchive[this.selected].isFinish)
        {
            if (!PlayerCharacter.k().arrArchive[this.selected].isRecieve)
            {
                // On touch screens the tap must land within 40 pixels of the scroll area's right
                // edge: with xScroll 20 and wScroll 200, bmv must exceed 180.
                if (!UiManager.isTouchScreen || UiManager.bmv > this.xScroll + this.wScroll - 40)
                {
                    Network.GetInstance().ClaimArchiveReward(this.selected);
                }
            }
        }
    }
    /// <summary>
    /// Rows map to body and bag slots as in the shop; the menu depends on the main panel's type
    /// and, on the main panel, on the item's membership in AutoItemManager's name lists.
    /// </summary>
    private void SelectInventoryItem()
    {
        string message = StringDecoder.DecodeWithExpiry("", 59053);
        Logger.Log(message);
        if (this.selected == -1)
        {
            return;
        }
        this.currItem = null;
        EffectList menu = new EffectList();
        ItemSlot[] arrItemBody = PlayerCharacter.k().arrItemBody;
        if (this.selected >= arrItemBody.Length)
        {
            sbyte bagIndex = (sbyte)(this.selected - arrItemBody.Length);
            ItemSlot bagItem = PlayerCharacter.k().arrItemBag[bagIndex];
            if (bagItem != null)
            {
                this.currItem = bagItem;
                // When the main panel is a combine (12) or trade (13) panel, a bag item gets only
                // the add entry, 6000 or 7000.
                if (UiManager.bny.type == 12)
                {
                    menu.Add(new MenuItem(AppSettings.Text311, this, 6000, this.currItem));
                }
                else if (UiManager.bny.type == 13)
                {
                    menu.Add(new MenuItem(AppSettings.Text312, this, 7000, this.currItem));
                }
                else
                {
                    // Equipment gets action 2000; other bag items get 2001.
                    if (bagItem.IsEquipment())
                    {
                        menu.Add(new MenuItem(AppSettings.Text118, this, 2000, this.currItem));
                        if (this.Equals(UiManager.bny))
                        {
                            // Exactly one of the four membership cases below matches, so the main
                            // panel always adds two AutoItemManager entries: 4 or 6 for the
                            // primary list and 5 or 7 for the secondary list.
                            bool inPrimary = AutoItemManager.PrimaryNames.Contains(bagItem.GetIdName());
                            bool inSecondary = AutoItemManager.SecondaryNames.Contains(bagItem.GetIdName());
                            if (!inPrimary && !inSecondary)
                            {
                                menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("", 58342), AutoItemManager.GetInstance(), 4, this.currItem));
                                menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("", 60477), AutoItemManager.GetInstance(), 5, this.currItem));
                            }
                            if (inPrimary && !inSecondary)
                            {
                                menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("", 62216), AutoItemManager.GetInstance(), 6, this.currItem));
                                menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("", 60477), AutoItemManager.GetInstance(), 5, this.currItem));
                            }
                            if (!inPrimary && inSecondary)
                            {
                                menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("", 58342), AutoItemManager.GetInstance(), 4, this.currItem));
                                menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("", 60772), AutoItemManager.GetInstance(), 7, this.currItem));
                            }
                            if (inPrimary && inSecondary)
                            {
                                menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("", 62216), AutoItemManager.GetInstance(), 6, this.currItem));
                                menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("", 60772), AutoItemManager.GetInstance(), 7, this.currItem));
                            }
                        }
                        // With a pet, equipment also gets action 2005.
                        if (PlayerCharacter.k().havePet)
                        {
                            menu.Add(new MenuItem(AppSettings.Text277, this, 2005, this.currItem));
                        }
                    }
                    else
                    {
                        menu.Add(new MenuItem(AppSettings.Text118, this, 2001, this.currItem));
                        // Template 457 gets no auto-list entry here; others get action 2 with the
                        // template id when already listed, or action 1 with a new BagItem
                        // otherwise.
                        if (bagItem.template.id != 457)
                        {
                            if (AutoItemManager.ContainsItemId(bagItem.template.id))
                            {
                                menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("", 63671), AutoItemManager.GetInstance(), 2, (int)bagItem.template.id));
                            }
                            else
                            {
                                menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("", 61490), AutoItemManager.GetInstance(), 1, new AutoItemManager.BagItem(bagItem.template.id, bagItem.template.name)));
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // A body item gets action 2002 and, on the main panel, the same list entries as bag
            // equipment.
            ItemSlot bodyItem = PlayerCharacter.k().arrItemBody[this.selected];
            if (bodyItem != null)
            {
                this.currItem = bodyItem;
                menu.Add(new MenuItem(AppSettings.Text275, this, 2002, this.currItem));
                if (this.Equals(UiManager.bny))
                {
                    bool inPrimary = AutoItemManager.PrimaryNames.Contains(bodyItem.GetIdName());
                    bool inSecondary = AutoItemManager.SecondaryNames.Contains(bodyItem.GetIdName());
                    if (!inPrimary && !inSecondary)
                    {
                        menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("", 58342), AutoItemManager.GetInstance(), 4, this.currItem));
                        menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("", 60477), AutoItemManager.GetInstance(), 5, this.currItem));
                    }
                    if (inPrimary && !inSecondary)
                    {
                        menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("", 62216), AutoItemManager.GetInstance(), 6, this.currItem));
                        menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("", 60477), AutoItemManager.GetInstance(), 5, this.currItem));
                    }
                    if (!inPrimary && inSecondary)
                    {
                        menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("", 58342), AutoItemManager.GetInstance(), 4, this.currItem));
                        menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("", 60772), AutoItemManager.GetInstance(), 7, this.currItem));
                    }
                    if (inPrimary && inSecondary)
                    {
                        menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("", 62216), AutoItemManager.GetInstance(), 6, this.currItem));
                        menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("", 60772), AutoItemManager.GetInstance(), 7, this.currItem));
                    }
                }
            }
        }
        if (this.currItem != null)
        {
            PlayerCharacter.k().SetEquipment(this.currItem.headTemp, this.currItem.bodyTemp, this.currItem.legTemp, this.currItem.bagTemp);
            // These extra entries are left out when the main panel is a combine or trade panel.
            if (UiManager.bny.type != 12 && UiManager.bny.type != 13)
            {
                // itemMenuMode 0 adds action 2003 and mode 1 adds 3002.
                if (this.itemMenuMode == 0)
                {
                    menu.Add(new MenuItem(AppSettings.Text276, this, 2003, this.currItem));
                }
                if (this.itemMenuMode == 1)
                {
                    menu.Add(new MenuItem(AppSettings.Text282, this, 3002, this.currItem));
                }
                // Template 457 with more than one unit adds an AutoItemManager action 3 entry
                // carrying the item's indexUI.
                if (this.currItem.template.id == 457 && this.currItem.quantity > 1)
                {
                    menu.Add(new MenuItem(StringDecoder.DecodeWithExpiry("", 59397), AutoItemManager.GetInstance(), 3, new AutoItemManager.BagItem(currItem.template.id, (short)this.currItem.indexUI, false, true)));
                }
            }
            UiManager.menu.ShowAt(menu, this.OriginX, (this.selected + 1) * this.ITEM_HEIGHT - this.ContentOffsetY + this.yScroll);
            this.ShowItemDetail(this.currItem);
        }
        else
        {
            this.DetailView = null;
        }
    }
    /// <summary>
    /// Closes through CloseForType, then activates GameState, first sending et(0, -1) when
    /// GameState.sd is null or empty.
    /// </summary>
    private void RequestListAndOpen()
    {
        this.CloseForType();
        if (GameState.sd == null || GameState.sd.c() == 0)
        {
            Network.GetInstance().et(0, -1);
            GameState.GetInstance().Activate();
        }
        else
        {
            GameState.GetInstance().Activate();
        }
    }
}
