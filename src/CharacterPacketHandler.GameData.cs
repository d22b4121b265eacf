/*
 * Parses server packets into global game data: item and skill option tables, class skill trees,
 * NPC and mob templates, stored resource blocks and chat entries. It also builds a whole map from
 * one map packet. Every reader takes fields from the packet in a fixed order, so the read order
 * must match the server's layout exactly; one extra or missing read shifts every later field.
 * ReadMapData reads the player position, portals, mobs, NPCs, dropped items, background tiles and
 * map commands. It then frees cached images and effect data the new map no longer uses, and calls
 * FinishMapLoad to reset player and UI state and activate the world scene. Results go into static
 * members of WorldScene, GameConfig, Mob, Npc, BackgroundItem and Effect rather than being
 * returned.
 */
using System;
using UnityEngine;

public partial class CharacterPacketHandler : IFlagSink {
    /// <summary>
    /// Reads a version byte, clears ItemTable, and builds the option template array. It then adds
    /// one ItemTemplate per entry, using the loop index as the item id. Clearing first means a
    /// repeated packet replaces the table instead of adding to it.
    /// </summary>
    private void ReadItemTemplates(NetworkPacket packet) {
        sbyte version = packet.ReadByte();
        WorldScene.ItemVersion = version;
        ItemTable.instance.Clear();
        // The option count is read unsigned, so a count byte of 0xFF gives 255 options rather than
        // a negative size.
        WorldScene.GetInstance().iOptionTemplates = new OptionTemplate[packet.ReadUnsignedByte()];
        int i;
        for (i = 0; i < WorldScene.GetInstance().iOptionTemplates.Length; i++) {
            WorldScene.GetInstance().iOptionTemplates[i] = new OptionTemplate();
            WorldScene.GetInstance().iOptionTemplates[i].id = i;
            WorldScene.GetInstance().iOptionTemplates[i].name = packet.ReadString();
            WorldScene.GetInstance().iOptionTemplates[i].type = packet.ReadByte();
        }
        int count = packet.ReadShort();
        for (i = 0; i < count; i++) {
            // C# evaluates arguments left to right, so the reads happen in packet order: two
            // bytes, two strings, a byte, an int, two shorts and a bool. The id is the zero-based
            // loop index, not a value read from the packet.
            ItemTemplate template = new ItemTemplate((short)i, packet.ReadByte(), packet.ReadByte(), packet.ReadString(), packet.ReadString(), packet.ReadByte(), packet.ReadInt(), packet.ReadShort(), packet.ReadShort(), packet.ReadBool());
            ItemTable.Add(template);
        }
    }

    /// <summary>
    /// Reads a version byte, the skill option names, and then each class with its skill templates
    /// and their skill levels, nested three deep. Each skill level is also registered in
    /// SkillDatabase.
    /// </summary>
    private void ReadSkillTemplates(NetworkPacket packet) {
        sbyte version = packet.ReadByte();
        WorldScene.SkillVersion = version;
        WorldScene.GetInstance().sOptionTemplates = new SkillOptionTemplate[packet.ReadByte()];
        for (int i = 0; i < WorldScene.GetInstance().sOptionTemplates.Length; i++) {
            WorldScene.GetInstance().sOptionTemplates[i] = new SkillOptionTemplate();
            WorldScene.GetInstance().sOptionTemplates[i].id = i;
            WorldScene.GetInstance().sOptionTemplates[i].name = packet.ReadString();
        }
        // Class ids are the array index. The skill template count and each skill's level count are
        // each read just before their own array is filled.
        WorldScene.ClassTemplates = new ClassTemplate[packet.ReadByte()];
        for (int j = 0; j < WorldScene.ClassTemplates.Length; j++) {
            WorldScene.ClassTemplates[j] = new ClassTemplate();
            WorldScene.ClassTemplates[j].classId = j;
            WorldScene.ClassTemplates[j].name = packet.ReadString();
            WorldScene.ClassTemplates[j].skillTemplates = new SkillTemplate[packet.ReadByte()];
            int t = 0;
            while (t < WorldScene.ClassTemplates[j].skillTemplates.Length) {
                WorldScene.ClassTemplates[j].skillTemplates[t] = new SkillTemplate();
                WorldScene.ClassTemplates[j].skillTemplates[t].id = packet.ReadByte();
                WorldScene.ClassTemplates[j].skillTemplates[t].name = packet.ReadString();
                WorldScene.ClassTemplates[j].skillTemplates[t].maxPoint = packet.ReadByte();
                WorldScene.ClassTemplates[j].skillTemplates[t].manaUseType = packet.ReadByte();
                WorldScene.ClassTemplates[j].skillTemplates[t].type = packet.ReadByte();
                WorldScene.ClassTemplates[j].skillTemplates[t].iconId = packet.ReadShort();
                WorldScene.ClassTemplates[j].skillTemplates[t].damInfo = packet.ReadString();
                // The wrap width is 130, or 100 when the screen is exactly 128 wide or at most 208
                // tall. For example, a 176x208 screen gives 100 and a 240x320 screen gives 130.
                int descriptionWidth = 130;
                if (UiManager.screenWidth == 128 || UiManager.screenHeight <= 208) {
                    descriptionWidth = 100;
                }
                // The description is the next string in the packet, after damInfo. Choosing the
                // width reads nothing, so it does not change the read order.
                WorldScene.ClassTemplates[j].skillTemplates[t].description = ColorCodes.skillDescriptionFont.WrapText(packet.ReadString(), descriptionWidth);
                WorldScene.ClassTemplates[j].skillTemplates[t].skills = new Skill[packet.ReadByte()];
                for (int k = 0; k < WorldScene.ClassTemplates[j].skillTemplates[t].skills.Length; k++) {
                    WorldScene.ClassTemplates[j].skillTemplates[t].skills[k] = new Skill();
                    WorldScene.ClassTemplates[j].skillTemplates[t].skills[k].skillId = packet.ReadShort();
                    // Each skill level points back to the template that owns it, so code holding
                    // only a Skill can reach the template's fields.
                    WorldScene.ClassTemplates[j].skillTemplates[t].skills[k].template = WorldScene.ClassTemplates[j].skillTemplates[t];
                    WorldScene.ClassTemplates[j].skillTemplates[t].skills[k].point = packet.ReadByte();
                    WorldScene.ClassTemplates[j].skillTemplates[t].skills[k].powRequire = packet.ReadLong();
                    WorldScene.ClassTemplates[j].skillTemplates[t].skills[k].manaUse = packet.ReadShort();
                    WorldScene.ClassTemplates[j].skillTemplates[t].skills[k].coolDown = packet.ReadInt();
                    WorldScene.ClassTemplates[j].skillTemplates[t].skills[k].dx = packet.ReadShort();
                    WorldScene.ClassTemplates[j].skillTemplates[t].skills[k].dy = packet.ReadShort();
                    WorldScene.ClassTemplates[j].skillTemplates[t].skills[k].maxFight = packet.ReadByte();
                    WorldScene.ClassTemplates[j].skillTemplates[t].skills[k].damage = packet.ReadShort();
                    WorldScene.ClassTemplates[j].skillTemplates[t].skills[k].price = packet.ReadShort();
                    WorldScene.ClassTemplates[j].skillTemplates[t].skills[k].moreInfo = packet.ReadString();
                    // Every level is held both in its class tree and in SkillDatabase.
                    SkillDatabase.Add(WorldScene.ClassTemplates[j].skillTemplates[t].skills[k]);
                }
                t++;
            }
        }
    }

    /// <summary>
    /// Reads a version byte, an unsigned-count string table into GameConfig.bn, NPC templates with
    /// head, body and leg ids and a nested menu, and then mob templates.
    /// </summary>
    private void ReadNpcAndMobTemplates(NetworkPacket packet) {
        sbyte version = packet.ReadByte();
        WorldScene.NpcMobVersion = version;
        GameConfig.bn = new string[packet.ReadUnsignedByte()];
        for (int i = 0; i < GameConfig.bn.Length; i++) {
            GameConfig.bn[i] = packet.ReadString();
        }
        // The count comes from a signed byte, so there are at most 127 templates and the sbyte id
        // cast below never wraps.
        Npc.templates = new NpcTemplate[packet.ReadByte()];
        for (int j = 0; j < Npc.templates.Length; j++) {
            Npc.templates[j] = new NpcTemplate();
            Npc.templates[j].npcTemplateId = (sbyte)j;
            Npc.templates[j].name = packet.ReadString();
            Npc.templates[j].headId = packet.ReadShort();
            Npc.templates[j].bodyId = packet.ReadShort();
            Npc.templates[j].legId = packet.ReadShort();
            // The menu is a jagged array. A menu count is followed, for each entry, by a string
            // count and that many strings. For example, bytes 2, then 3 with three strings, then 1
            // with one string, give menu[0] with three items and menu[1] with one.
            Npc.templates[j].menu = new string[packet.ReadByte()][];
            for (int k = 0; k < Npc.templates[j].menu.Length; k++) {
                Npc.templates[j].menu[k] = new string[packet.ReadByte()];
                for (int l = 0; l < Npc.templates[j].menu[k].Length; l++) {
                    Npc.templates[j].menu[k][l] = packet.ReadString();
                }
            }
        }
        // Mob ids are the array index. Fields are read as type, name, hp (int), rangeMove, speed
        // and dartType.
        Mob.templates = new MobTemplate[packet.ReadByte()];
        for (int m = 0; m < Mob.templates.Length; m++) {
            Mob.templates[m] = new MobTemplate();
            Mob.templates[m].mobTemplateId = (sbyte)m;
            Mob.templates[m].type = packet.ReadByte();
            Mob.templates[m].name = packet.ReadString();
            Mob.templates[m].hp = packet.ReadInt();
            Mob.templates[m].rangeMove = packet.ReadByte();
            Mob.templates[m].speed = packet.ReadByte();
            Mob.templates[m].dartType = packet.ReadByte();
        }
    }

    /// <summary>
    /// Always records the resource version. Only when save is true does it read the six byte arrays
    /// that follow and store each under a key from StringDecoder, in packet order.
    /// </summary>
    private void ReadResourceData(NetworkPacket packet, bool save) {
        sbyte version = packet.ReadByte();
        WorldScene.ResourceVersion = version;
        if (!save) {
            // When save is false, the rest of the payload is left unread.
            return;
        }
        string key = StringDecoder.DecodeWithExpiry("\u001b", 62380);
        sbyte[] data = Format.ReadByteArray(packet);
        StringUtil.SaveBytes(key, data);
        // Each key pairs with the next array in the packet, so reordering these lines would store
        // data under the wrong keys.
        StringUtil.SaveBytes(StringDecoder.DecodeWithExpiry("\u0019", 63659), Format.ReadByteArray(packet));
        StringUtil.SaveBytes(StringDecoder.DecodeWithExpiry("D", 63503), Format.ReadByteArray(packet));
        StringUtil.SaveBytes(StringDecoder.DecodeWithExpiry("4", 63493), Format.ReadByteArray(packet));
        StringUtil.SaveBytes(StringDecoder.DecodeWithExpiry("k", 57501), Format.ReadByteArray(packet));
        StringUtil.SaveBytes(StringDecoder.DecodeWithExpiry("1", 57522), Format.ReadByteArray(packet));
        // After the six saves, one stored entry is deleted.
        StringUtil.Delete(StringDecoder.DecodeWithExpiry("\r\u0002\b^W", 58057));
    }

    /// <summary>
    /// Decodes the whole array as an image and returns null if ByteBlock.CreateImage throws, so
    /// callers must handle a null result.
    /// </summary>
    private ByteBlock CreateImage(sbyte[] data) {
        try {
            return ByteBlock.CreateImage(data, 0, data.Length);
        } catch (Exception) {
        }
        return null;
    }

    /// <summary>
    /// Maps signed bytes to 0..255 by adding 256 to negative values: -1 becomes 255, -128 becomes
    /// 128, and 5 stays 5. An empty array gives an empty result.
    /// </summary>
    public int[] ToUnsigned(sbyte[] data) {
        int[] array = new int[data.Length];
        for (int i = 0; i < data.Length; i++) {
            int value = data[i];
            if (value < 0) {
                value += 256;
            }
            array[i] = value;
        }
        return array;
    }

    /// <summary>
    /// Reads a common header (type, id, sender id, name, role and time), then the fields for that
    /// type. It decides whether to flag new chat and hands the entry to ChatEntry.AddOrReplace with
    /// the given index. On any exception the entry is dropped and the command number is logged.
    /// </summary>
    public void ReadChatEntry(ItemInfo message, int index) {
        try {
            ChatEntry entry = new ChatEntry();
            sbyte type = message.GetPacket().ReadByte();
            entry.type = type;
            entry.id = message.GetPacket().ReadInt();
            entry.playerId = message.GetPacket().ReadInt();
            entry.playerName = message.GetPacket().ReadString();
            entry.role = message.GetPacket().ReadByte();
            // An offset of 1,000,000,000 is added to the packet value; for example, 700000000 read
            // becomes 1700000000.
            entry.time = message.GetPacket().ReadInt() + 1000000000;
            bool marked = false;
            // The flag is cleared first so that only the type branches below can raise it.
            WorldScene.HasNewChat = false;
            if (type == 0) {
                string text = message.GetPacket().ReadString();
                WorldScene.HasNewChat = true;
                // Text wider than panelWidth - 60 is wrapped at panelWidth - 10; narrower text
                // stays as one line. With panelWidth 200, a text 150 wide is wrapped at 190, while
                // one 130 wide is kept whole.
                if (ColorCodes.af.GetWidth(text) > PanelWindow.panelWidth - 60) {
                    entry.chat = ColorCodes.af.WrapText(text, PanelWindow.panelWidth - 10);
                } else {
                    entry.chat = new string[1];
                    entry.chat[0] = text;
                }
                entry.color = message.GetPacket().ReadByte();
            } else if (type == 1) {
                // Type 1 reads a receive count, a cap and a marker byte. Only a marker of 1 raises
                // the new-chat flag and is passed on as marked.
                entry.recieve = message.GetPacket().ReadByte();
                entry.maxCap = message.GetPacket().ReadByte();
                marked = (message.GetPacket().ReadByte() == 1);
                if (marked) {
                    WorldScene.HasNewChat = true;
                }
                // Options are set only for entries from other players. While received is below the
                // cap, for example 3 of 5, one option is offered; at 5 of 5 the option is null.
                if (entry.playerId != PlayerCharacter.k().charID) {
                    if (entry.recieve < entry.maxCap) {
                        entry.option = new string[1];
                        entry.option[0] = AppSettings.Text208;
                    } else {
                        entry.option = null;
                    }
                }
                // If the detail view is open, its receive count is refreshed from this entry.
                if (UiManager.bny.DetailView != null) {
                    UiManager.bny.ShowReceiveCount(entry.recieve, entry.maxCap);
                }
            } else if (type == 2 && PlayerCharacter.k().role == 0) {
                WorldScene.HasNewChat = true;
                entry.option = new string[]
                {
                    AppSettings.Text130,
                    AppSettings.Text209
                };
            }
            // The flag is cleared again when the current screen is not the world scene, or when
            // the panel is showing type 0 at tab 3.
            if (UiManager.bnw != WorldScene.Instance) {
                WorldScene.HasNewChat = false;
            } else if (UiManager.bny.isShow && UiManager.bny.type == 0 && UiManager.bny.currentTabIndex == 3) {
                WorldScene.HasNewChat = false;
            }
            ChatEntry.AddOrReplace(entry, index, marked);
        } catch (Exception) {
            ErrorLog.LogError(StringDecoder.DecodeWithExpiry("\f\u001f\u0003\u0001\u001f\u0005\u0011\u0002UL\0\u001d\u0006HR\u0010\nO\0R", 59576) + message.command);
        }
    }

    /// <summary>
    /// Resets world, UI and player state after a map's data is read, then activates the scene. The
    /// mode chooses the camera reset, the teleport effect and visibility.
    /// </summary>
    public void FinishMapLoad(sbyte mode) {
        Logger.Log(StringDecoder.DecodeWithExpiry("X\u001aT\u0004\u000bUJFWADBIC\fB[NB]AC", 59748) + PlayerCharacter.isLoadingMap);
        WorldScene.GetInstance().auto = 0;
        WorldScene.jv = false;
        et.axl = null;
        WorldScene.NoticeBox.isUpdate = false;
        WorldScene.ChatBox.isUpdate = false;
        WorldScene.ReadyCountdown = 0;
        UiManager.bny.isShow = false;
        EffectPlayer.GetInstance().PlayMapLoadedSound();
        // Resources load here only when they are not loaded yet and et.ba is false.
        if (!WorldScene.IsDataLoaded && !et.ba) {
            WorldScene.GetInstance().LoadResources();
        }
        // Camera arguments by mode: mode 0 gives (-1, -1), mode 1 gives (player ScreenX, 0), and
        // any other mode, such as 2, gives (-1, 0).
        WorldScene.ResetCamera(false, ((mode != 1) ? -1 : PlayerCharacter.k().ScreenX), ((mode != 0) ? 0 : -1));
        // Tile types are built before the tileset images for GameConfig.tilesetId are loaded.
        GameConfig.BuildTileTypes();
        GameConfig.LoadTilesetImages(GameConfig.tilesetId);
        Logger.Log(StringDecoder.DecodeWithExpiry("[$\u0014L6@}(MLK\u0002C\u0014O\\HJA\0H\0", 57610));
        // Clears the player's motion, move target, all focus targets, skill paint and charging so
        // nothing from the previous map carries over.
        PlayerCharacter.k().cvx = 0;
        PlayerCharacter.k().statusMe = 4;
        PlayerCharacter.k().currentMovePoint = null;
        PlayerCharacter.k().mobFocus = null;
        PlayerCharacter.k().charFocus = null;
        PlayerCharacter.k().npcFocus = null;
        PlayerCharacter.k().itemFocus = null;
        PlayerCharacter.k().skillPaint = null;
        PlayerCharacter.k().SetCharging(false);
        PlayerCharacter.k().skillPaintRandomPaint = null;
        UiManager.ClearInput();
        // A player within 100 of the map's pixel height is set to fly up and shifted right by a
        // non-negative random amount from RandomRange(0, 80), and the new position is sent to the
        // server.
        if (PlayerCharacter.k().ScreenY >= GameConfig.pixelHeight - 100) {
            PlayerCharacter.k().isFlyUp = true;
            PlayerCharacter.k().ScreenX += Logger.Abs(Logger.RandomRange(0, 80));
            Network.GetInstance().SendPosition();
        }
        WorldScene.GetInstance().ResetEffects();
        UiManager.LoadBackgroundImages(GameConfig.bgType);
        // FusionReady is recomputed: it becomes true when any active effect has template type 10,
        // and the scan stops at the first match.
        PlayerCharacter.FusionReady = false;
        Logger.Log(StringDecoder.DecodeWithExpiry("B\nG^]\u0013L@P*@]ZP\nImX*@]!Z\u001eA*OCO^A\u0005\\R^IL\u0002O*LNZG\\CLL\rF", 61701) + PlayerCharacter.k().ScreenY + StringDecoder.DecodeWithExpiry("NmsK", 59355));
        for (int k = 0; k < PlayerCharacter.k().vEff.c(); k++) {
            CharEffect effect = (CharEffect)PlayerCharacter.k().vEff.Get(k);
            if (effect.template.type == 10) {
                PlayerCharacter.FusionReady = true;
                break;
            }
        }
        UiManager.ClearKeys();
        UiManager.ClearPointer();
        // The displayed HP and MP start at the player's current values.
        WorldScene.GetInstance().dHP = PlayerCharacter.k().Hp;
        WorldScene.GetInstance().dMP = PlayerCharacter.k().Mp;
        // isChangingMap is cleared before Activate runs.
        PlayerCharacter.isChangingMap = false;
        WorldScene.GetInstance().Activate();
        PlayerCharacter.k().isTeleport = false;
        // When the player is at ScreenY 10 or less and mode is neither 0 nor 2, a Teleporter is
        // created. Its last argument is the player's gender for mode 1 and the mode value itself
        // otherwise, so mode 3 passes 3.
        if (PlayerCharacter.k().ScreenY <= 10 && mode != 0 && mode != 2) {
            Teleporter teleporter = new Teleporter(PlayerCharacter.k().ScreenX, PlayerCharacter.k().ScreenY, PlayerCharacter.k().head, PlayerCharacter.k().cdir, 1, true, (mode != 1) ? mode : PlayerCharacter.k().cgender);
            Teleporter.Recycle(teleporter);
            PlayerCharacter.k().isTeleport = true;
        }
        if (mode == 2) {
            PlayerCharacter.k().BecomeVisible();
        }
        // The dragon is placed at xR, yR only when GameConfig.ba and GameConfig.bc match mapRID
        // and zoneRID. ShowDragon runs whenever zoomLevel is above 1, whether or not they match.
        if (WorldScene.GetInstance().isRongThanXuatHien) {
            if (GameConfig.ba == WorldScene.GetInstance().mapRID && GameConfig.bc == WorldScene.GetInstance().zoneRID) {
                WorldScene.GetInstance().ShowDragonAt(WorldScene.GetInstance().xR, WorldScene.GetInstance().yR);
            }
            if (Canvas.zoomLevel > 1) {
                WorldScene.GetInstance().ShowDragon();
            }
        }
        MenuUI.Hide();
        // The banner shows the map name and a label followed by GameConfig.bc, with 30 as the last
        // argument.
        MenuUI.ShowBanner(GameConfig.mapName, AppSettings.Text178 + StringDecoder.DecodeWithExpiry("(hjsptsptgo2", 59987) + GameConfig.bc, 30);
        UiManager.CloseDialog();
        UiManager.isLoadingMap = false;
        // Music is reset before EnsurePlaying, so playback restarts for the new map.
        MapMusic.Reset();
        MapMusic.EnsurePlaying();
        UiManager.Log(StringDecoder.DecodeWithExpiry("XYV\\GHGARE\u0018XD\\\u001dM", 61193), 2);
    }

    /// <summary>
    /// Reads a map packet in order: player position, portals, mobs, a skipped byte, NPCs, dropped
    /// items, then either background tiles with map commands or a skipped copy of them. It ends
    /// with a byte for GameConfig.be and the mode passed to FinishMapLoad. Any exception is logged
    /// and stops the load, and fields already set stay as they are.
    /// </summary>
    public void ReadMapData(ItemInfo message) {
        try {
            // At zoomLevel 1, small images are dropped before the new map is read.
            if (Canvas.zoomLevel == 1) {
                SmallImages.DropImages();
            }
            // The focus position is copied to the focus, send and screen coordinates, and to xSd
            // and BottomY, so all of them start at the same point.
            short focusX = message.GetPacket().ReadShort();
            PlayerCharacter.k().cxFocus = focusX;
            PlayerCharacter.k().ScreenX = (PlayerCharacter.k().cxSend = focusX);
            short focusY = message.GetPacket().ReadShort();
            PlayerCharacter.k().cyFocus = focusY;
            PlayerCharacter.k().ScreenY = (PlayerCharacter.k().cySend = focusY);
            PlayerCharacter.k().xSd = PlayerCharacter.k().ScreenX;
            PlayerCharacter.k().BottomY = PlayerCharacter.k().ScreenY;
            Logger.Log(StringDecoder.DecodeWithExpiry("K>OY[TU#HRWY\0Z\0af", 63653) + PlayerCharacter.k().head + StringDecoder.DecodeWithExpiry("+[\u0004PC\u0004\"", 57401) + PlayerCharacter.k().body + StringDecoder.DecodeWithExpiry("g<\tRW\t\"", 62445) + PlayerCharacter.k().LegId + StringDecoder.DecodeWithExpiry(">9L]\t", 61966) + PlayerCharacter.k().ScreenX + StringDecoder.DecodeWithExpiry("dwup\u0001S@P?t\u0006t\"", 60181) + PlayerCharacter.k().ScreenY + StringDecoder.DecodeWithExpiry("RB\\R@J\u0006Y_\\\\Y\u0002K", 59567) + PlayerCharacter.k().cgender);
            // A player at x 0..100 faces 1, and one within 100 of GameConfig.widthInTiles faces
            // -1. For example, with widthInTiles 1000, x 950 faces -1. Any other x keeps the
            // current facing.
            if (PlayerCharacter.k().ScreenX >= 0 && PlayerCharacter.k().ScreenX <= 100) {
                PlayerCharacter.k().cdir = 1;
            } else if (PlayerCharacter.k().ScreenX >= GameConfig.widthInTiles - 100 && PlayerCharacter.k().ScreenX <= GameConfig.widthInTiles) {
                PlayerCharacter.k().cdir = -1;
            }
            UiManager.Log(StringDecoder.DecodeWithExpiry("Load map success.", 63010), 2);
            int count = message.GetPacket().ReadByte();
            Logger.Log(StringDecoder.DecodeWithExpiry("L:L[UUP%ECAYLQSP\bU\b", 58309) + count);
            // Until the notice box is done, the player's position relative to the camera is stored
            // on it.
            if (!WorldScene.NoticeBox.isDone) {
                WorldScene.NoticeBox.playerViewX = PlayerCharacter.k().ScreenX - WorldScene.CameraX;
                WorldScene.NoticeBox.playerViewY = PlayerCharacter.k().ScreenY - WorldScene.CameraY;
            }
            for (int i = 0; i < count; i++) {
                // Each portal reads four shorts, two bools and a string. The object is created
                // here and the reference is not kept.
                new TownPortal(message.GetPacket().ReadShort(), message.GetPacket().ReadShort(), message.GetPacket().ReadShort(), message.GetPacket().ReadShort(), message.GetPacket().ReadBool(), message.GetPacket().ReadBool(), message.GetPacket().ReadString());
            }
            Resources.UnloadUnusedAssets();
            GC.Collect();
            UiManager.Log(StringDecoder.DecodeWithExpiry("G???C3OB@<_GY[^dC", 61388), 2);
            count = message.GetPacket().ReadByte();
            // Only attackingMobs is cleared here; new mobs are added to WorldScene.MobList, which
            // is not cleared in this method.
            Mob.attackingMobs.Clear();
            for (sbyte b = 0; b < count; b++) {
                // The fifteen constructor reads happen left to right in packet order, and the
                // index b becomes the mob id.
                Mob mob = new Mob(b, message.GetPacket().ReadBool(), message.GetPacket().ReadBool(), message.GetPacket().ReadBool(), message.GetPacket().ReadBool(), message.GetPacket().ReadBool(), message.GetPacket().ReadByte(), message.GetPacket().ReadByte(), message.GetPacket().ReadInt(), message.GetPacket().ReadByte(), message.GetPacket().ReadInt(), message.GetPacket().ReadShort(), message.GetPacket().ReadShort(), message.GetPacket().ReadByte(), message.GetPacket().ReadByte());
                // The shadow position is copied before the nudge below, so xSd keeps the packet x.
                mob.xSd = mob.x;
                mob.ySd = mob.y;
                mob.isBoss = message.GetPacket().ReadBool();
                // For mobs whose template type is non-zero, every third index faces -1 and the
                // rest face 1. x moves by 10 - b % 20, so b=0 adds 10, b=5 adds 5 and b=19
                // subtracts 9.
                if (Mob.templates[mob.templateId].type != 0) {
                    if (b % 3 == 0) {
                        mob.dir = -1;
                    } else {
                        mob.dir = 1;
                    }
                    mob.x += 10 - b % 20;
                }
                mob.isMobMe = false;
                Template70Mob firstSpecial = null;
                Template71Mob secondSpecial = null;
                Template72Mob thirdSpecial = null;
                BossMob boss = null;
                // Templates 70, 71 and 72 get their own subclasses with the same id, position and
                // HP. Template 72 passes 3 where the others pass sys.
                if (mob.templateId == 70) {
                    firstSpecial = new Template70Mob(b, (short)mob.x, (short)mob.y, 70, mob.hp, mob.maxHp, mob.sys);
                }
                if (mob.templateId == 71) {
                    secondSpecial = new Template71Mob(b, (short)mob.x, (short)mob.y, 71, mob.hp, mob.maxHp, mob.sys);
                }
                if (mob.templateId == 72) {
                    thirdSpecial = new Template72Mob(b, (short)mob.x, (short)mob.y, 72, mob.hp, mob.maxHp, 3);
                }
                if (mob.isBoss) {
                    boss = new BossMob(b, (short)mob.x, (short)mob.y, mob.templateId, mob.hp, mob.maxHp, mob.sys);
                }
                // Exactly one object is added per index: the boss wrapper first, then 70, 71 and
                // 72, and otherwise the plain mob.
                if (boss != null) {
                    WorldScene.MobList.Add(boss);
                } else if (firstSpecial != null) {
                    WorldScene.MobList.Add(firstSpecial);
                } else if (secondSpecial != null) {
                    WorldScene.MobList.Add(secondSpecial);
                } else if (thirdSpecial != null) {
                    WorldScene.MobList.Add(thirdSpecial);
                } else {
                    WorldScene.MobList.Add(mob);
                }
            }
            // Frees template data for mob types not on this map. The index steps back after
            // RemoveAt so the next key is not skipped. Keys are strings that int.Parse turns back
            // into template indexes.
            for (int j = 0; j < Mob.loadedTemplateIds.c(); j++) {
                string text = (string)Mob.loadedTemplateIds.Get(j);
                if (!Mob.IsTemplateOnMap(text)) {
                    Mob.templates[int.Parse(text)].data = null;
                    Mob.loadedTemplateIds.RemoveAt(j);
                    j--;
                }
            }
            // If the player's own mob is not in the list, it is reset and added 40 above the
            // player.
            if (PlayerCharacter.k().mobMe != null && WorldScene.FindMobById(PlayerCharacter.k().mobMe.mobId) == null) {
                PlayerCharacter.k().mobMe.ResetState();
                PlayerCharacter.k().mobMe.x = PlayerCharacter.k().ScreenX;
                PlayerCharacter.k().mobMe.y = PlayerCharacter.k().ScreenY - 40;
                WorldScene.MobList.Add(PlayerCharacter.k().mobMe);
            }
            // This byte is read and not used, which keeps the later reads aligned.
            count = message.GetPacket().ReadByte();
            UiManager.Log(StringDecoder.DecodeWithExpiry("Ild^dwljz^6d|rgz", 59655), 2);
            count = message.GetPacket().ReadByte();
            Logger.Log(StringDecoder.DecodeWithExpiry("HRV]P'@ZPJ,R^YYRJ\u0003Z\0MNYD", 60757) + count);
            // All five NPC fields are read before any skip, so filtered entries still consume
            // their bytes. Skipped NPCs also use up their index l, so kept NPCs keep their packet
            // index.
            for (int l = 0; l < count; l++) {
                sbyte teleportType = message.GetPacket().ReadByte();
                short npcX = message.GetPacket().ReadShort();
                short npcY = message.GetPacket().ReadShort();
                sbyte npcType = message.GetPacket().ReadByte();
                short npcState = message.GetPacket().ReadShort();
                // Type 6 is always skipped. Types 7, 8 and 9 are skipped while taskId is below 7,
                // or is 7 with index 1 or less. Type 16 is skipped while taskId is below 6.
                if (npcType == 6) {
                    continue;
                }
                if (PlayerCharacter.k().taskMaint.taskId < 7 || (PlayerCharacter.k().taskMaint.taskId == 7 && PlayerCharacter.k().taskMaint.index <= 1)) {
                    if (npcType == 7 || npcType == 8 || npcType == 9) {
                        continue;
                    }
                }
                if (PlayerCharacter.k().taskMaint.taskId < 6 && npcType == 16) {
                    continue;
                }
                // Type 4 becomes the scene's MagicTreeNpc and triggers ar(2). Other NPCs are
                // placed 3 units lower than the packet y.
                if (npcType == 4) {
                    WorldScene.GetInstance().magicTree = new MagicTreeNpc(l, teleportType, npcX, npcY, npcType, npcState);
                    Network.GetInstance().ar(2);
                    WorldScene.NpcList.Add(WorldScene.GetInstance().magicTree);
                } else {
                    Npc npc = new Npc(l, teleportType, npcX, npcY + 3, npcType, npcState);
                    WorldScene.NpcList.Add(npc);
                }
            }
            UiManager.Log(StringDecoder.DecodeWithExpiry("un\u007fn}qk.5&(+/7?!-\u001b1 $\u001d\u001e )\u0019\u001f\u0014\u001b", 57514), 2);
            count = message.GetPacket().ReadByte();
            Logger.Log(StringDecoder.DecodeWithExpiry("[_QW~G[UIlaY@WwGO", 62412) + count);
            for (int i2 = 0; i2 < count; i2++) {
                short itemMapId = message.GetPacket().ReadShort();
                short xStart = message.GetPacket().ReadShort();
                int yStart = message.GetPacket().ReadShort();
                int yEnd = message.GetPacket().ReadShort();
                int playerId = message.GetPacket().ReadInt();
                short extra = 0;
                // Only drops with playerId -2 carry an extra short; for all others it is 0.
                if (playerId == -2) {
                    extra = message.GetPacket().ReadShort();
                }
                ItemDrop value = new ItemDrop(playerId, itemMapId, xStart, yStart, yEnd, extra);
                bool exists = false;
                // A drop whose itemMapID is already listed is ignored and the existing entry is
                // kept.
                for (int j2 = 0; j2 < WorldScene.ItemList.c(); j2++) {
                    ItemDrop drop = (ItemDrop)WorldScene.ItemList.Get(j2);
                    if (drop.itemMapID == value.itemMapID) {
                        exists = true;
                        break;
                    }
                }
                if (!exists) {
                    WorldScene.ItemList.Add(value);
                }
            }
            // This is true when graphics are not low, or on maps 51 and 103 even in low graphics.
            // Otherwise the else branch reads and discards the same tile and command data so
            // GameConfig.be and mode stay aligned.
            if (!UiManager.isLowGraphics || (UiManager.isLowGraphics && (GameConfig.ba == 51 || GameConfig.ba == 103))) {
                short tileCount = message.GetPacket().ReadShort();
                // The background item list is always cleared, but the images are cleared only at
                // zoomLevel 1.
                GameConfig.backgroundItems.Clear();
                if (Canvas.zoomLevel == 1) {
                    BackgroundItem.ClearImages();
                }
                BackgroundItem.usedIds.Clear();
                Logger.Log(StringDecoder.DecodeWithExpiry("RC_Q_[c6/+,-.)3*(0#\"\u001f", 60720) + tileCount);
                for (int k2 = 0; k2 < tileCount; k2++) {
                    short id = message.GetPacket().ReadShort();
                    short x = message.GetPacket().ReadShort();
                    short y = message.GetPacket().ReadShort();
                    // Tiles whose id has no background template are dropped; their three shorts
                    // are already read.
                    if (GameConfig.FindBackgroundTemplate(id) != null) {
                        BackgroundItem template = GameConfig.FindBackgroundTemplate(id);
                        BackgroundItem tile = new BackgroundItem();
                        tile.id = id;
                        tile.idImage = template.idImage;
                        tile.dx = template.dx;
                        tile.dy = template.dy;
                        // Packet coordinates are in tiles. With TileSize 24, x 5 becomes 120.
                        tile.x = x * GameConfig.TileSize;
                        tile.y = y * GameConfig.TileSize;
                        tile.layer = template.layer;
                        // For ids that HasNoTilePositions accepts, trans alternates 0 and 2 by
                        // tile index, except on map 45 where it is always 0.
                        if (GameConfig.HasNoTilePositions(tile.id)) {
                            tile.trans = ((k2 % 2 == 0) ? 0 : 2);
                            if (GameConfig.ba == 45) {
                                tile.trans = 0;
                            }
                        }
                        ByteBlock image = null;
                        // Images are cached by idImage as a string. At zoomLevel 1 one is loaded
                        // through UiManager.bl; if that fails, a 1x1 placeholder is cached and the
                        // image is requested from the server.
                        if (!BackgroundItem.images.ContainsKey(string.Concat(tile.idImage) + "")) {
                            if (Canvas.zoomLevel == 1) {
                                image = UiManager.bl(StringDecoder.DecodeWithExpiry("c2Ue2Ue", 58985) + tile.idImage + StringDecoder.DecodeWithExpiry(".png", 61131));
                                if (image == null) {
                                    image = ByteBlock.CreateRgbImage(new int[1], 1, 1, true);
                                    Network.GetInstance().RequestTileImage(tile.idImage);
                                }
                                BackgroundItem.images.Put(string.Concat(tile.idImage) + "", image);
                            } else {
                                bool reload = false;
                                // At other zoom levels, stored bytes are used unless they are
                                // missing, fail to decode, or fail the size check. Any of these
                                // falls back to the zoomLevel 1 path.
                                sbyte[] data = StringUtil.LoadBytes(Canvas.zoomLevel + StringDecoder.DecodeWithExpiry("I\u007fo\\mF5\"", 58681) + tile.idImage);
                                if (data != null) {
                                    if (BackgroundItem.sizeChecks != null) {
                                        Logger.Log(StringDecoder.DecodeWithExpiry("0t(8+v07>-w/>\u000b?*#\u007f+|.\u001b*\u000f ,#", 59585) + data.Length % 127 + StringDecoder.DecodeWithExpiry("H$]", 62220) + BackgroundItem.sizeChecks[tile.idImage]);
                                        // The check compares length mod 127 with the stored value;
                                        // for example, 1000 bytes gives 111.
                                        if (data.Length % 127 != BackgroundItem.sizeChecks[tile.idImage]) {
                                            reload = true;
                                        }
                                    }
                                    if (!reload) {
                                        image = ByteBlock.CreateImage(data, 0, data.Length);
                                        if (image != null) {
                                            BackgroundItem.images.Put(string.Concat(tile.idImage) + "", image);
                                        } else {
                                            reload = true;
                                        }
                                    }
                                } else {
                                    reload = true;
                                }
                                if (reload) {
                                    image = UiManager.bl(StringDecoder.DecodeWithExpiry("c2Ue2Ue", 58985) + tile.idImage + StringDecoder.DecodeWithExpiry(".png", 61131));
                                    if (image == null) {
                                        image = ByteBlock.CreateRgbImage(new int[1], 1, 1, true);
                                        Network.GetInstance().RequestTileImage(tile.idImage);
                                    }
                                    BackgroundItem.images.Put(string.Concat(tile.idImage) + "", image);
                                }
                            }
                            // A key enters loadedIds only when this loop first caches its image,
                            // so the eviction pass below can find it.
                            BackgroundItem.loadedIds.Add(string.Concat(tile.idImage) + "");
                        }
                        // Every image key used on this map is recorded once in usedIds.
                        if (!BackgroundItem.IsUsed(string.Concat(tile.idImage) + "")) {
                            BackgroundItem.usedIds.Add(string.Concat(tile.idImage) + "");
                        }
                        // Move is called before the tile is added to GameConfig.backgroundItems.
                        tile.Move();
                        GameConfig.backgroundItems.Add(tile);
                    }
                }
                // Images that no map tile uses are evicted together with two variant keys ending
                // in 1 and 3. The index steps back after each removal.
                for (int l2 = 0; l2 < BackgroundItem.loadedIds.c(); l2++) {
                    string imageKey = (string)BackgroundItem.loadedIds.Get(l2);
                    if (!BackgroundItem.IsUsed(imageKey)) {
                        BackgroundItem.images.Remove(imageKey);
                        if (BackgroundItem.images.ContainsKey(imageKey + StringDecoder.DecodeWithExpiry("9.-=x%=ww", 63276) + 1)) {
                            BackgroundItem.images.Remove(imageKey + StringDecoder.DecodeWithExpiry("9.-=x%=ww", 63276) + 1);
                        }
                        if (BackgroundItem.images.ContainsKey(imageKey + StringDecoder.DecodeWithExpiry("9.-=x%=ww", 63276) + 3)) {
                            BackgroundItem.images.Remove(imageKey + StringDecoder.DecodeWithExpiry("9.-=x%=ww", 63276) + 3);
                        }
                        BackgroundItem.loadedIds.RemoveAt(l2);
                        l2--;
                    }
                }
                // Weather, map effects and used effect keys are reset before the commands run, so
                // only effects set up by this map's commands remain.
                WeatherLayer.bb = false;
                WeatherLayer.bd = 0;
                MapEffects.effects.Clear();
                WeatherLayer.layers.Clear();
                Effect.usedEffectKeys.Clear();
                short commandCount = message.GetPacket().ReadShort();
                for (int i3 = 0; i3 < commandCount; i3++) {
                    string firstPath = message.GetPacket().ReadString();
                    string secondPath = message.GetPacket().ReadString();
                    // Each pair of strings is passed to HandleCommand in packet order.
                    this.HandleCommand(firstPath, secondPath);
                }
                // Effect data whose key the new commands did not mark as used is removed, using
                // the same step-back after RemoveAt.
                for (int j3 = 0; j3 < Effect.cachedDataKeys.c(); j3++) {
                    string effectKey = (string)Effect.cachedDataKeys.Get(j3);
                    if (!Effect.IsUsed(effectKey)) {
                        Effect.RemoveData(int.Parse(effectKey));
                        Effect.cachedDataKeys.RemoveAt(j3);
                        j3--;
                    }
                }
            } else {
                // Each tile is three shorts and each command is two strings; they are read and
                // discarded so the stream stays aligned.
                short skippedTiles = message.GetPacket().ReadShort();
                for (int k3 = 0; k3 < skippedTiles; k3++) {
                    message.GetPacket().ReadShort();
                    message.GetPacket().ReadShort();
                    message.GetPacket().ReadShort();
                }
                short skippedCommands = message.GetPacket().ReadShort();
                for (int l3 = 0; l3 < skippedCommands; l3++) {
                    message.GetPacket().ReadString();
                    message.GetPacket().ReadString();
                }
            }
            // GameConfig.be is read before mode, matching the packet order.
            GameConfig.be = message.GetPacket().ReadByte();
            sbyte mode = message.GetPacket().ReadByte();
            this.FinishMapLoad(mode);
            // isLoadingMap is cleared only after FinishMapLoad, so the log at the start of that
            // method sees the earlier value.
            PlayerCharacter.isLoadingMap = false;
            UiManager.Log(StringDecoder.DecodeWithExpiry("g\u0003\u007fg[fx+<$%!(''=!", 57532), 2);
            // Unused assets are released again once the new map's objects exist.
            Resources.UnloadUnusedAssets();
            GC.Collect();
            ErrorLog.LogError(StringDecoder.DecodeWithExpiry("b*\u00000\u0017C\u0010)\n!,\u0011", 61748));
        } catch (Exception ex) {
            ErrorLog.LogError(StringDecoder.DecodeWithExpiry("\u001f+t\u0013\u007fk\u0003nZI]FYZ_[jYb{", 58827) + ex.ToString());
        }
    }
}
