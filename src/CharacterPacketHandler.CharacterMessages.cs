/*
 * Applies character-related server messages to client state. HandleServerPacket reads a leading id
 * byte and then reads the rest of the payload field by field, in the exact order its branch
 * expects. It writes into the PlayerCharacter.k() character, into characters looked up through
 * WorldScene, and into skill bars, menus and counters. ApplySkill is the shared step that files
 * one skill into vSkill and, when it qualifies, into vSkillFight. ReadCharacterData decodes
 * another character's appearance, position and effects. Exceptions in the dispatch are logged, and
 * the message is cleaned up in finally whichever way the method exits.
 */
using System;
public partial class CharacterPacketHandler : IFlagSink
{
    /// <summary>
    /// Every read advances the packet, so each branch must read fields in the server's order:
    /// adding, removing or resizing one read shifts every later field. An id with no matching case
    /// reads nothing more and only reaches the cleanup in finally.
    /// </summary>
    public void HandleServerPacket(ItemInfo msg)
    {
        try
        {
            UiManager.Log(StringDecoder.DecodeWithExpiry("", 60959), 2);
            // The first byte of the payload selects the branch. The rest of the payload is
            // interpreted only by that branch.
            sbyte messageId = msg.GetPacket().ReadByte();
            switch (messageId)
            {
                // Builds the player menu from a count byte followed by that many entries, each two
                // strings and a short.
                case 63:
                    {
                        sbyte actionId = msg.GetPacket().ReadByte();
                        // A count of zero or less exits before MenuUI.Close, so the current menu
                        // stays as it is.
                        if (actionId <= 0)
                        {
                            break;
                        }
                        // The menu is closed before entries are added to vPlayerMenu, and the list
                        // is then shown again through ShowPlayerMenu.
                        MenuUI.Close();
                        EffectList playerMenu = UiManager.bny.vPlayerMenu;
                        for (int i = 0; i < actionId; i++)
                        {
                            string menuName = msg.GetPacket().ReadString();
                            string menuName2 = msg.GetPacket().ReadString();
                            short templateId = msg.GetPacket().ReadShort();
                            // menuSelect is overwritten on every pass, so after the loop it holds
                            // the last entry's templateId. Every MenuItem is built around the same
                            // charFocus object.
                            PlayerCharacter.k().charFocus.menuSelect = templateId;
                            MenuItem menu = new MenuItem(menuName, 11115, PlayerCharacter.k().charFocus);
                            menu.caption2 = menuName2;
                            playerMenu.Add(menu);
                        }
                        MenuUI.Hide();
                        UiManager.bny.ShowPlayerMenu();
                        break;
                    }
                case 1:
                    {
                        UiManager.Log(StringDecoder.DecodeWithExpiry("", 60834), 2);
                        // The class byte is used directly as an index into ClassTemplates. An
                        // index outside the array throws, the outer catch logs it, and cTiemNang
                        // is then never read.
                        PlayerCharacter.k().nClass = WorldScene.ClassTemplates[msg.GetPacket().ReadByte()];
                        PlayerCharacter.k().cTiemNang = msg.GetPacket().ReadLong();
                        // Both skill lists and myskill are cleared, but no new skills are read
                        // here, so the character has no skills until another message supplies
                        // them.
                        PlayerCharacter.k().vSkill.Clear();
                        PlayerCharacter.k().vSkillFight.Clear();
                        PlayerCharacter.k().myskill = null;
                        break;
                    }
                case 2:
                    {
                        UiManager.Log(StringDecoder.DecodeWithExpiry("", 62619), 2);
                        // HP and MP are refilled to their full values unless statusMe is 14 or 5.
                        // ReadCharacterData sets 14 when HP is zero.
                        if (PlayerCharacter.k().statusMe != 14 && PlayerCharacter.k().statusMe != 5)
                        {
                            PlayerCharacter.k().Hp = PlayerCharacter.k().cHPFull;
                            PlayerCharacter.k().Mp = PlayerCharacter.k().cMPFull;
                            ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 58164));
                        }
                        // The lists are rebuilt from scratch, but myskill is kept. ApplySkill
                        // replaces it only with a skill whose template equals the current one.
                        PlayerCharacter.k().vSkill.Clear();
                        PlayerCharacter.k().vSkillFight.Clear();
                        // The count is a signed byte and the loop counter is an sbyte too, so at
                        // most 127 skills are read. A negative count reads none.
                        sbyte skillCount = msg.GetPacket().ReadByte();
                        for (sbyte j = 0; j < skillCount; j++)
                        {
                            short templateSkillId = msg.GetPacket().ReadShort();
                            Skill skill = SkillDatabase.FindSkillById(templateSkillId);
                            this.ApplySkill(skill);
                        }
                        // Runs only after all skills have been applied, so empty bar slots are
                        // filled from the completed lists.
                        WorldScene.GetInstance().FillEmptySkillBars();
                        // When WorldScene.bat is set, azw is reset to -1 and the left and center
                        // references are cleared.
                        if (WorldScene.bat)
                        {
                            WorldScene.azw = -1;
                            WorldScene.GetInstance().left = WorldScene.GetInstance().center = null;
                        }
                        break;
                    }
                case 19:
                    {
                        UiManager.Log(StringDecoder.DecodeWithExpiry("", 61457), 2);
                        PlayerCharacter.k().RemoveAllEffects();
                        break;
                    }
                case 20:
                    {
                        UiManager.Log(StringDecoder.DecodeWithExpiry("", 62309), 2);
                        // Moves the amount from xu into xuInBox. For example, xu 1000 and xuInBox
                        // 0 with amount 300 become 700 and 300.
                        int amount = msg.GetPacket().ReadInt();
                        PlayerCharacter.k().xu -= amount;
                        PlayerCharacter.k().xuInBox += amount;
                        break;
                    }
                case 21:
                    {
                        UiManager.Log(StringDecoder.DecodeWithExpiry("", 61571), 2);
                        // The reverse transfer. With xuInBox 300 and amount 100, xuInBox becomes
                        // 200 and xu rises by 100.
                        int amount = msg.GetPacket().ReadInt();
                        PlayerCharacter.k().xuInBox -= amount;
                        PlayerCharacter.k().xu += amount;
                        break;
                    }
                case 0:
                    {
                        // Full character load. The branch reads identity, skills, money,
                        // equipment, bag, box and several trailing settings, all in this fixed
                        // order.
                        UiManager.Log(StringDecoder.DecodeWithExpiry("", 57454), 2);
                        // World collections and skill bars are emptied before any data is read, so
                        // nothing from a previous load survives into the new state.
                        GameState.sd = new EffectList();
                        Teleporter.Pool.Clear();
                        WorldScene.CharacterList.Clear();
                        WorldScene.ItemList.Clear();
                        PlayerCharacter.effectIcons.Clear();
                        WorldScene.ClearSkillBars();
                        WorldScene.gd = PlayerCharacter.k();
                        PlayerCharacter.k().charID = msg.GetPacket().ReadInt();
                        PlayerCharacter.k().ctaskId = msg.GetPacket().ReadByte();
                        PlayerCharacter.k().cgender = msg.GetPacket().ReadByte();
                        PlayerCharacter.k().head = msg.GetPacket().ReadShort();
                        PlayerCharacter.k().cName = msg.GetPacket().ReadString();
                        PlayerCharacter.k().cPk = msg.GetPacket().ReadByte();
                        PlayerCharacter.k().cTypePk = msg.GetPacket().ReadByte();
                        PlayerCharacter.k().cPower = msg.GetPacket().ReadLong();
                        // Called as soon as cPower is set and before the remaining fields are
                        // read.
                        PlayerCharacter.k().UpdateLevel();
                        PlayerCharacter.k().eff5BuffHp = msg.GetPacket().ReadShort();
                        PlayerCharacter.k().eff5BuffMp = msg.GetPacket().ReadShort();
                        PlayerCharacter.k().nClass = WorldScene.ClassTemplates[msg.GetPacket().ReadByte()];
                        PlayerCharacter.k().vSkill.Clear();
                        PlayerCharacter.k().vSkillFight.Clear();
                        // dHP and dMP copy Hp and Mp as they stand here. This message does not
                        // read HP or MP before these lines.
                        WorldScene.GetInstance().dHP = PlayerCharacter.k().Hp;
                        WorldScene.GetInstance().dMP = PlayerCharacter.k().Mp;
                        sbyte nhanhSize = msg.GetPacket().ReadByte();
                        for (sbyte j = 0; j < nhanhSize; j++)
                        {
                            short templateSkillId = msg.GetPacket().ReadShort();
                            Skill skill = SkillDatabase.FindSkillById(templateSkillId);
                            this.ApplySkill(skill);
                        }
                        // The bars are filled first and the selected slot is synced afterwards,
                        // both once every listed skill has gone through ApplySkill.
                        WorldScene.GetInstance().FillEmptySkillBars();
                        WorldScene.GetInstance().SyncSelectedSkillSlot();
                        PlayerCharacter.k().xu = msg.GetPacket().ReadInt();
                        PlayerCharacter.k().luongKhoa = msg.GetPacket().ReadInt();
                        PlayerCharacter.k().luong = msg.GetPacket().ReadInt();
                        // The array length comes from one byte, and slots whose template id is -1
                        // stay null.
                        PlayerCharacter.k().arrItemBody = new ItemSlot[msg.GetPacket().ReadByte()];
                        // Any exception while reading equipment is swallowed. Reading then resumes
                        // at the bag count from wherever the packet position was left.
                        try
                        {
                            PlayerCharacter.k().ResetMonkeyOverlay();
                            for (int body = 0; body < PlayerCharacter.k().arrItemBody.Length; body++)
                            {
                                short templateId2 = msg.GetPacket().ReadShort();
                                if (templateId2 != -1)
                                {
                                    ItemTemplate template = ItemTable.GetTemplate(templateId2);
                                    int type = template.type;
                                    PlayerCharacter.k().arrItemBody[body] = new ItemSlot();
                                    PlayerCharacter.k().arrItemBody[body].template = template;
                                    PlayerCharacter.k().arrItemBody[body].quantity = msg.GetPacket().ReadInt();
                                    PlayerCharacter.k().arrItemBody[body].info = msg.GetPacket().ReadString();
                                    PlayerCharacter.k().arrItemBody[body].content = msg.GetPacket().ReadString();
                                    // The option count is an unsigned byte (0 to 255). A count of
                                    // zero leaves itemOption null instead of creating an empty
                                    // array.
                                    int option = msg.GetPacket().ReadUnsignedByte();
                                    if (option != 0)
                                    {
                                        PlayerCharacter.k().arrItemBody[body].itemOption = new ItemOption[option];
                                        for (int j2 = 0; j2 < PlayerCharacter.k().arrItemBody[body].itemOption.Length; j2++)
                                        {
                                            int optiontemplateId = msg.GetPacket().ReadUnsignedByte();
                                            int orgnParam = msg.GetPacket().ReadUnsignedShort();
                                            // Each option reads a byte id and a 16-bit parameter.
                                            // Both reads happen whatever the check decides, so the
                                            // packet position moves the same way either way.
                                            if (optiontemplateId != -1)
                                            {
                                                PlayerCharacter.k().arrItemBody[body].itemOption[j2] = new ItemOption(optiontemplateId, orgnParam);
                                            }
                                        }
                                    }
                                    // Only template type 0 updates body and only type 1 updates
                                    // LegId. Items of any other type are stored in arrItemBody
                                    // without changing the appearance fields.
                                    if (type == 0)
                                    {
                                        // The log line captures the old body value before it is
                                        // overwritten on the next line.
                                        Logger.Log(StringDecoder.DecodeWithExpiry("", 58135) + PlayerCharacter.k().body);
                                        PlayerCharacter.k().body = PlayerCharacter.k().arrItemBody[body].template.part;
                                    }
                                    else
                                    {
                                        if (type == 1)
                                        {
                                            PlayerCharacter.k().LegId = PlayerCharacter.k().arrItemBody[body].template.part;
                                            Logger.Log(StringDecoder.DecodeWithExpiry("", 58135) + PlayerCharacter.k().LegId);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                        // HealingItemCount is reset and then summed from the quantities of type 6
                        // bag items. For example, two such slots holding 3 and 5 give 8.
                        PlayerCharacter.k().arrItemBag = new ItemSlot[msg.GetPacket().ReadByte()];
                        WorldScene.HealingItemCount = 0;
                        for (int j3 = 0; j3 < PlayerCharacter.k().arrItemBag.Length; j3++)
                        {
                            short templateId3 = msg.GetPacket().ReadShort();
                            if (templateId3 != -1)
                            {
                                PlayerCharacter.k().arrItemBag[j3] = new ItemSlot();
                                PlayerCharacter.k().arrItemBag[j3].template = ItemTable.GetTemplate(templateId3);
                                PlayerCharacter.k().arrItemBag[j3].quantity = msg.GetPacket().ReadInt();
                                PlayerCharacter.k().arrItemBag[j3].info = msg.GetPacket().ReadString();
                                PlayerCharacter.k().arrItemBag[j3].content = msg.GetPacket().ReadString();
                                // indexUI records the bag slot the item came from.
                                PlayerCharacter.k().arrItemBag[j3].indexUI = j3;
                                // Unlike equipment, the bag option count is read as a signed byte,
                                // so the two sections use different count encodings.
                                sbyte option2 = msg.GetPacket().ReadByte();
                                if (option2 != 0)
                                {
                                    PlayerCharacter.k().arrItemBag[j3].itemOption = new ItemOption[option2];
                                    for (int j4 = 0; j4 < PlayerCharacter.k().arrItemBag[j3].itemOption.Length; j4++)
                                    {
                                        int optiontemplateId2 = msg.GetPacket().ReadUnsignedByte();
                                        int orgnParam2 = msg.GetPacket().ReadUnsignedShort();
                                        if (optiontemplateId2 != -1)
                                        {
                                            PlayerCharacter.k().arrItemBag[j3].itemOption[j4] = new ItemOption(optiontemplateId2, orgnParam2);
                                            // UpdateCompare runs after each option is stored, so
                                            // an item with three options calls it three times.
                                            PlayerCharacter.k().arrItemBag[j3].UpdateCompare();
                                        }
                                    }
                                }
                                if (PlayerCharacter.k().arrItemBag[j3].template.type == 6)
                                {
                                    WorldScene.HealingItemCount += PlayerCharacter.k().arrItemBag[j3].quantity;
                                }
                            }
                        }
                        // Box slots always get an itemOption array, even an empty one when the
                        // count is zero. hasUse counts the non-empty slots. For example, 10 slots
                        // with 4 marked -1 give 6.
                        PlayerCharacter.k().arrItemBox = new ItemSlot[msg.GetPacket().ReadByte()];
                        UiManager.bny.hasUse = 0;
                        for (int j5 = 0; j5 < PlayerCharacter.k().arrItemBox.Length; j5++)
                        {
                            short templateId4 = msg.GetPacket().ReadShort();
                            if (templateId4 != -1)
                            {
                                PlayerCharacter.k().arrItemBox[j5] = new ItemSlot();
                                PlayerCharacter.k().arrItemBox[j5].template = ItemTable.GetTemplate(templateId4);
                                PlayerCharacter.k().arrItemBox[j5].quantity = msg.GetPacket().ReadInt();
                                PlayerCharacter.k().arrItemBox[j5].info = msg.GetPacket().ReadString();
                                PlayerCharacter.k().arrItemBox[j5].content = msg.GetPacket().ReadString();
                                PlayerCharacter.k().arrItemBox[j5].itemOption = new ItemOption[msg.GetPacket().ReadByte()];
                                for (int j6 = 0; j6 < PlayerCharacter.k().arrItemBox[j5].itemOption.Length; j6++)
                                {
                                    int optiontemplateId3 = msg.GetPacket().ReadUnsignedByte();
                                    int orgnParam3 = msg.GetPacket().ReadUnsignedShort();
                                    if (optiontemplateId3 != -1)
                                    {
                                        PlayerCharacter.k().arrItemBox[j5].itemOption[j6] = new ItemOption(optiontemplateId3, orgnParam3);
                                        PlayerCharacter.k().arrItemBox[j5].UpdateCompare();
                                    }
                                }
                                UiManager.bny.hasUse++;
                            }
                        }
                        // Set only after equipment, bag and box have been loaded.
                        PlayerCharacter.k().statusMe = 4;
                        // Reads a stored integer keyed by the character name plus a suffix. A
                        // value of 1 or more sets baf, and 0 or below clears it.
                        int tvId = StringUtil.LoadInt(PlayerCharacter.k().cName + StringDecoder.DecodeWithExpiry("", 57977));
                        if (tvId < 1)
                        {
                            WorldScene.baf = false;
                        }
                        else
                        {
                            WorldScene.baf = true;
                        }
                        // A count followed by that many pairs of shorts, split into the parallel
                        // arrays aua and aub at the same index.
                        short len = msg.GetPacket().ReadShort();
                        PlayerCharacter.aua = new short[len];
                        PlayerCharacter.aub = new short[len];
                        for (int j7 = 0; j7 < len; j7++)
                        {
                            PlayerCharacter.aua[j7] = msg.GetPacket().ReadShort();
                            PlayerCharacter.aub[j7] = msg.GetPacket().ReadShort();
                        }
                        // Every row of NoticeBox.charId is reset to three zeros. Only the row at
                        // index cgender is then filled from the packet, so cgender must be a valid
                        // row index.
                        for (int j8 = 0; j8 < WorldScene.NoticeBox.charId.Length; j8++)
                        {
                            WorldScene.NoticeBox.charId[j8] = new int[3];
                        }
                        WorldScene.NoticeBox.charId[PlayerCharacter.k().cgender][0] = msg.GetPacket().ReadShort();
                        WorldScene.NoticeBox.charId[PlayerCharacter.k().cgender][1] = msg.GetPacket().ReadShort();
                        WorldScene.NoticeBox.charId[PlayerCharacter.k().cgender][2] = msg.GetPacket().ReadShort();
                        // isNhapThe is true only when the byte is exactly 1. Any other value gives
                        // false.
                        PlayerCharacter.k().isNhapThe = (msg.GetPacket().ReadByte() == 1);
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 57581) + PlayerCharacter.k().isNhapThe);
                        // The value read is treated as seconds and converted to milliseconds
                        // before being subtracted from the current time; for example, 90 gives a
                        // moment 90000 ms ago. The 1000L makes the product long, so large values
                        // do not overflow int.
                        WorldScene.iy = Clock.CurrentTimeMillis() - msg.GetPacket().ReadInt() * 1000L;
                        WorldScene.ox = msg.GetPacket().ReadByte();
                        // These calls go out only after the whole load above has been read. The
                        // gender is cast back to sbyte for ae.
                        Network.GetInstance().ae((sbyte)PlayerCharacter.k().cgender);
                        Network.GetInstance().c();
                        // The aura id is an optional trailing field. If the read throws, the
                        // exception is swallowed and idAuraEff keeps its previous value.
                        try
                        {
                            PlayerCharacter.k().idAuraEff = msg.GetPacket().ReadShort();
                        }
                        catch (Exception)
                        {
                        }
                        break;
                    }
                case 4:
                    {
                        UiManager.Log(StringDecoder.DecodeWithExpiry("", 63518), 2);
                        // Reads xu, luong, Hp, Mp and luongKhoa in that order. Hp and Mp come from
                        // msg.ReadInt, and the others from msg.GetPacket().
                        PlayerCharacter.k().xu = msg.GetPacket().ReadInt();
                        PlayerCharacter.k().luong = msg.GetPacket().ReadInt();
                        PlayerCharacter.k().Hp = msg.ReadInt();
                        PlayerCharacter.k().Mp = msg.ReadInt();
                        PlayerCharacter.k().luongKhoa = msg.GetPacket().ReadInt();
                        break;
                    }
                case 5:
                    {
                        UiManager.Log(StringDecoder.DecodeWithExpiry("", 57893), 2);
                        // The old HP is saved so the change can be shown as floating text. For
                        // example, 500 to 650 shows a gain of 150, and 500 to 420 shows a loss of
                        // 80.
                        int hp2 = PlayerCharacter.k().Hp;
                        PlayerCharacter.k().Hp = msg.ReadInt();
                        // A gain is shown only when cTypePk is not 4, while a loss is shown
                        // whatever the value.
                        if (PlayerCharacter.k().Hp > hp2 && PlayerCharacter.k().cTypePk != 4)
                        {
                            WorldScene.AddDamageText(StringDecoder.DecodeWithExpiry("", 61006) + (PlayerCharacter.k().Hp - hp2) + StringDecoder.DecodeWithExpiry("", 60860) + AppSettings.Text335, PlayerCharacter.k().ScreenX, PlayerCharacter.k().ScreenY - PlayerCharacter.k().HeightOffset - 20, 0, -1, ColorCodes.hpChangeFont);
                            EffectPlayer.GetInstance().f();
                            // A following pet with smallID 5003 also gets an effect 10 px toward
                            // its facing side: +10 when dir is 1, -10 otherwise.
                            if (PlayerCharacter.k().petFollow != null && PlayerCharacter.k().petFollow.smallID == 5003)
                            {
                                EffectFactory.Create(PlayerCharacter.k().petFollow.cmx + ((PlayerCharacter.k().petFollow.dir != 1) ? -10 : 10), PlayerCharacter.k().petFollow.cmy + 10, true, -1, -1, PlayerCharacter.k(), 29);
                            }
                        }
                        if (PlayerCharacter.k().Hp < hp2)
                        {
                            WorldScene.AddDamageText(StringDecoder.DecodeWithExpiry("", 58219) + (hp2 - PlayerCharacter.k().Hp) + StringDecoder.DecodeWithExpiry("", 60860) + AppSettings.Text335, PlayerCharacter.k().ScreenX, PlayerCharacter.k().ScreenY - PlayerCharacter.k().HeightOffset - 20, 0, -1, ColorCodes.hpChangeFont);
                        }
                        WorldScene.GetInstance().dHP = PlayerCharacter.k().Hp;
                        break;
                    }
                case 6:
                    {
                        UiManager.Log(StringDecoder.DecodeWithExpiry("", 62261), 2);
                        // Returns before reading the new MP. The finally block still cleans up the
                        // message.
                        if (PlayerCharacter.k().statusMe == 14 || PlayerCharacter.k().statusMe == 5)
                        {
                            return;
                        }
                        // Same pattern as the HP branch, except the gain has no cTypePk condition,
                        // the pet check uses smallID 5001, and the text sits 23 px above the
                        // character instead of 20.
                        int mpme = PlayerCharacter.k().Mp;
                        PlayerCharacter.k().Mp = msg.ReadInt();
                        if (PlayerCharacter.k().Mp > mpme)
                        {
                            WorldScene.AddDamageText(StringDecoder.DecodeWithExpiry("", 61006) + (PlayerCharacter.k().Mp - mpme) + StringDecoder.DecodeWithExpiry("", 60860) + AppSettings.Text336, PlayerCharacter.k().ScreenX, PlayerCharacter.k().ScreenY - PlayerCharacter.k().HeightOffset - 23, 0, -2, ColorCodes.mpChangeFont);
                            EffectPlayer.GetInstance().f();
                            if (PlayerCharacter.k().petFollow != null && PlayerCharacter.k().petFollow.smallID == 5001)
                            {
                                EffectFactory.Create(PlayerCharacter.k().petFollow.cmx + ((PlayerCharacter.k().petFollow.dir != 1) ? -10 : 10), PlayerCharacter.k().petFollow.cmy + 10, true, -1, -1, PlayerCharacter.k(), 29);
                            }
                        }
                        if (PlayerCharacter.k().Mp < mpme)
                        {
                            WorldScene.AddDamageText(StringDecoder.DecodeWithExpiry("", 58219) + (mpme - PlayerCharacter.k().Mp) + StringDecoder.DecodeWithExpiry("", 60860) + AppSettings.Text336, PlayerCharacter.k().ScreenX, PlayerCharacter.k().ScreenY - PlayerCharacter.k().HeightOffset - 23, 0, -2, ColorCodes.mpChangeFont);
                        }
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 59211) + PlayerCharacter.k().Mp);
                        WorldScene.GetInstance().dMP = PlayerCharacter.k().Mp;
                        break;
                    }
                case 7:
                    {
                        // If no character with this id is in the world, the rest of the payload is
                        // left unread and nothing changes.
                        int charId = msg.GetPacket().ReadInt();

                        PlayerCharacter charInMap = WorldScene.FindCharacterById(charId);
                        if (charInMap != null)
                        {
                            charInMap.clanID = msg.GetPacket().ReadInt();
                            // A clanID of -2 marks the character with isCopy.
                            if (charInMap.clanID == -2)
                            {
                                charInMap.isCopy = true;
                            }
                            // The true or false result is ignored. If the read fails partway, the
                            // fields written before the failure remain.
                            this.ReadCharacterData(charInMap, msg);
                            try
                            {
                                // Optional trailing aura id, read only after ReadCharacterData has
                                // consumed its fields. Failure leaves idAuraEff unchanged.
                                charInMap.idAuraEff = msg.GetPacket().ReadShort();
                            }
                            catch (Exception)
                            {
                            }
                        }
                        break;
                    }
                case 8:
                    {
                        UiManager.Log(StringDecoder.DecodeWithExpiry("", 59334), 2);
                        // If the character is not found, the handler returns without reading the
                        // speed byte.
                        int charId = msg.GetPacket().ReadInt();
                        PlayerCharacter charInMap = WorldScene.FindCharacterById(charId);
                        if (charInMap == null)
                        {
                            return;
                        }
                        charInMap.cspeed = msg.GetPacket().ReadByte();
                        break;
                    }
                case 9:
                    {
                        UiManager.Log(StringDecoder.DecodeWithExpiry("", 62812), 2);
                        // Messages 9 to 13 all start with a character id and then HP and full HP.
                        // When the id is unknown they return before reading anything else.
                        int charId = msg.GetPacket().ReadInt();
                        PlayerCharacter charInMap = WorldScene.FindCharacterById(charId);
                        if (charInMap == null)
                        {
                            return;
                        }
                        charInMap.Hp = msg.ReadInt();
                        charInMap.cHPFull = msg.ReadInt();
                        break;
                    }
                case 10:
                    {
                        UiManager.Log(StringDecoder.DecodeWithExpiry("", 57355), 2);
                        int charId = msg.GetPacket().ReadInt();
                        PlayerCharacter charInMap = WorldScene.FindCharacterById(charId);
                        if (charInMap == null)
                        {
                            return;
                        }
                        charInMap.Hp = msg.ReadInt();
                        charInMap.cHPFull = msg.ReadInt();
                        charInMap.eff5BuffHp = msg.GetPacket().ReadShort();
                        charInMap.eff5BuffMp = msg.GetPacket().ReadShort();
                        charInMap.head = msg.GetPacket().ReadShort();
                        // A head id of -1 falls back to the default head. Messages 11 and 12 do
                        // the same for body and leg.
                        if (charInMap.head == -1)
                        {
                            charInMap.SetDefaultHead();
                        }
                        break;
                    }
                case 11:
                    {
                        UiManager.Log(StringDecoder.DecodeWithExpiry("", 60475), 2);
                        int charId = msg.GetPacket().ReadInt();
                        PlayerCharacter charInMap = WorldScene.FindCharacterById(charId);
                        if (charInMap == null)
                        {
                            return;
                        }
                        charInMap.Hp = msg.ReadInt();
                        charInMap.cHPFull = msg.ReadInt();
                        charInMap.eff5BuffHp = msg.GetPacket().ReadShort();
                        charInMap.eff5BuffMp = msg.GetPacket().ReadShort();
                        charInMap.body = msg.GetPacket().ReadShort();
                        if (charInMap.body == -1)
                        {
                            charInMap.SetDefaultBody();
                        }
                        break;
                    }
                case 12:
                    {
                        UiManager.Log(StringDecoder.DecodeWithExpiry("", 61060), 2);
                        int charId = msg.GetPacket().ReadInt();
                        PlayerCharacter charInMap = WorldScene.FindCharacterById(charId);
                        if (charInMap == null)
                        {
                            return;
                        }
                        charInMap.Hp = msg.ReadInt();
                        charInMap.cHPFull = msg.ReadInt();
                        charInMap.eff5BuffHp = msg.GetPacket().ReadShort();
                        charInMap.eff5BuffMp = msg.GetPacket().ReadShort();
                        charInMap.LegId = msg.GetPacket().ReadShort();
                        if (charInMap.LegId == -1)
                        {
                            charInMap.SetDefaultLeg();
                        }
                        break;
                    }
                case 13:
                    {
                        UiManager.Log(StringDecoder.DecodeWithExpiry("", 59039), 2);
                        int charId = msg.GetPacket().ReadInt();
                        PlayerCharacter charInMap = WorldScene.FindCharacterById(charId);
                        if (charInMap == null)
                        {
                            return;
                        }
                        charInMap.Hp = msg.ReadInt();
                        charInMap.cHPFull = msg.ReadInt();
                        charInMap.eff5BuffHp = msg.GetPacket().ReadShort();
                        charInMap.eff5BuffMp = msg.GetPacket().ReadShort();
                        break;
                    }
                case 14:
                    {
                        UiManager.Log(StringDecoder.DecodeWithExpiry("", 62621), 2);
                        int charId = msg.GetPacket().ReadInt();
                        PlayerCharacter charInMap = WorldScene.FindCharacterById(charId);
                        if (charInMap == null)
                        {
                            return;
                        }
                        charInMap.Hp = msg.ReadInt();
                        // Only revive type 1 adds the two character effects, 11 and 104.
                        sbyte typeRevive = msg.GetPacket().ReadByte();
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 63435) + typeRevive);
                        if (typeRevive == 1)
                        {
                            PacketSender.AddCharacterEffect(11, charInMap, 5);
                            PacketSender.AddCharacterEffect(104, charInMap, 4);
                        }
                        // Full HP is an optional trailing field. If it is absent, the exception is
                        // swallowed and cHPFull keeps its old value.
                        try
                        {
                            charInMap.cHPFull = msg.ReadInt();
                        }
                        catch (Exception)
                        {
                        }
                        break;
                    }
                case 15:
                    {
                        UiManager.Log(StringDecoder.DecodeWithExpiry("", 59293), 2);
                        int charId = msg.GetPacket().ReadInt();
                        PlayerCharacter charInMap = WorldScene.FindCharacterById(charId);
                        if (charInMap == null)
                        {
                            return;
                        }
                        charInMap.Hp = msg.ReadInt();
                        charInMap.cHPFull = msg.ReadInt();
                        // Places the character at the sent coordinates, then sets statusMe to 1
                        // and cvy to 3 before adding effect 109.
                        charInMap.ScreenX = msg.GetPacket().ReadShort();
                        charInMap.ScreenY = msg.GetPacket().ReadShort();
                        charInMap.statusMe = 1;
                        charInMap.cvy = 3;
                        PacketSender.AddCharacterEffect(109, charInMap, 2);
                        break;
                    }
                case 35:
                    {
                        UiManager.Log(StringDecoder.DecodeWithExpiry("", 60780), 2);
                        int charId = msg.GetPacket().ReadInt();
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 63492) + charId);
                        // When GameConfig.ba is 130, auto is stopped whoever the message is about.
                        if (GameConfig.ba == 130)
                        {
                            WorldScene.GetInstance().StopAuto();
                        }
                        // For the PlayerCharacter.k() character, the new PK type is read, auto is
                        // stopped when the type is non-zero, and the NPC and item focus are
                        // cleared.
                        if (charId == PlayerCharacter.k().charID)
                        {
                            PlayerCharacter.k().cTypePk = msg.GetPacket().ReadByte();
                            if (WorldScene.GetInstance().IsAutoOn() && PlayerCharacter.k().cTypePk != 0)
                            {
                                WorldScene.GetInstance().StopAuto();
                            }
                            Logger.Log(StringDecoder.DecodeWithExpiry("", 58816) + PlayerCharacter.k().cTypePk);
                            PlayerCharacter.k().npcFocus = null;
                            // The mob focus is kept only while WorldScene still contains that mob.
                            if (!WorldScene.GetInstance().ContainsMob(PlayerCharacter.k().mobFocus))
                            {
                                PlayerCharacter.k().mobFocus = null;
                            }
                            PlayerCharacter.k().itemFocus = null;
                        }
                        else
                        {
                            PlayerCharacter charInMap = WorldScene.FindCharacterById(charId);
                            if (charInMap != null)
                            {
                                // For another character, the log shows the old type, because it
                                // runs before the new byte is read. The character becomes
                                // charFocus only if IsAttackableByMe returns true.
                                Logger.Log(StringDecoder.DecodeWithExpiry("", 58816) + charInMap.cTypePk);
                                charInMap.cTypePk = msg.GetPacket().ReadByte();
                                if (charInMap.IsAttackableByMe())
                                {
                                    PlayerCharacter.k().charFocus = charInMap;
                                }
                            }
                        }
                        // Stops at the first listed character whose non-zero PK type matches the
                        // PlayerCharacter.k() type. It then drops a mob focus that is not isMobMe,
                        // along with the NPC and item focus.
                        for (int i3 = 0; i3 < WorldScene.CharacterList.c(); i3++)
                        {
                            PlayerCharacter onScreen = (PlayerCharacter)WorldScene.CharacterList.Get(i3);
                            if (onScreen != null && onScreen.cTypePk != 0 && onScreen.cTypePk == PlayerCharacter.k().cTypePk)
                            {
                                if (PlayerCharacter.k().mobFocus != null && !PlayerCharacter.k().mobFocus.isMobMe)
                                {
                                    PlayerCharacter.k().mobFocus = null;
                                }
                                PlayerCharacter.k().npcFocus = null;
                                PlayerCharacter.k().itemFocus = null;
                                break;
                            }
                        }
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 58876));
                        break;
                    }
                case 61:
                    {
                        // A bar name, then an int length and that many bytes of skill template
                        // ids.
                        string skillShortCut = msg.GetPacket().ReadString();
                        sbyte[] skillTemplateIds = new sbyte[msg.GetPacket().ReadInt()];
                        msg.GetPacket().ReadBytes(ref skillTemplateIds);
                        // An empty array is turned into null, so the setters receive null instead
                        // of a zero-length array.
                        if (skillTemplateIds.Length == 0)
                        {
                            skillTemplateIds = null;
                        }
                        // The name is compared with three decoded strings in turn. A name that
                        // matches none of them is ignored.
                        if (skillShortCut.Equals(StringDecoder.DecodeWithExpiry("", 63053)))
                        {
                            WorldScene.GetInstance().SetShortSkillBar(skillTemplateIds);
                        }
                        else
                        {
                            if (skillShortCut.Equals(StringDecoder.DecodeWithExpiry("", 57906)))
                            {
                                WorldScene.GetInstance().SetLongSkillBar(skillTemplateIds);
                            }
                            else
                            {
                                if (skillShortCut.Equals(StringDecoder.DecodeWithExpiry("", 60514)))
                                {
                                    WorldScene.GetInstance().SetSelectedSkill(skillTemplateIds);
                                }
                            }
                        }
                        break;
                    }
                case 23:
                    {
                        short templateId5 = msg.GetPacket().ReadShort();
                        Skill skill2 = SkillDatabase.FindSkillById(templateId5);
                        // A newly learned skill goes through ApplySkill. A notice naming it is
                        // added for every template except 0, 14 and 28.
                        this.ApplySkill(skill2);
                        switch (templateId5)
                        {
                            case 0:
                                break;
                            case 14:
                                break;
                            case 28:
                                break;
                            default:
                                {
                                    WorldScene.NoticeBox.AddMessage(AppSettings.Text154 + StringDecoder.DecodeWithExpiry("", 60860) + skill2.template.name, 0);
                                    break;
                                }
                        }
                        break;
                    }
                case 62:
                    {
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 61569));
                        // Swaps an upgraded skill in wherever the old one with the same template
                        // id is held. The new skill is not added to any list or bar that lacks a
                        // match.
                        short idTemplateUpdate = msg.GetPacket().ReadShort();
                        Skill skill3 = SkillDatabase.FindSkillById(idTemplateUpdate);
                        for (int m = 0; m < PlayerCharacter.k().vSkill.c(); m++)
                        {
                            Skill obj = (Skill)PlayerCharacter.k().vSkill.Get(m);
                            // Only the first match in each list or bar is replaced, and the break
                            // stops the search there.
                            if (obj.template.id == skill3.template.id)
                            {
                                PlayerCharacter.k().vSkill.Set(skill3, m);
                                break;
                            }
                        }
                        for (int m2 = 0; m2 < PlayerCharacter.k().vSkillFight.c(); m2++)
                        {
                            Skill obj2 = (Skill)PlayerCharacter.k().vSkillFight.Get(m2);
                            if (obj2.template.id == skill3.template.id)
                            {
                                PlayerCharacter.k().vSkillFight.Set(skill3, m2);
                                break;
                            }
                        }
                        for (int m3 = 0; m3 < WorldScene.ShortSkillBar.Length; m3++)
                        {
                            if (WorldScene.ShortSkillBar[m3] != null && WorldScene.ShortSkillBar[m3].template.id == skill3.template.id)
                            {
                                WorldScene.ShortSkillBar[m3] = skill3;
                                break;
                            }
                        }
                        for (int m3 = 0; m3 < WorldScene.LongSkillBar.Length; m3++)
                        {
                            if (WorldScene.LongSkillBar[m3] != null && WorldScene.LongSkillBar[m3].template.id == skill3.template.id)
                            {
                                WorldScene.LongSkillBar[m3] = skill3;
                                break;
                            }
                        }
                        // myskill is replaced only when its template id matches. The notice then
                        // reports the skill name and its point value.
                        if (PlayerCharacter.k().myskill.template.id == skill3.template.id)
                        {
                            PlayerCharacter.k().myskill = skill3;
                        }
                        WorldScene.NoticeBox.AddMessage(AppSettings.Text316 + skill3.template.name + AppSettings.Text317 + skill3.point, 0);
                        break;
                    }
            }
            return;
        } catch (Exception e) {
            // Any exception from a branch ends up here and is logged with the exception text.
            // Later fields of that message are not read.
            ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 59756) + e);
            return;
        } finally {
            // Runs on every exit, including the early returns inside branches.
            if (msg != null) {
                msg.Cleanup();
            }
        }
    }
    /// <summary>
    /// Sets myskill when none is selected, or when the new skill shares the current template, which
    /// is how a new version of the same skill replaces the old one. Every skill goes into vSkill.
    /// Only combat-usable ones are also added to vSkillFight.
    /// </summary>
    private void ApplySkill(Skill skill)
    {
        if (PlayerCharacter.k().myskill == null)
        {
            PlayerCharacter.k().myskill = skill;
        }
        else if (skill.template.Equals(PlayerCharacter.k().myskill.template))
        {
            PlayerCharacter.k().myskill = skill;
        }
        PlayerCharacter.k().vSkill.Add(skill);
        // Qualifies when the template type is 1, 2, 3 or 4 and either maxPoint is 0 or the skill
        // has points. For example, type 2 with maxPoint 5 and point 0 stays out of vSkillFight.
        if ((skill.template.type == 1 || skill.template.type == 4 || skill.template.type == 2 || skill.template.type == 3) && (skill.template.maxPoint == 0 || (skill.template.maxPoint > 0 && skill.point > 0)))
        {
            // When the skill matches skillTemplateId, SelectSkill is sent before the skill is
            // added to vSkillFight.
            if (skill.template.id == PlayerCharacter.k().skillTemplateId)
            {
                Network.GetInstance().SelectSkill(PlayerCharacter.k().skillTemplateId);
            }
            PlayerCharacter.k().vSkillFight.Add(skill);
        }
    }
    /// <summary>
    /// Returns true after a complete read. On an exception it returns false, and the fields
    /// assigned before the failure keep their new values.
    /// </summary>
    public bool ReadCharacterData(PlayerCharacter charInMap, ItemInfo msg)
    {
        try
        {
            charInMap.clevel = msg.GetPacket().ReadByte();
            bool isInBossVip = msg.GetPacket().ReadBool();
            // The flag first takes the packet's bool, and the effect loop below can only set it to
            // true, never back to false.
            charInMap.isInvisiblez = isInBossVip;
            charInMap.cTypePk = msg.GetPacket().ReadByte();
            // This log runs before cName is read, so it shows whatever name the object held
            // before.
            Logger.Log(StringDecoder.DecodeWithExpiry("", 58974) + charInMap.cTypePk + StringDecoder.DecodeWithExpiry("", 59136) + charInMap.charID + StringDecoder.DecodeWithExpiry("", 62839) + charInMap.cName);
            charInMap.nClass = WorldScene.ClassTemplates[msg.GetPacket().ReadByte()];
            charInMap.cgender = msg.GetPacket().ReadByte();
            charInMap.head = msg.GetPacket().ReadShort();
            charInMap.cName = msg.GetPacket().ReadString();
            charInMap.Hp = msg.ReadInt();
            charInMap.dHP = charInMap.Hp;
            // HP of zero sets statusMe to 14. Non-zero HP leaves statusMe unchanged.
            if (charInMap.Hp == 0)
            {
                charInMap.statusMe = 14;
            }
            charInMap.cHPFull = msg.ReadInt();
            charInMap.body = msg.GetPacket().ReadShort();
            charInMap.LegId = msg.GetPacket().ReadShort();
            charInMap.BagId = msg.GetPacket().ReadUnsignedByte();
            Logger.Log(StringDecoder.DecodeWithExpiry("", 63293) + charInMap.body + StringDecoder.DecodeWithExpiry("", 57801) + charInMap.LegId + StringDecoder.DecodeWithExpiry("", 59395) + charInMap.BagId + StringDecoder.DecodeWithExpiry("", 57761) + charInMap.BagId + StringDecoder.DecodeWithExpiry("", 62869));
            charInMap.isShadown = true;

            // This byte must be consumed so the fields after it line up.
            sbyte petStatus = msg.GetPacket().ReadByte();

            // The defaults are applied only after the appearance ids and this byte have been read.
            if (charInMap.head == -1)
            {
                charInMap.SetDefaultHead();
            }
            if (charInMap.body == -1)
            {
                charInMap.SetDefaultBody();
            }
            if (charInMap.LegId == -1)
            {
                charInMap.SetDefaultLeg();
            }
            charInMap.ScreenX = msg.GetPacket().ReadShort();
            charInMap.ScreenY = msg.GetPacket().ReadShort();
            // xSd and BottomY start at the sent position.
            charInMap.xSd = charInMap.ScreenX;
            charInMap.BottomY = charInMap.ScreenY;
            // A position within 100 px of the screen's pixelHeight sets isFlyUp; with a height of
            // 720 that means Y of 620 or more. Nothing here clears the flag.
            if (charInMap.ScreenY >= GameConfig.pixelHeight - 100)
            {
                charInMap.isFlyUp = true;
            }
            charInMap.eff5BuffHp = msg.GetPacket().ReadShort();
            charInMap.eff5BuffMp = msg.GetPacket().ReadShort();
            int vLenght = msg.GetPacket().ReadByte();
            for (int i = 0; i < vLenght; i++)
            {
                // C# evaluates arguments left to right, so the packet is read as a byte, two ints,
                // then a short, in that order. Effects are appended to vEff without clearing
                // existing entries.
                CharEffect eff = new CharEffect(msg.GetPacket().ReadByte(), msg.GetPacket().ReadInt(), msg.GetPacket().ReadInt(), msg.GetPacket().ReadShort());
                charInMap.vEff.Add(eff);
                // Effect template types 11 and 12 force isInvisiblez to true.
                if (eff.template.type == 12 || eff.template.type == 11)
                {
                    charInMap.isInvisiblez = true;
                }
            }

            return true;
        }
        catch (Exception e)
        {
            e.ToString();
        }
        return false;
    }
    private void ReadDataBlock(ItemInfo msg)
    {
        try
        {
            // Reads a title, a byte and a byte array, then builds an image from the array and
            // caches it under the title and that byte.
            string Title = msg.GetPacket().ReadString();
            sbyte actionMAX = msg.GetPacket().ReadByte();
            sbyte[] data = Format.ReadByteArray(msg);
            ByteBlock item = this.CreateImage(data);
            FileStore.CacheImage(Title, item, actionMAX);
            // The raw bytes are saved only when the array is not null. Any exception in this
            // method is swallowed.
            if (data != null)
            {
                FileStore.SaveImageData(Title, actionMAX, data);
            }
        }
        catch (Exception)
        {
        }
    }
    private void ReadPacketSafely(NetworkPacket packet)
    {
        try
        {
            // Passes the packet to NetworkApi with -1 and true, and swallows any exception it
            // throws.
            this.NetworkApi(packet, -1, true);
        }
        catch (Exception)
        {
        }
    }
}
