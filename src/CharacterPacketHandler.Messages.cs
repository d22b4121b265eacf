/*
 * Applies one server message to client state. OnItemChanged logs the command and then runs two
 * switch statements over msg.command in turn. Each case reads its fields from msg.GetPacket() or
 * msg.ReadInt in a fixed order and writes them into PlayerCharacter, WorldScene, GameConfig, image
 * caches or the UiManager panels, often opening or refreshing a panel at the end. Most commands
 * match only one of the two switches; command 66 matches both, so ReadDataBlock runs first and a
 * log line follows. A return inside a case skips the second switch, and an exception anywhere is
 * caught and logged, which drops the rest of that message; in both cases the finally block still
 * calls msg.Cleanup.
 */
using System;

public partial class CharacterPacketHandler : IFlagSink {
    /// <summary>
    /// Entry point for one message. Every read advances a shared cursor in the packet, so inside
    /// each case the order of reads is the wire layout of that command: moving, adding or skipping
    /// a read shifts every later field. Several cases use return instead of break, which ends
    /// handling of the whole message and not just the case.
    /// </summary>
    public void OnItemChanged(ItemInfo msg) {
        UiManager.cc.Clear();
        UiManager.Log(StringDecoder.DecodeWithExpiry("", 61244), 2);
        // Both switches sit inside this one try. An exception from any read, cast, array index or
        // UI call stops all remaining work for this message and lands in the catch at the bottom,
        // while the finally still cleans up msg.
        try {
            // The command is logged before any field is read, so it is recorded even when a case
            // later throws.
            CommandLogger.LogCommand(msg);
            // First dispatch table. When one of its cases breaks, control goes on into the second
            // switch below, which tests the same command value again.
            switch (msg.command) {
            case 66: {
                // Command 66 is parsed here by ReadDataBlock; the second switch also has a case
                // 66, which then runs and only writes a log line.
                this.ReadDataBlock(msg);
                break;
            }
            case 65: {
                // Icon id, text and time are read in that order; iconTime is a short, so a time of
                // 0 has a special meaning below.
                sbyte iconId = msg.GetPacket().ReadByte();
                string iconInfo = msg.GetPacket().ReadString();
                short iconTime = msg.GetPacket().ReadShort();
                // A known id with a non-zero time updates the existing icon in place; a known id
                // with time 0 removes that icon from WorldScene.StatusIcons.
                if (StatusIcon.Exists(iconId)) {
                    if (iconTime != 0) {
                        StatusIcon.FindById(iconId).Set(iconId, iconInfo, iconTime);
                    } else {
                        WorldScene.StatusIcons.Remove(StatusIcon.FindById(iconId));
                    }
                } else {
                    // An unknown id is added even when iconTime is 0, so a zero time only deletes
                    // icons that already exist.
                    StatusIcon icon = new StatusIcon();
                    icon.Set(iconId, iconInfo, iconTime);
                    WorldScene.StatusIcons.Add(icon);
                }
                break;
            }
            case 112: {
                // Sub-action byte: 0 sets the single special-skill icon and text, 1 rebuilds the
                // whole tabbed special-skill table; any other value reads nothing more.
                sbyte action = msg.GetPacket().ReadByte();
                Logger.Log(StringDecoder.DecodeWithExpiry("", 62139) + action);
                if (action == 0) {
                    // Stored in static PanelWindow fields, so the icon and text are shared by
                    // every PanelWindow instance rather than by bny alone.
                    PanelWindow.specialSkillIcon = msg.GetPacket().ReadShort();
                    PanelWindow.specialSkillInfo = msg.GetPacket().ReadString();
                } else if (action == 1) {
                    // The three jagged arrays get the same tab count and are filled with the same
                    // index i, so infoSpeacialSkill, imgSpeacialSkill and speacialTabName stay
                    // parallel; a tab's name, images and texts share one index.
                    sbyte tabCount = msg.GetPacket().ReadByte();
                    PlayerCharacter.k().infoSpeacialSkill = new string[tabCount][];
                    PlayerCharacter.k().imgSpeacialSkill = new short[tabCount][];
                    UiManager.bny.speacialTabName = new string[tabCount][];
                    for (int i = 0; i < tabCount; i++) {
                        // Each tab starts as a fresh two-slot array. If the split below yields
                        // neither one nor two parts, both slots stay null.
                        UiManager.bny.speacialTabName[i] = new string[2];
                        // The tab title is split on a decoded separator. Two parts replace the
                        // slot array outright; one part, such as a title with no separator in it,
                        // goes into slot 0 and slot 1 becomes an empty string.
                        string[] parts = Logger.Split(msg.GetPacket().ReadString(), StringDecoder.DecodeWithExpiry("", 58234), 0);
                        if (parts.Length == 2) {
                            UiManager.bny.speacialTabName[i] = parts;
                        }
                        if (parts.Length == 1) {
                            UiManager.bny.speacialTabName[i][0] = parts[0];
                            UiManager.bny.speacialTabName[i][1] = string.Empty;
                        }
                        // Skill count for this tab, a signed byte widened to int; it sizes both
                        // per-tab arrays, and a negative value would make the allocation throw
                        // into the outer catch.
                        int skillCount = msg.GetPacket().ReadByte();
                        PlayerCharacter.k().infoSpeacialSkill[i] = new string[skillCount];
                        PlayerCharacter.k().imgSpeacialSkill[i] = new short[skillCount];
                        // For each skill the packet carries a short image id followed by its info
                        // string, and both land at index j of the parallel arrays.
                        for (int j = 0; j < skillCount; j++) {
                            PlayerCharacter.k().imgSpeacialSkill[i][j] = msg.GetPacket().ReadShort();
                            PlayerCharacter.k().infoSpeacialSkill[i][j] = msg.GetPacket().ReadString();
                        }
                    }
                    // Tab 25 of the panel's tab names is pointed at the same array object, not a
                    // copy, so later changes to speacialTabName are seen there too.
                    UiManager.bny.tabName[25] = UiManager.bny.speacialTabName;
                    // The panel is switched to the special-skill view with the tables already
                    // filled, then made visible.
                    UiManager.bny.OpenSpecialSkills();
                    UiManager.bny.Show();
                }
                break;
            }
            case -98: {
                // Only type 0 carries a dialog; any other type just hides the menu and reads
                // nothing else.
                sbyte type = msg.GetPacket().ReadByte();
                // The menu is hidden for every type value, including those that show nothing
                // afterwards.
                UiManager.menu.showMenu = false;
                if (type == 0) {
                    // C# evaluates arguments left to right, so the first ReadString is the dialog
                    // text and the second becomes the argument of the Text120 item with action
                    // 888397; the apk item, action 888396, gets no argument.
                    UiManager.ShowYesNoDialog(msg.GetPacket().ReadString(), new MenuItem(AppSettings.Text120, UiManager.instance, 888397, msg.GetPacket().ReadString()), new MenuItem(AppSettings.apk, UiManager.instance, 888396, null));
                }
                break;
            }
            case -97: {
                // A single int stored in cNangdong; nothing is redrawn or refreshed here.
                PlayerCharacter.k().cNangdong = msg.GetPacket().ReadInt();
                break;
            }
            case -96: {
                // topType is read first but used only at the end, to pick the view OpenTop builds.
                sbyte topType = msg.GetPacket().ReadByte();
                // The ranking list is cleared before reading, so a count of 0 leaves an empty
                // ranking that is still opened and shown.
                UiManager.bny.vTop.Clear();
                string topName = msg.GetPacket().ReadString();
                // Each entry is rank, player id, head, body and leg parts, name, info and a second
                // info string, in that order; count is a signed byte.
                sbyte count = msg.GetPacket().ReadByte();
                for (int i = 0; i < count; i++) {
                    int rank = msg.GetPacket().ReadInt();
                    int playerId = msg.GetPacket().ReadInt();
                    short head = msg.GetPacket().ReadShort();
                    short body = msg.GetPacket().ReadShort();
                    short leg = msg.GetPacket().ReadShort();
                    string name = msg.GetPacket().ReadString();
                    string info = msg.GetPacket().ReadString();
                    PlayerProfile profile = new PlayerProfile();
                    profile.rank = rank;
                    profile.headID = head;
                    profile.body = body;
                    profile.legId = leg;
                    profile.name = name;
                    profile.info = info;
                    // info2 is read here, after name and info, because that is its position in the
                    // entry; reading it earlier would shift the following entries.
                    profile.info2 = msg.GetPacket().ReadString();
                    profile.pId = playerId;
                    UiManager.bny.vTop.Add(profile);
                }
                // topName and the filled vTop list are set before OpenTop builds the view from
                // them.
                UiManager.bny.topName = topName;
                UiManager.bny.OpenTop(topType);
                UiManager.bny.Show();
                break;
            }
            case -94: {
                // Reads (skill id, remaining cooldown) pairs until the packet has no bytes left,
                // so the number of entries is implied by the packet length rather than sent as a
                // count.
                while (msg.GetPacket().Available() > 0) {
                    short skillId = msg.GetPacket().ReadShort();
                    int cooldownLeft = msg.GetPacket().ReadInt();
                    // Each pair is compared with every skill in vSkill; a skill id that matches
                    // none is skipped, and null entries are ignored.
                    for (int i = 0; i < PlayerCharacter.k().vSkill.c(); i++) {
                        Skill skill = (Skill)PlayerCharacter.k().vSkill.Get(i);
                        if (skill != null && skill.skillId == skillId) {
                            // Only shortens a cooldown: the last-use time is moved back so that
                            // coolDown minus the time elapsed since lastTimeUseThisSkill equals
                            // cooldownLeft. Example: coolDown 5000 and cooldownLeft 2000 set
                            // lastTimeUseThisSkill to now minus 3000. A remaining value at or
                            // above coolDown leaves the skill as it is.
                            if (cooldownLeft < skill.coolDown) {
                                skill.lastTimeUseThisSkill = Clock.CurrentTimeMillis() - (skill.coolDown - cooldownLeft);
                            }
                            Logger.Log(StringDecoder.DecodeWithExpiry("", 60623) + skill.template.id + StringDecoder.DecodeWithExpiry("", 61402) + cooldownLeft + StringDecoder.DecodeWithExpiry("", 62836) + skill.coolDown);
                        }
                    }
                }
                break;
            }
            case -95: {
                // Sub-action for the summoned mob tied to a character through mobMe: 0 creates it,
                // 1 has it attack a mob, 2 has a mob attack a character, 3 and 5 hit a mob, 6
                // starts its death, 7 removes it. Each block is a separate if, so only the block
                // whose value matches reads further fields.
                sbyte action = msg.GetPacket().ReadByte();
                Logger.Log(StringDecoder.DecodeWithExpiry("", 58526) + action);
                // Shared by the action blocks below; each block assigns them before reading them.
                PlayerCharacter character;
                Mob mob;
                if (action == 0) {
                    // Owner id, template id, then hp; hp comes through msg.ReadInt while the ids
                    // use the packet reader, the same split seen in other hp and damage fields in
                    // this method.
                    int ownerId = msg.GetPacket().ReadInt();
                    short templateId = msg.GetPacket().ReadShort();
                    int hp = msg.ReadInt();
                    EffectPlayer.GetInstance().s();
                    // The owner decides where the new mob goes: beside the character from
                    // PlayerCharacter.k(), at another known character, or, if the owner is
                    // neither, into the mob list alone.
                    if (ownerId == PlayerCharacter.k().charID) {
                        // The mob's id is the owner's id and hp is passed as both current and
                        // maximum. It is placed 40 pixels to one side of the character: cdir 1
                        // gives ScreenX + 40, any other cdir gives ScreenX - 40, so ScreenX 200
                        // with cdir -1 puts it at 160.
                        PlayerCharacter.k().mobMe = new Mob(ownerId, false, false, false, false, false, templateId, 1, hp, 0, hp, (short)(PlayerCharacter.k().ScreenX + (PlayerCharacter.k().cdir != 1 ? -40 : 40)), (short)PlayerCharacter.k().ScreenY, 4, 0);
                        PlayerCharacter.k().mobMe.isMobMe = true;
                        // Effect 18 is added at the new mob's position and tMobMeBorn is set to 30
                        // before the mob joins WorldScene.MobList.
                        MapEffects.Add(new Effect(18, PlayerCharacter.k().mobMe.x, PlayerCharacter.k().mobMe.y, 2, 10, -1));
                        PlayerCharacter.k().tMobMeBorn = 30;
                        WorldScene.MobList.Add(PlayerCharacter.k().mobMe);
                    } else {
                        character = WorldScene.FindCharacterById(ownerId);
                        if (character != null) {
                            // For another character the mob starts exactly at that character's
                            // screen position and is linked through character.mobMe before it
                            // joins the list.
                            Mob pet = new Mob(ownerId, false, false, false, false, false, templateId, 1, hp, 0, hp, (short)character.ScreenX, (short)character.ScreenY, 4, 0);
                            pet.isMobMe = true;
                            character.mobMe = pet;
                            WorldScene.MobList.Add(character.mobMe);
                        } else {
                            // With no matching character, a mob with this id is added only when
                            // FindMobById finds none, so a repeated packet does not add a second
                            // copy.
                            Mob existing = WorldScene.FindMobById(ownerId);
                            if (existing == null) {
                                // This mob is placed at -100, -100 and is not linked to any
                                // character.
                                existing = new Mob(ownerId, false, false, false, false, false, templateId, 1, hp, 0, hp, -100, -100, 4, 0);
                                existing.isMobMe = true;
                                WorldScene.MobList.Add(existing);
                            }
                        }
                    }
                }
                if (action == 1) {
                    int ownerId = msg.GetPacket().ReadInt();
                    // The target mob id is a single byte here, unlike the int ids used in the
                    // other action blocks.
                    int targetId = msg.GetPacket().ReadByte();
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 61748) + ownerId);
                    // When the owner is the character from PlayerCharacter.k(), its own mobMe
                    // attacks; otherwise the owner must be found in the scene and the target mob
                    // must exist before anything happens.
                    if (ownerId == PlayerCharacter.k().charID) {
                        if (WorldScene.FindMobById(targetId) != null) {
                            PlayerCharacter.k().mobMe.AttackMob(WorldScene.FindMobById(targetId));
                        }
                    } else {
                        character = WorldScene.FindCharacterById(ownerId);
                        if (character != null && WorldScene.FindMobById(targetId) != null) {
                            character.mobMe.AttackMob(WorldScene.FindMobById(targetId));
                        }
                    }
                }
                if (action == 2) {
                    // When attackerId equals PlayerCharacter.k().charID, the attacker is that
                    // character's mobMe; otherwise attackerId is looked up directly as a mob id.
                    int attackerId = msg.GetPacket().ReadInt();
                    int victimId = msg.GetPacket().ReadInt();
                    // Damage and remaining hp both come through msg.ReadInt, after the two ids.
                    int damage = msg.ReadInt();
                    int hpLeft = msg.ReadInt();
                    if (attackerId == PlayerCharacter.k().charID) {
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 63565) + damage);
                        character = WorldScene.FindCharacterById(victimId);
                        if (character != null) {
                            // cHPNew takes the remaining hp before the hit is shown, so the
                            // target's new value is in place when the attack plays.
                            character.cHPNew = hpLeft;
                            // A mob already busy attacking applies the damage to the victim at
                            // once through TakeDamage; an idle one stores it in dame and plays
                            // AttackCharacter, which shows the hit later.
                            if (PlayerCharacter.k().mobMe.isBusyAttackSomeOne) {
                                character.TakeDamage(damage, 0, false, true);
                            } else {
                                PlayerCharacter.k().mobMe.dame = damage;
                                PlayerCharacter.k().mobMe.AttackCharacter(character);
                            }
                        }
                    } else {
                        mob = WorldScene.FindMobById(attackerId);
                        if (mob != null) {
                            // Same busy or idle split as above; the victim is PlayerCharacter.k()
                            // when its id matches, otherwise a character found by id.
                            if (victimId == PlayerCharacter.k().charID) {
                                PlayerCharacter.k().cHPNew = hpLeft;
                                if (mob.isBusyAttackSomeOne) {
                                    PlayerCharacter.k().TakeDamage(damage, 0, false, true);
                                } else {
                                    mob.dame = damage;
                                    mob.AttackCharacter(PlayerCharacter.k());
                                }
                            } else {
                                character = WorldScene.FindCharacterById(victimId);
                                if (character != null) {
                                    character.cHPNew = hpLeft;
                                    if (mob.isBusyAttackSomeOne) {
                                        character.TakeDamage(damage, 0, false, true);
                                    } else {
                                        mob.dame = damage;
                                        mob.AttackCharacter(character);
                                    }
                                }
                            }
                        }
                    }
                }
                if (action == 3) {
                    int ownerId = msg.GetPacket().ReadInt();
                    int mobId = msg.GetPacket().ReadInt();
                    int hp = msg.ReadInt();
                    int damage = msg.ReadInt();
                    // The owner is PlayerCharacter.k() when its id matches, else a character
                    // looked up by id; nothing happens when neither exists, though all four fields
                    // have been read.
                    if (PlayerCharacter.k().charID == ownerId) {
                        character = PlayerCharacter.k();
                    } else {
                        character = WorldScene.FindCharacterById(ownerId);
                    }
                    if (character != null) {
                        mob = WorldScene.FindMobById(mobId);
                        // The owner's mobMe attack is started before the target's hp is written.
                        if (character.mobMe != null) {
                            character.mobMe.AttackMob(mob);
                        }
                        if (mob != null) {
                            mob.hp = hp;
                            // Damage 0 puts the mob back at xFirst, yFirst and shows Text207 in
                            // the no-damage font; any other value shows the number above the mob,
                            // at y minus its height.
                            if (damage == 0) {
                                mob.x = mob.xFirst;
                                mob.y = mob.yFirst;
                                WorldScene.AddDamageText(AppSettings.Text207, mob.x, mob.y - mob.height, 0, -2, ColorCodes.noDamageFont);
                            } else {
                                WorldScene.AddDamageText(StringDecoder.DecodeWithExpiry("", 60393) + damage, mob.x, mob.y - mob.height, 0, -2, ColorCodes.damageFont);
                            }
                        }
                    }
                }
                if (action == 5) {
                    int charId = msg.GetPacket().ReadInt();
                    // The skill index is a byte passed to SkillDatabase.FindSkillById to pick the
                    // animation.
                    sbyte skillIndex = msg.GetPacket().ReadByte();
                    int mobId = msg.GetPacket().ReadInt();
                    int damage = msg.ReadInt();
                    int hp = msg.ReadInt();
                    if (charId == PlayerCharacter.k().charID) {
                        character = PlayerCharacter.k();
                    } else {
                        character = WorldScene.FindCharacterById(charId);
                    }
                    // A return rather than a break: a missing character or target ends handling of
                    // the whole message, skipping the second switch and the closing log; the
                    // finally still runs.
                    if (character == null) {
                        return;
                    }
                    // The value 2 bit of the tile type at the character's position picks paint
                    // mode 0; a tile without it picks mode 1. Example: tile type 6 has that bit
                    // and gives 0, tile type 4 gives 1.
                    if ((GameConfig.GetTileTypeAt(character.ScreenX, character.ScreenY) & 2) == 2) {
                        character.StartSkillPaint(SkillDatabase.FindSkillById(skillIndex), 0);
                    } else {
                        character.StartSkillPaint(SkillDatabase.FindSkillById(skillIndex), 1);
                    }
                    Mob target = WorldScene.FindMobById(mobId);
                    if (target == null) {
                        return;
                    }
                    // Turns the character toward the mob: at or left of the mob it gets cdir 1,
                    // right of it -1.
                    if (character.ScreenX <= target.x) {
                        character.cdir = 1;
                    } else {
                        character.cdir = -1;
                    }
                    // The mob becomes the character's focus and takes the server's hp value as it
                    // is.
                    character.mobFocus = target;
                    target.hp = hp;
                    UiManager.Log(StringDecoder.DecodeWithExpiry("", 57690), 2);
                    if (damage == 0) {
                        target.x = target.xFirst;
                        target.y = target.yFirst;
                        WorldScene.AddDamageText(AppSettings.Text207, target.x, target.y - target.height, 0, -2, ColorCodes.noDamageFont);
                    } else {
                        WorldScene.AddDamageText(StringDecoder.DecodeWithExpiry("", 60393) + damage, target.x, target.y - target.height, 0, -2, ColorCodes.damageFont);
                    }
                }
                if (action == 6) {
                    int ownerId = msg.GetPacket().ReadInt();
                    if (ownerId == PlayerCharacter.k().charID) {
                        // For PlayerCharacter.k() its mobMe starts dying; for another character
                        // this happens only if that character is found.
                        PlayerCharacter.k().mobMe.StartDying();
                    } else {
                        character = WorldScene.FindCharacterById(ownerId);
                        if (character != null) {
                            character.mobMe.StartDying();
                        }
                    }
                }
                if (action == 7) {
                    int ownerId = msg.GetPacket().ReadInt();
                    // Clears the owner's mobMe reference and removes from MobList the entries
                    // whose mobId equals the owner id.
                    if (ownerId == PlayerCharacter.k().charID) {
                        PlayerCharacter.k().mobMe = null;
                        for (int i = 0; i < WorldScene.MobList.c(); i++) {
                            if (((Mob)WorldScene.MobList.Get(i)).mobId == ownerId) {
                                WorldScene.MobList.RemoveAt(i);
                            }
                        }
                    } else {
                        character = WorldScene.FindCharacterById(ownerId);
                        for (int i = 0; i < WorldScene.MobList.c(); i++) {
                            if (((Mob)WorldScene.MobList.Get(i)).mobId == ownerId) {
                                WorldScene.MobList.RemoveAt(i);
                            }
                        }
                        if (character != null) {
                            character.mobMe = null;
                        }
                    }
                }
                break;
            }
            case -92: {
                // The byte is kept in Main.r and saved along with Canvas.zoomLevel; DeleteAll runs
                // first, so these two values are written after the stored data is wiped.
                Main.r = msg.GetPacket().ReadByte();
                StringUtil.DeleteAll();
                StringUtil.SaveInt(StringDecoder.DecodeWithExpiry("", 61877), Main.r);
                StringUtil.SaveInt(StringDecoder.DecodeWithExpiry("", 59893), Canvas.zoomLevel);
                // Dialog action 8885 is the same one shown for a failed file in the download
                // handler of command -74.
                UiManager.ShowOneButtonDialog(AppSettings.Text214, 8885, null);
                break;
            }
            case -91: {
                // Map and planet names are parallel arrays: entry i of each comes from the same
                // pair of strings.
                sbyte mapCount = msg.GetPacket().ReadByte();
                UiManager.bny.mapNames = new string[mapCount];
                UiManager.bny.planetNames = new string[mapCount];
                for (int i = 0; i < mapCount; i++) {
                    UiManager.bny.mapNames[i] = msg.GetPacket().ReadString();
                    UiManager.bny.planetNames[i] = msg.GetPacket().ReadString();
                }
                UiManager.bny.OpenMapList();
                UiManager.bny.Show();
                break;
            }
            case -90: {
                // State -1 clears isMask and isMonkey; any other value applies head, body, leg and
                // the monkey byte.
                sbyte state = msg.GetPacket().ReadByte();
                Logger.Log(StringDecoder.DecodeWithExpiry("", 63457) + state);
                // The character id is read for both states, so it always follows the state byte.
                int charId = msg.GetPacket().ReadInt();
                if (state != -1) {
                    short head = msg.GetPacket().ReadShort();
                    short body = msg.GetPacket().ReadShort();
                    short leg = msg.GetPacket().ReadShort();
                    sbyte monkey = msg.GetPacket().ReadByte();
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 62101) + monkey);
                    // For PlayerCharacter.k() a non-zero monkey value also clears isWaitMonkey and
                    // isLockMove; other characters only get isMask and isMonkey.
                    if (PlayerCharacter.k().charID == charId) {
                        PlayerCharacter.k().isMask = true;
                        PlayerCharacter.k().isMonkey = monkey;
                        if (PlayerCharacter.k().isMonkey != 0) {
                            PlayerCharacter.k().isWaitMonkey = false;
                            PlayerCharacter.k().isLockMove = false;
                        }
                    } else if (WorldScene.FindCharacterById(charId) != null) {
                        WorldScene.FindCharacterById(charId).isMask = true;
                        WorldScene.FindCharacterById(charId).isMonkey = monkey;
                    }
                    // -1 in a part field means keep that part; the other parts are still applied
                    // one by one.
                    if (head != -1) {
                        if (charId == PlayerCharacter.k().charID) {
                            PlayerCharacter.k().head = head;
                        } else if (WorldScene.FindCharacterById(charId) != null) {
                            WorldScene.FindCharacterById(charId).head = head;
                        }
                    }
                    if (body != -1) {
                        if (charId == PlayerCharacter.k().charID) {
                            PlayerCharacter.k().body = body;
                        } else if (WorldScene.FindCharacterById(charId) != null) {
                            WorldScene.FindCharacterById(charId).body = body;
                        }
                    }
                    if (leg != -1) {
                        if (charId == PlayerCharacter.k().charID) {
                            PlayerCharacter.k().LegId = leg;
                        } else if (WorldScene.FindCharacterById(charId) != null) {
                            WorldScene.FindCharacterById(charId).LegId = leg;
                        }
                    }
                }
                // Separate from the check above, but the two conditions cannot both hold, so only
                // one of the two blocks runs.
                if (state == -1) {
                    if (PlayerCharacter.k().charID == charId) {
                        PlayerCharacter.k().isMask = false;
                        PlayerCharacter.k().isMonkey = 0;
                    } else if (WorldScene.FindCharacterById(charId) != null) {
                        WorldScene.FindCharacterById(charId).isMask = false;
                        WorldScene.FindCharacterById(charId).isMonkey = 0;
                    }
                }
                break;
            }
            case -88: {
                UiManager.CloseDialog();
                UiManager.fi.Activate();
                break;
            }
            case -87: {
                Logger.Log(StringDecoder.DecodeWithExpiry("", 61653) + msg.GetPacket().Available() + StringDecoder.DecodeWithExpiry("", 57522));
                // Mark records the current position with a limit of 100000 bytes, ReadResourceData
                // parses from there, and Reset rewinds to that mark, so the same bytes are then
                // copied whole into data.
                msg.GetPacket().Mark(100000);
                this.ReadResourceData(msg.GetPacket(), true);
                msg.GetPacket().Reset();
                sbyte[] data = new sbyte[msg.GetPacket().Available()];
                msg.GetPacket().ReadAvailable(ref data);
                // Only WorldScene.ResourceVersion is saved, as a one-element byte array.
                sbyte[] version = new sbyte[] { WorldScene.ResourceVersion };
                StringUtil.SaveBytes(StringDecoder.DecodeWithExpiry("", 58894), version);
                // The pending flag is cleared before the versions are compared, so it is cleared
                // whether or not they match.
                NetworkState.isResourceDataPending = false;
                // All four server versions must equal the local ones; then part sets, menu, bar,
                // sky and key images load, the network is told the data is loaded and the method
                // returns, skipping the second switch. Any mismatch just breaks.
                if (WorldScene.ServerResourceVersion == WorldScene.ResourceVersion && WorldScene.ServerNpcMobVersion == WorldScene.NpcMobVersion && WorldScene.ServerSkillVersion == WorldScene.SkillVersion && WorldScene.ServerItemVersion == WorldScene.ItemVersion) {
                    Logger.Log(WorldScene.ServerResourceVersion + StringDecoder.DecodeWithExpiry("", 61795) + WorldScene.ServerNpcMobVersion + StringDecoder.DecodeWithExpiry("", 61795) + WorldScene.ServerSkillVersion + StringDecoder.DecodeWithExpiry("", 61795) + WorldScene.ServerItemVersion);
                    WorldScene.GetInstance().LoadPartSets();
                    WorldScene.GetInstance().LoadMenuImages();
                    WorldScene.GetInstance().LoadBarImages();
                    WorldScene.GetInstance().LoadSkyAndKeyImages();
                    Network.GetInstance().NotifyDataLoaded();
                    return;
                }
                break;
            }
            case -86: {
                // Trade sub-action: 0 focuses a character, 1 opens trade with a partner, 2 removes
                // one of my goods, 6 loads the partner's offer, 7 closes. Other values only log.
                sbyte action = msg.GetPacket().ReadByte();
                Logger.Log(StringDecoder.DecodeWithExpiry("", 58932) + action);
                if (action == 0) {
                    int charId = msg.GetPacket().ReadInt();
                    WorldScene.GetInstance().FocusCharacter(charId);
                }
                if (action == 1) {
                    int charId = msg.GetPacket().ReadInt();
                    PlayerCharacter partner = WorldScene.FindCharacterById(charId);
                    // If the partner is not in the scene the method returns before the panel opens
                    // and before the network call.
                    if (partner == null) {
                        return;
                    }
                    UiManager.bny.OpenTrade(partner);
                    UiManager.bny.Show();
                    Network.GetInstance().q(charId);
                }
                if (action == 2) {
                    sbyte itemIndex = msg.GetPacket().ReadByte();
                    // Removes the first entry of MyGoodsList whose indexUI equals the byte; the
                    // break stops after one removal, so the list is not walked after it changes.
                    for (int i = 0; i < UiManager.bny.MyGoodsList.c(); i++) {
                        ItemSlot item = (ItemSlot)UiManager.bny.MyGoodsList.Get(i);
                        if (item.indexUI == itemIndex) {
                            UiManager.bny.MyGoodsList.Remove(item);
                            break;
                        }
                    }
                }
                if (action == 6) {
                    // Both panels are locked and emptied before the new offer is read; secondPanel
                    // may be null and is checked each time.
                    UiManager.bny.isFriendLock = true;
                    if (UiManager.secondPanel != null) {
                        UiManager.secondPanel.isFriendLock = true;
                    }
                    UiManager.bny.vFriendGD.Clear();
                    if (UiManager.secondPanel != null) {
                        UiManager.secondPanel.vFriendGD.Clear();
                    }
                    // Money comes before the item count in the packet, though it is stored only
                    // after the items.
                    int money = msg.GetPacket().ReadInt();
                    sbyte count = msg.GetPacket().ReadByte();
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 59049) + count);
                    for (int i = 0; i < count; i++) {
                        ItemSlot item = new ItemSlot();
                        // Template id is a short and quantity a single signed byte in this packet,
                        // unlike the int quantities of bag and box packets.
                        item.template = ItemTable.GetTemplate(msg.GetPacket().ReadShort());
                        item.quantity = msg.GetPacket().ReadByte();
                        // Option count is unsigned, 0 to 255; 0 leaves itemOption null.
                        int optionCount = msg.GetPacket().ReadUnsignedByte();
                        if (optionCount != 0) {
                            item.itemOption = new ItemOption[optionCount];
                            for (int j = 0; j < item.itemOption.Length; j++) {
                                int optionId = msg.GetPacket().ReadUnsignedByte();
                                int param = msg.GetPacket().ReadUnsignedShort();
                                if (optionId != -1) {
                                    item.itemOption[j] = new ItemOption(optionId, param);
                                    // compare is recomputed after each option is stored, so the
                                    // last call sees every option of the item.
                                    item.compare = UiManager.bny.CompareWithEquipped(item);
                                }
                            }
                        }
                        // Items go to secondPanel when it exists, otherwise to the main panel; the
                        // money and refresh below follow the same choice.
                        if (UiManager.secondPanel != null) {
                            UiManager.secondPanel.vFriendGD.Add(item);
                        } else {
                            UiManager.bny.vFriendGD.Add(item);
                        }
                    }
                    if (UiManager.secondPanel != null) {
                        UiManager.secondPanel.RefreshList(false);
                        UiManager.secondPanel.friendMoneyGD = money;
                    } else {
                        UiManager.bny.friendMoneyGD = money;
                        // The main panel refreshes only when its current tab is 2; otherwise the
                        // new list shows the next time it is drawn.
                        if (UiManager.bny.currentTabIndex == 2) {
                            UiManager.bny.RefreshList(false);
                        }
                    }
                }
                if (action == 7) {
                    // Hides the menu and closes the panel only if it is showing.
                    MenuUI.Hide();
                    if (UiManager.bny.isShow) {
                        UiManager.bny.CloseForType();
                    }
                }
                break;
            }
            case -85: {
                Logger.Log(StringDecoder.DecodeWithExpiry("", 60888));
                // Captcha sub-action: 0 loads the image and answer, 1 sets CaptchaState.s, 2 sets
                // CaptchaState.m and puts cmdFocus back as the right command.
                sbyte action = msg.GetPacket().ReadByte();
                if (action == 0) {
                    // Image length is an unsigned short, so up to 65535 bytes, and exactly that
                    // many are read before the string that follows.
                    int length = msg.GetPacket().ReadUnsignedShort();
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 61101) + length);
                    sbyte[] data = new sbyte[length];
                    msg.GetPacket().ReadBytes(ref data, 0, length);
                    WorldScene.CaptchaImage = ByteBlock.CreateImage(data, 0, length);
                    WorldScene.GetInstance().keyInput = StringDecoder.DecodeWithExpiry("", 60995);
                    WorldScene.GetInstance().strCapcha = msg.GetPacket().ReadString();
                    // keyCapcha gets one slot per character of strCapcha, so a five-character
                    // string gives five slots.
                    WorldScene.GetInstance().keyCapcha = new int[WorldScene.GetInstance().strCapcha.Length];
                    WorldScene.GetInstance().mobCapcha = new Mob();
                    // right is cleared here and set back to cmdFocus by action 2.
                    WorldScene.GetInstance().right = null;
                }
                if (action == 1) {
                    CaptchaState.s = true;
                }
                if (action == 2) {
                    CaptchaState.m = true;
                    WorldScene.GetInstance().right = WorldScene.GetInstance().cmdFocus;
                }
                break;
            }
            case -112: {
                sbyte action = msg.GetPacket().ReadByte();
                if (action == 0) {
                    sbyte index = msg.GetPacket().ReadByte();
                    // Action 0 sends the mob at the byte index back to its start; action 1 reads a
                    // short and moves its home there.
                    WorldScene.GetMobByIndex(index).ReturnToStart();
                }
                if (action == 1) {
                    sbyte index = msg.GetPacket().ReadByte();
                    WorldScene.GetMobByIndex(index).MoveHomeTo(msg.GetPacket().ReadShort());
                }
                break;
            }
            case -84: {
                // Unsigned index; if MobList.Get throws, the empty catch leaves mob null and the
                // maxHp int stays unread.
                int index = msg.GetPacket().ReadUnsignedByte();
                Mob mob = null;
                try {
                    mob = (Mob)WorldScene.MobList.Get(index);
                } catch (Exception) {
                }
                if (mob != null) {
                    mob.maxHp = msg.GetPacket().ReadInt();
                }
                break;
            }
            case -83: {
                sbyte action = msg.GetPacket().ReadByte();
                if (action == 0) {
                    // Fields in order: map, background, zone, caller id, a string that is skipped,
                    // x, y, and a byte that sets isRongNamek when it is 1.
                    int mapId = msg.GetPacket().ReadShort();
                    int bgId = msg.GetPacket().ReadShort();
                    int zoneId = msg.GetPacket().ReadUnsignedByte();
                    int charId = msg.GetPacket().ReadInt();
                    // Read only to move past it.
                    msg.GetPacket().ReadString();
                    int x = msg.GetPacket().ReadShort();
                    int y = msg.GetPacket().ReadShort();
                    sbyte isNamek = msg.GetPacket().ReadByte();
                    WorldScene.GetInstance().isRongNamek = isNamek == 1;
                    WorldScene.GetInstance().xR = x;
                    WorldScene.GetInstance().yR = y;
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 59123) + x + StringDecoder.DecodeWithExpiry("", 58003) + y + StringDecoder.DecodeWithExpiry("", 61632));
                    // Three cases: the caller is PlayerCharacter.k(), which closes the panel and
                    // starts the call with true; GameConfig.ba and bc equal this map and zone,
                    // which starts it with false; otherwise ShowDragon runs only when
                    // Canvas.zoomLevel is above 1.
                    if (PlayerCharacter.k().charID == charId) {
                        UiManager.bny.CloseAndReset();
                        WorldScene.GetInstance().StartDragonCall(true);
                    } else if (GameConfig.ba == mapId && GameConfig.bc == zoneId) {
                        WorldScene.GetInstance().StartDragonCall(false);
                    } else if (Canvas.zoomLevel > 1) {
                        WorldScene.GetInstance().ShowDragon();
                    }
                    // Map, background and zone are stored in every case so action 1 can compare
                    // against them.
                    WorldScene.GetInstance().mapRID = mapId;
                    WorldScene.GetInstance().bgRID = bgId;
                    WorldScene.GetInstance().zoneRID = zoneId;
                }
                if (action == 1) {
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 60105) + WorldScene.GetInstance().mapRID + StringDecoder.DecodeWithExpiry("", 58568) + WorldScene.GetInstance().zoneRID);
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 58199) + GameConfig.ba + StringDecoder.DecodeWithExpiry("", 57741) + GameConfig.bc);
                    // Action 1 ends the call only when GameConfig.ba and bc match the stored map
                    // and zone; elsewhere it only clears isRongThanXuatHien and isRongNamek.
                    if (GameConfig.ba == WorldScene.GetInstance().mapRID && GameConfig.bc == WorldScene.GetInstance().zoneRID) {
                        WorldScene.GetInstance().EndDragonCall();
                    } else {
                        WorldScene.GetInstance().isRongThanXuatHien = false;
                        if (WorldScene.GetInstance().isRongNamek) {
                            WorldScene.GetInstance().isRongNamek = false;
                        }
                    }
                }
                break;
            }
            case -82: {
                // Builds two jagged tables indexed [group][entry]: tileTypeFlags holds one int per
                // entry and tileIdsByType holds that entry's list of byte values.
                sbyte groupCount = msg.GetPacket().ReadByte();
                GameConfig.tileIdsByType = new int[groupCount][][];
                GameConfig.tileTypeFlags = new int[groupCount][];
                for (int i = 0; i < groupCount; i++) {
                    sbyte count = msg.GetPacket().ReadByte();
                    GameConfig.tileTypeFlags[i] = new int[count];
                    GameConfig.tileIdsByType[i] = new int[count][];
                    for (int j = 0; j < count; j++) {
                        GameConfig.tileTypeFlags[i][j] = msg.GetPacket().ReadInt();
                        sbyte valueCount = msg.GetPacket().ReadByte();
                        GameConfig.tileIdsByType[i][j] = new int[valueCount];
                        for (int k = 0; k < valueCount; k++) {
                            // Each value is a signed byte widened to int, so a sent value above
                            // 127 arrives negative.
                            GameConfig.tileIdsByType[i][j][k] = msg.GetPacket().ReadByte();
                        }
                    }
                }
                break;
            }
            case -81: {
                sbyte action = msg.GetPacket().ReadByte();
                // Combine sub-action: 0 opens the panel with wrapped text, 1 marks selected bag
                // items, 2 to 6 set a result state; actions above 1 also locate an NPC first.
                if (action == 0) {
                    string info = msg.GetPacket().ReadString();
                    string topInfo = msg.GetPacket().ReadString();
                    UiManager.bny.OpenCombine();
                    // Both strings are wrapped to PanelWindow.panelWidth, each with its own font,
                    // after OpenCombine has run.
                    UiManager.bny.combineInfo = ColorCodes.combineInfoFont.WrapText(info, PanelWindow.panelWidth);
                    UiManager.bny.combineTopInfo = ColorCodes.af.WrapText(topInfo, PanelWindow.panelWidth);
                    UiManager.bny.Show();
                }
                if (action == 1) {
                    // The combine list is rebuilt: each indexUI received is matched against every
                    // non-null bag slot, and each match is flagged isSelect and added.
                    UiManager.bny.vItemCombine.Clear();
                    sbyte count = msg.GetPacket().ReadByte();
                    for (int i = 0; i < count; i++) {
                        sbyte indexUI = msg.GetPacket().ReadByte();
                        for (int j = 0; j < PlayerCharacter.k().arrItemBag.Length; j++) {
                            ItemSlot item = PlayerCharacter.k().arrItemBag[j];
                            if (item != null && item.indexUI == indexUI) {
                                item.isSelect = true;
                                UiManager.bny.vItemCombine.Add(item);
                            }
                        }
                    }
                    if (UiManager.bny.isShow) {
                        UiManager.bny.RefreshCombineList();
                    }
                }
                // For any action above 1, the first NPC with template 21 gives the panel's xS and
                // yS as its position minus the camera, e.g. ScreenX 300 with CameraX 120 gives xS
                // 180.
                if (action > 1) {
                    int npcTemplateId = 21;
                    for (int i = 0; i < WorldScene.NpcList.c(); i++) {
                        Npc npc = (Npc)WorldScene.NpcList.Get(i);
                        if (npc.template.npcTemplateId == npcTemplateId) {
                            UiManager.bny.xS = npc.ScreenX - WorldScene.CameraX;
                            UiManager.bny.yS = npc.ScreenY - WorldScene.CameraY;
                            UiManager.bny.idNPC = npcTemplateId;
                            break;
                        }
                    }
                }
                // Actions 2 and 3 differ only in combineSuccess; 4 and 5 take one icon id and pick
                // state 1 or 2; 6 takes two icons and picks state 3.
                if (action == 2) {
                    UiManager.bny.combineSuccess = 0;
                    UiManager.bny.SetCombineState(0);
                }
                if (action == 3) {
                    UiManager.bny.combineSuccess = 1;
                    UiManager.bny.SetCombineState(0);
                }
                if (action == 4) {
                    short iconId = msg.GetPacket().ReadShort();
                    UiManager.bny.iconID3 = iconId;
                    UiManager.bny.combineSuccess = 0;
                    UiManager.bny.SetCombineState(1);
                }
                if (action == 5) {
                    short iconId = msg.GetPacket().ReadShort();
                    UiManager.bny.iconID3 = iconId;
                    UiManager.bny.combineSuccess = 0;
                    UiManager.bny.SetCombineState(2);
                }
                if (action == 6) {
                    short firstIcon = msg.GetPacket().ReadShort();
                    short thirdIcon = msg.GetPacket().ReadShort();
                    UiManager.bny.combineSuccess = 0;
                    UiManager.bny.SetCombineState(3);
                    UiManager.bny.iconID1 = firstIcon;
                    UiManager.bny.iconID3 = thirdIcon;
                }
                break;
            }
            case -80: {
                sbyte action = msg.GetPacket().ReadByte();
                // Friend sub-action: 0 reloads the list, 3 updates one entry's online flag, 2
                // removes one entry.
                MenuUI.Hide();
                if (action == 0) {
                    UiManager.bny.vFriend.Clear();
                    // Each friend is id, head, body, leg, bag as unsigned byte, name, online flag,
                    // then a text shown after Text229 and a decoded joiner.
                    int count = msg.GetPacket().ReadUnsignedByte();
                    for (int i = 0; i < count; i++) {
                        PlayerCharacter friendChar = new PlayerCharacter();
                        friendChar.charID = msg.GetPacket().ReadInt();
                        friendChar.head = msg.GetPacket().ReadShort();
                        friendChar.body = msg.GetPacket().ReadShort();
                        friendChar.LegId = msg.GetPacket().ReadShort();
                        friendChar.BagId = msg.GetPacket().ReadUnsignedByte();
                        friendChar.cName = msg.GetPacket().ReadString();
                        bool online = msg.GetPacket().ReadBool();
                        // This ReadString runs after the online ReadBool, matching the order of
                        // the entry.
                        ContactEntry friend = new ContactEntry(AppSettings.Text229 + StringDecoder.DecodeWithExpiry("", 57606) + msg.GetPacket().ReadString());
                        friend.charInfo = friendChar;
                        friend.isOnline = online;
                        UiManager.bny.vFriend.Add(friend);
                    }
                    UiManager.bny.OpenFriendList();
                    UiManager.bny.Show();
                }
                if (action == 3) {
                    EffectList friends = UiManager.bny.vFriend;
                    int charId = msg.GetPacket().ReadInt();
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 61832) + charId);
                    for (int i = 0; i < friends.c(); i++) {
                        ContactEntry friend = (ContactEntry)friends.Get(i);
                        if (friend.charInfo != null && friend.charInfo.charID == charId) {
                            Logger.Log(StringDecoder.DecodeWithExpiry("", 58224) + friend.isOnline);
                            // The new online flag is read only when the friend is found; with no
                            // match the byte stays unread.
                            friend.isOnline = msg.GetPacket().ReadBool();
                            break;
                        }
                    }
                }
                if (action == 2) {
                    EffectList friends = UiManager.bny.vFriend;
                    int charId = msg.GetPacket().ReadInt();
                    for (int i = 0; i < friends.c(); i++) {
                        ContactEntry friend = (ContactEntry)friends.Get(i);
                        if (friend.charInfo != null && friend.charInfo.charID == charId) {
                            // Removes the first match and stops; the list is redrawn only if the
                            // panel is showing.
                            friends.Remove(friend);
                            break;
                        }
                    }
                    if (UiManager.bny.isShow) {
                        UiManager.bny.RefreshFriendList();
                    }
                }
                break;
            }
            case -99: {
                MenuUI.Hide();
                sbyte action = msg.GetPacket().ReadByte();
                if (action == 0) {
                    UiManager.bny.vEnemy.Clear();
                    // Enemy entries differ from friend entries: bag is a short and the text comes
                    // before the online flag.
                    int count = msg.GetPacket().ReadUnsignedByte();
                    for (int i = 0; i < count; i++) {
                        PlayerCharacter enemyChar = new PlayerCharacter();
                        enemyChar.charID = msg.GetPacket().ReadInt();
                        enemyChar.head = msg.GetPacket().ReadShort();
                        enemyChar.body = msg.GetPacket().ReadShort();
                        enemyChar.LegId = msg.GetPacket().ReadShort();
                        enemyChar.BagId = msg.GetPacket().ReadShort();
                        enemyChar.cName = msg.GetPacket().ReadString();
                        ContactEntry enemy = new ContactEntry(msg.GetPacket().ReadString());
                        bool online = msg.GetPacket().ReadBool();
                        enemy.charInfo = enemyChar;
                        enemy.isOnline = online;
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 60892) + online);
                        UiManager.bny.vEnemy.Add(enemy);
                    }
                    UiManager.bny.OpenEnemyList();
                    UiManager.bny.Show();
                }
                break;
            }
            case -79: {
                MenuUI.Hide();
                // The first int is skipped. If charMenu is null the method returns, leaving power
                // and level unread.
                msg.GetPacket().ReadInt();
                PlayerCharacter shown = UiManager.bny.charMenu;
                if (shown == null) {
                    return;
                }
                shown.cPower = msg.GetPacket().ReadLong();
                shown.currStrLevel = msg.GetPacket().ReadString();
                break;
            }
            case -93: {
                short count = msg.GetPacket().ReadShort();
                // One size-check byte per background image id; count is a short.
                BackgroundItem.sizeChecks = new sbyte[count];
                for (int i = 0; i < count; i++) {
                    BackgroundItem.sizeChecks[i] = msg.GetPacket().ReadByte();
                }
                break;
            }
            case -77: {
                short count = msg.GetPacket().ReadShort();
                // SmallImages.images is replaced by a new empty array of the same count, so images
                // loaded before are no longer held there.
                SmallImages.sizeChecks = new sbyte[count];
                SmallImages.count = count;
                SmallImages.images = new SmallImage[count];
                for (int i = 0; i < count; i++) {
                    SmallImages.sizeChecks[i] = msg.GetPacket().ReadByte();
                }
                break;
            }
            case -76: {
                sbyte action = msg.GetPacket().ReadByte();
                // Achievement sub-action: 0 loads and opens the list, 1 marks one entry as
                // received.
                if (action == 0) {
                    sbyte count = msg.GetPacket().ReadByte();
                    // A count of zero or less returns before the array or panel is touched,
                    // keeping the old list.
                    if (count <= 0) {
                        return;
                    }
                    PlayerCharacter.k().arrArchive = new Achievement[count];
                    for (int i = 0; i < count; i++) {
                        PlayerCharacter.k().arrArchive[i] = new Achievement();
                        // info1 is prefixed with a 1-based number and a decoded joiner, so the
                        // third entry starts with 3.
                        PlayerCharacter.k().arrArchive[i].info1 = (i + 1) + StringDecoder.DecodeWithExpiry("", 58285) + msg.GetPacket().ReadString();
                        PlayerCharacter.k().arrArchive[i].info2 = msg.GetPacket().ReadString();
                        PlayerCharacter.k().arrArchive[i].money = msg.GetPacket().ReadShort();
                        PlayerCharacter.k().arrArchive[i].isFinish = msg.GetPacket().ReadBool();
                        PlayerCharacter.k().arrArchive[i].isRecieve = msg.GetPacket().ReadBool();
                    }
                    UiManager.bny.OpenArchive();
                    UiManager.bny.Show();
                } else if (action == 1) {
                    // Unsigned index; one past the end of arrArchive throws
                    // IndexOutOfRangeException into the outer catch.
                    int index = msg.GetPacket().ReadUnsignedByte();
                    if (PlayerCharacter.k().arrArchive[index] != null) {
                        PlayerCharacter.k().arrArchive[index].isRecieve = true;
                    }
                }
                break;
            }
            case -74: {
                // When fu.tx is set the method returns without reading anything.
                if (fu.tx) {
                    return;
                }
                // Without high graphics the download is not handled: ResourceUpdate(3, null) is
                // sent, the image caches are reset and a new NetworkState is activated as the
                // login scene, then the method returns.
                if (!UiManager.IsHighGraphics()) {
                    Network.GetInstance().ResourceUpdate(3, null);
                    SmallImages.Reset();
                    ResourceImageCache.images = null;
                    // NetworkState.oz is set when either stored string exists; this happens before
                    // the new NetworkState is built.
                    if (StringUtil.LoadString(StringDecoder.DecodeWithExpiry("", 61420)) != null || StringUtil.LoadString(StringDecoder.DecodeWithExpiry("", 63550) + fu.uc) != null) {
                        NetworkState.oz = true;
                    }
                    UiManager.loginScene = new NetworkState();
                    UiManager.loginScene.Activate();
                    return;
                }
                // Download sub-action: 0 compares versions, 1 receives the file total, 2 stores
                // one file, 3 finishes.
                sbyte action = msg.GetPacket().ReadByte();
                Logger.Log(StringDecoder.DecodeWithExpiry("", 60968) + action);
                if (action == 0) {
                    int version = msg.GetPacket().ReadInt();
                    string saved = StringUtil.LoadString(StringDecoder.DecodeWithExpiry("", 58563));
                    // A missing or empty stored version counts as -1 and triggers a download; text
                    // that int.Parse cannot read throws into the outer catch.
                    int savedVersion = saved == null || saved == string.Empty ? -1 : int.Parse(saved);
                    if (savedVersion == -1 || savedVersion != version) {
                        fu.isUpToDate = false;
                        UiManager.fi.StartDownload();
                    } else {
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 61659));
                        SmallImages.Reset();
                        ResourceImageCache.images = null;
                        fu.isUpToDate = true;
                        // UiManager.fi.Activate runs only when UiManager.bnw is not the login
                        // scene.
                        if (UiManager.bnw != UiManager.loginScene) {
                            UiManager.fi.Activate();
                        }
                    }
                }
                if (action == 1) {
                    fu.statusText = AppSettings.Text85;
                    short total = msg.GetPacket().ReadShort();
                    // fu.totalFiles is the divisor of the progress percentage in action 2.
                    fu.totalFiles = total;
                    Network.GetInstance().ResourceUpdate(2, null);
                }
                if (action == 2) {
                    try {
                        IsAutoSync = true;
                        UiManager.CloseDialog();
                        fu.receivedFiles++;
                        // Integer percentage from the running count, e.g. 3 of 8 files gives 37.
                        // If totalFiles is 0 the division throws and the catch below shows the
                        // Text87 dialog.
                        fu.downloadPercent = fu.receivedFiles * 100 / fu.totalFiles;
                        string path = msg.GetPacket().ReadString();
                        // Only the last segment of the split path is kept; the stored name is a
                        // decoded prefix, the zoom level and that segment.
                        string[] parts = Logger.Split(path, StringDecoder.DecodeWithExpiry("", 58604), 0);
                        string baseName = parts[parts.Length - 1];
                        string fileName = StringDecoder.DecodeWithExpiry("", 57641) + Canvas.zoomLevel + baseName;
                        int length = msg.GetPacket().ReadInt();
                        sbyte[] data = new sbyte[length];
                        msg.GetPacket().ReadBytes(ref data, 0, length);
                        // The file is written only when the last segment has no slash or backslash
                        // and is not ..; its bytes are read either way, so the stream stays in
                        // step.
                        if (baseName.IndexOf('/') < 0 && baseName.IndexOf('\\') < 0 && baseName != "..") {
                            StringUtil.SaveBytes(fileName, data);
                        }
                    } catch (Exception) {
                        UiManager.ShowOneButtonDialog(AppSettings.Text87, 8885, null);
                    }
                }
                if (action == 3) {
                    // IsAutoSync, set in action 2, is cleared; the version is saved as text under
                    // the same key action 0 reads.
                    IsAutoSync = false;
                    int version = msg.GetPacket().ReadInt();
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 61671) + version);
                    StringUtil.SaveString(StringDecoder.DecodeWithExpiry("", 58563), version + string.Empty);
                    Network.GetInstance().ResourceUpdate(3, null);
                    UiManager.CloseDialog();
                    ResourceImageCache.images = null;
                    SmallImages.Reset();
                    // Caches are cleared and effects reset after the version is saved, and fu is
                    // marked complete and up to date.
                    Clock.RequestUnload();
                    fu.isDownloadComplete = true;
                    fu.isUpToDate = true;
                    WorldScene.GetInstance().ResetEffects();
                    if (UiManager.bnw != UiManager.loginScene) {
                        UiManager.fi.Activate();
                    }
                }
                break;
            }
            case -43: {
                // Type, two bytes and text are read in that order; the call then passes the text
                // before the two bytes.
                sbyte type = msg.GetPacket().ReadByte();
                sbyte first = msg.GetPacket().ReadByte();
                sbyte second = msg.GetPacket().ReadByte();
                string text = msg.GetPacket().ReadString();
                UiManager.bny.ShowDetailText(type, text, first, second);
                break;
            }
            case -59: {
                sbyte type = msg.GetPacket().ReadByte();
                // Arguments are read left to right: both ints, then the string; type was read
                // before them.
                WorldScene.GetInstance().AddNotice(msg.GetPacket().ReadInt(), msg.GetPacket().ReadInt(), msg.GetPacket().ReadString(), type);
                break;
            }
            case -62: {
                // Updates image ids of an existing ClanImage only; with an unknown id or a count
                // of 0 no ids are read.
                int id = msg.GetPacket().ReadUnsignedByte();
                sbyte count = msg.GetPacket().ReadByte();
                if (count > 0) {
                    ClanImage part = ClanImage.FindById((sbyte)id);
                    if (part != null) {
                        part.idImage = new short[count];
                        for (int i = 0; i < count; i++) {
                            part.idImage[i] = msg.GetPacket().ReadShort();
                            // Only positive ids are queued, as strings, in SmallImages.loadQueue.
                            if (part.idImage[i] > 0) {
                                SmallImages.loadQueue.Add(part.idImage[i] + string.Empty);
                            }
                        }
                    }
                }
                break;
            }
            case -65: {
                Logger.Log(StringDecoder.DecodeWithExpiry("", 58903));
                MenuUI.Hide();
                int charId = msg.GetPacket().ReadInt();
                sbyte type = msg.GetPacket().ReadByte();
                // Type 0 does nothing. For PlayerCharacter.k(), ReadyCountdown becomes 500, or 50
                // for type 2, which also makes the character invisible.
                if (type != 0) {
                    if (PlayerCharacter.k().charID == charId) {
                        IsReady = true;
                        WorldScene.ReadyCountdown = 500;
                        WorldScene.GetInstance().center = null;
                        if (type == 0 || type == 1 || type == 3) {
                            // The teleporter's last argument is the type itself, except type 1,
                            // which passes the character's gender, so a gender-1 character with
                            // type 1 passes 1 and with type 3 passes 3.
                            Teleporter teleporter = new Teleporter(PlayerCharacter.k().ScreenX, PlayerCharacter.k().ScreenY, PlayerCharacter.k().head, PlayerCharacter.k().cdir, 0, true, type != 1 ? type : PlayerCharacter.k().cgender);
                            Teleporter.Recycle(teleporter);
                        }
                        if (type == 2) {
                            WorldScene.ReadyCountdown = 50;
                            PlayerCharacter.k().BecomeInvisible();
                        }
                    } else {
                        PlayerCharacter other = WorldScene.FindCharacterById(charId);
                        if (type == 0 || type == 1 || type == 3) {
                            if (other != null) {
                                // Another character gets isUsePlane and a teleporter tagged with
                                // its id; a character not in the scene is skipped.
                                other.isUsePlane = true;
                                Teleporter teleporter = new Teleporter(other.ScreenX, other.ScreenY, other.head, other.cdir, 0, false, type != 1 ? type : other.cgender);
                                teleporter.id = charId;
                                Teleporter.Recycle(teleporter);
                            }
                        }
                        if (type == 2 && other != null) {
                            other.BecomeInvisible();
                        }
                    }
                }
                break;
            }
            case -64: {
                int charId = msg.GetPacket().ReadInt();
                // Bag id is an unsigned byte, stored on PlayerCharacter.k() or on a character
                // found by id.
                int bagId = msg.GetPacket().ReadUnsignedByte();
                if (charId == PlayerCharacter.k().charID) {
                    PlayerCharacter.k().BagId = bagId;
                } else if (WorldScene.FindCharacterById(charId) != null) {
                    WorldScene.FindCharacterById(charId).BagId = bagId;
                }
                break;
            }
            case -63: {
                Logger.Log(StringDecoder.DecodeWithExpiry("", 58971));
                int id = msg.GetPacket().ReadUnsignedByte();
                sbyte count = msg.GetPacket().ReadByte();
                // A new ClanImage is built but stored in knownById only when count is positive,
                // keyed by the id as a string; with count 0 it is discarded.
                ClanImage part = new ClanImage();
                part.ID = id;
                if (count > 0) {
                    part.idImage = new short[count];
                    for (int i = 0; i < count; i++) {
                        part.idImage[i] = msg.GetPacket().ReadShort();
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 61997) + id + StringDecoder.DecodeWithExpiry("", 62843) + part.idImage[i]);
                    }
                    ClanImage.knownById.Put(id + string.Empty, part);
                }
                break;
            }
            case -57: {
                string text = msg.GetPacket().ReadString();
                int first = msg.GetPacket().ReadInt();
                int second = msg.GetPacket().ReadInt();
                WorldScene.GetInstance().ShowYesNoPopup(text, first, second);
                break;
            }
            case -51: {
                MenuUI.Hide();
                this.ReadChatEntry(msg, 0);
                // The clan list refreshes only while the panel is in message mode with type 5.
                if (UiManager.bny.isMessage && UiManager.bny.type == 5) {
                    UiManager.bny.RefreshClanList();
                }
                break;
            }
            case -53: {
                Logger.Log(StringDecoder.DecodeWithExpiry("", 57759));
                MenuUI.Hide();
                int clanId = msg.GetPacket().ReadInt();
                Logger.Log(StringDecoder.DecodeWithExpiry("", 59703) + clanId);
                // Clan id -1 means no clan: the clan is cleared, TimedClanEntry entries and both
                // member lists emptied, the view reset only when WorldScene is the current screen,
                // and the method returns.
                if (clanId == -1) {
                    PlayerCharacter.k().clan = null;
                    TimedClanEntry.entries.Clear();
                    if (UiManager.bny.member != null) {
                        UiManager.bny.member.Clear();
                    }
                    if (UiManager.bny.myMember != null) {
                        UiManager.bny.myMember.Clear();
                    }
                    if (UiManager.bnw == WorldScene.GetInstance()) {
                        UiManager.bny.ResetClanView();
                    }
                    return;
                }
                UiManager.bny.tabIcon = null;
                // An existing ClanInfo object is reused and overwritten field by field.
                if (PlayerCharacter.k().clan == null) {
                    PlayerCharacter.k().clan = new ClanInfo();
                }
                PlayerCharacter.k().clan.ID = clanId;
                PlayerCharacter.k().clan.name = msg.GetPacket().ReadString();
                PlayerCharacter.k().clan.slogan = msg.GetPacket().ReadString();
                PlayerCharacter.k().clan.imgID = msg.GetPacket().ReadUnsignedByte();
                PlayerCharacter.k().clan.powerPoint = msg.GetPacket().ReadString();
                PlayerCharacter.k().clan.leaderName = msg.GetPacket().ReadString();
                // currMember, unsigned, is also the number of member records read below, so it has
                // to match the records sent.
                PlayerCharacter.k().clan.currMember = msg.GetPacket().ReadUnsignedByte();
                PlayerCharacter.k().clan.maxMember = msg.GetPacket().ReadUnsignedByte();
                PlayerCharacter.k().role = msg.GetPacket().ReadByte();
                PlayerCharacter.k().clan.clanPoint = msg.GetPacket().ReadInt();
                PlayerCharacter.k().clan.level = msg.GetPacket().ReadByte();
                // myMember becomes a new list on each load, replacing the old one.
                UiManager.bny.myMember = new EffectList();
                for (int i = 0; i < PlayerCharacter.k().clan.currMember; i++) {
                    ClanMember member = new ClanMember();
                    member.ID = msg.GetPacket().ReadInt();
                    member.head = msg.GetPacket().ReadShort();
                    member.leg = msg.GetPacket().ReadShort();
                    member.body = msg.GetPacket().ReadShort();
                    member.name = msg.GetPacket().ReadString();
                    member.role = msg.GetPacket().ReadByte();
                    member.powerPoint = msg.GetPacket().ReadString();
                    member.donate = msg.GetPacket().ReadInt();
                    member.receive_donate = msg.GetPacket().ReadInt();
                    member.clanPoint = msg.GetPacket().ReadInt();
                    member.curClanPoint = msg.GetPacket().ReadInt();
                    // The join time int is formatted at read time, so only the formatted value is
                    // kept.
                    member.joinTime = Format.FormatDateTime(msg.GetPacket().ReadInt());
                    UiManager.bny.myMember.Add(member);
                }
                // Unsigned count of chat entries, each read by ReadChatEntry with -1.
                int messageCount = msg.GetPacket().ReadUnsignedByte();
                for (int i = 0; i < messageCount; i++) {
                    this.ReadChatEntry(msg, -1);
                }
                // The clan view resets only if the panel is in search, member or message mode.
                if (UiManager.bny.isSearchClan || UiManager.bny.isViewMember || UiManager.bny.isMessage) {
                    UiManager.bny.ResetClanView();
                }
                break;
            }
            case -52: {
                sbyte action = msg.GetPacket().ReadByte();
                // Member sub-action: 0 appends one member, 1 removes one by index, 2 replaces one
                // by id. These records have no curClanPoint field, unlike those of command -53.
                if (action == 0) {
                    ClanMember member = new ClanMember();
                    member.ID = msg.GetPacket().ReadInt();
                    member.head = msg.GetPacket().ReadShort();
                    member.leg = msg.GetPacket().ReadShort();
                    member.body = msg.GetPacket().ReadShort();
                    member.name = msg.GetPacket().ReadString();
                    member.role = msg.GetPacket().ReadByte();
                    member.powerPoint = msg.GetPacket().ReadString();
                    member.donate = msg.GetPacket().ReadInt();
                    member.receive_donate = msg.GetPacket().ReadInt();
                    member.clanPoint = msg.GetPacket().ReadInt();
                    member.joinTime = Format.FormatDateTime(msg.GetPacket().ReadInt());
                    // Creates the list if it is missing, so an add can arrive before any full clan
                    // load.
                    if (UiManager.bny.myMember == null) {
                        UiManager.bny.myMember = new EffectList();
                    }
                    UiManager.bny.myMember.Add(member);
                    UiManager.bny.RefreshClanList();
                }
                if (action == 1) {
                    // Removal is by signed byte position, and currentListLength drops by one to
                    // match.
                    UiManager.bny.myMember.RemoveAt(msg.GetPacket().ReadByte());
                    UiManager.bny.currentListLength--;
                    UiManager.bny.RefreshClanList();
                }
                if (action == 2) {
                    ClanMember updated = new ClanMember();
                    updated.ID = msg.GetPacket().ReadInt();
                    updated.head = msg.GetPacket().ReadShort();
                    updated.leg = msg.GetPacket().ReadShort();
                    updated.body = msg.GetPacket().ReadShort();
                    updated.name = msg.GetPacket().ReadString();
                    updated.role = msg.GetPacket().ReadByte();
                    updated.powerPoint = msg.GetPacket().ReadString();
                    updated.donate = msg.GetPacket().ReadInt();
                    updated.receive_donate = msg.GetPacket().ReadInt();
                    updated.clanPoint = msg.GetPacket().ReadInt();
                    updated.joinTime = Format.FormatDateTime(msg.GetPacket().ReadInt());
                    // The replacement is inserted at the same position i; if its id is
                    // PlayerCharacter.k()'s, that role is updated too. The return skips the second
                    // switch.
                    for (int i = 0; i < UiManager.bny.myMember.c(); i++) {
                        ClanMember old = (ClanMember)UiManager.bny.myMember.Get(i);
                        if (old.ID == updated.ID) {
                            if (PlayerCharacter.k().charID == updated.ID) {
                                PlayerCharacter.k().role = updated.role;
                            }
                            UiManager.bny.myMember.Remove(old);
                            UiManager.bny.myMember.Insert(updated, i);
                            return;
                        }
                    }
                }
                break;
            }
            case -50: {
                MenuUI.Hide();
                // Member view of a clan: a fresh list, then the panel switches to member mode and
                // opens on tab 5.
                UiManager.bny.member = new EffectList();
                sbyte count = msg.GetPacket().ReadByte();
                for (int i = 0; i < count; i++) {
                    ClanMember member = new ClanMember();
                    member.ID = msg.GetPacket().ReadInt();
                    member.head = msg.GetPacket().ReadShort();
                    member.leg = msg.GetPacket().ReadShort();
                    member.body = msg.GetPacket().ReadShort();
                    member.name = msg.GetPacket().ReadString();
                    member.role = msg.GetPacket().ReadByte();
                    member.powerPoint = msg.GetPacket().ReadString();
                    member.donate = msg.GetPacket().ReadInt();
                    member.receive_donate = msg.GetPacket().ReadInt();
                    member.clanPoint = msg.GetPacket().ReadInt();
                    member.joinTime = Format.FormatDateTime(msg.GetPacket().ReadInt());
                    UiManager.bny.member.Add(member);
                }
                UiManager.bny.isViewMember = true;
                UiManager.bny.isSearchClan = false;
                UiManager.bny.isMessage = false;
                // The list length counts two rows beyond the members, e.g. 8 members give 10.
                UiManager.bny.currentListLength = UiManager.bny.member.c() + 2;
                UiManager.bny.RefreshClanList();
                UiManager.bny.Open(5);
                UiManager.bny.Show();
                break;
            }
            case -47: {
                MenuUI.Hide();
                sbyte count = msg.GetPacket().ReadByte();
                Logger.Log(StringDecoder.DecodeWithExpiry("", 63664) + count);
                // Count 0 sets the report to Text257 and clears clans; the panel still opens in
                // search mode.
                if (count == 0) {
                    UiManager.bny.clanReport = AppSettings.Text257;
                    UiManager.bny.clans = null;
                } else {
                    UiManager.bny.clans = new ClanInfo[count];
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 57818) + UiManager.bny.clans.Length);
                    for (int i = 0; i < UiManager.bny.clans.Length; i++) {
                        UiManager.bny.clans[i] = new ClanInfo();
                        UiManager.bny.clans[i].ID = msg.GetPacket().ReadInt();
                        UiManager.bny.clans[i].name = msg.GetPacket().ReadString();
                        UiManager.bny.clans[i].slogan = msg.GetPacket().ReadString();
                        UiManager.bny.clans[i].imgID = msg.GetPacket().ReadUnsignedByte();
                        UiManager.bny.clans[i].powerPoint = msg.GetPacket().ReadString();
                        UiManager.bny.clans[i].leaderName = msg.GetPacket().ReadString();
                        UiManager.bny.clans[i].currMember = msg.GetPacket().ReadUnsignedByte();
                        UiManager.bny.clans[i].maxMember = msg.GetPacket().ReadUnsignedByte();
                        // date is kept as the raw int, unlike member join times, which are
                        // formatted.
                        UiManager.bny.clans[i].date = msg.GetPacket().ReadInt();
                    }
                }
                UiManager.bny.isSearchClan = true;
                UiManager.bny.isViewMember = false;
                UiManager.bny.isMessage = false;
                UiManager.bny.RefreshClanList();
                UiManager.bny.Open(5);
                UiManager.bny.Show();
                break;
            }
            case -46: {
                MenuUI.Hide();
                sbyte action = msg.GetPacket().ReadByte();
                // Actions 1 and 3 clear ClanImage.serverList, then for each entry either add it
                // through ClanImage.Add when IsKnown is false or copy name, xu and luong onto the
                // known one.
                if (action == 1 || action == 3) {
                    UiManager.CloseDialog();
                    ClanImage.serverList.Clear();
                    int count = msg.GetPacket().ReadUnsignedByte();
                    for (int i = 0; i < count; i++) {
                        ClanImage part = new ClanImage();
                        part.ID = msg.GetPacket().ReadUnsignedByte();
                        part.name = msg.GetPacket().ReadString();
                        part.xu = msg.GetPacket().ReadInt();
                        part.luong = msg.GetPacket().ReadInt();
                        if (!ClanImage.IsKnown(part.ID)) {
                            ClanImage.Add(part);
                        } else {
                            ClanImage.FindById((sbyte)part.ID).name = part.name;
                            ClanImage.FindById((sbyte)part.ID).xu = part.xu;
                            ClanImage.FindById((sbyte)part.ID).luong = part.luong;
                        }
                    }
                    if (PlayerCharacter.k().clan != null) {
                        UiManager.bny.RefreshClanPanel();
                    }
                }
                if (action == 4) {
                    // Action 4 writes image id and slogan into PlayerCharacter.k().clan.
                    PlayerCharacter.k().clan.imgID = msg.GetPacket().ReadUnsignedByte();
                    PlayerCharacter.k().clan.slogan = msg.GetPacket().ReadString();
                }
                break;
            }
            case -61: {
                // For another character only the clan id is set, and -2 also marks isCopy; for
                // PlayerCharacter.k() the id is written only if it has a clan. Otherwise the int
                // is left unread.
                int charId = msg.GetPacket().ReadInt();
                if (charId != PlayerCharacter.k().charID) {
                    if (WorldScene.FindCharacterById(charId) != null) {
                        WorldScene.FindCharacterById(charId).clanID = msg.GetPacket().ReadInt();
                        if (WorldScene.FindCharacterById(charId).clanID == -2) {
                            WorldScene.FindCharacterById(charId).isCopy = true;
                        }
                    }
                } else if (PlayerCharacter.k().clan != null) {
                    PlayerCharacter.k().clan.ID = msg.GetPacket().ReadInt();
                }
                break;
            }
            case -42: {
                // Eighteen stats in fixed order; base and full HP and MP and current HP and MP
                // come through msg.ReadInt, the rest through the packet reader.
                PlayerCharacter.k().cHPGoc = msg.ReadInt();
                PlayerCharacter.k().cMPGoc = msg.ReadInt();
                PlayerCharacter.k().cDamGoc = msg.GetPacket().ReadInt();
                PlayerCharacter.k().cHPFull = msg.ReadInt();
                PlayerCharacter.k().cMPFull = msg.ReadInt();
                PlayerCharacter.k().Hp = msg.ReadInt();
                PlayerCharacter.k().Mp = msg.ReadInt();
                PlayerCharacter.k().cspeed = msg.GetPacket().ReadByte();
                PlayerCharacter.k().hpFrom1000TiemNang = msg.GetPacket().ReadByte();
                PlayerCharacter.k().mpFrom1000TiemNang = msg.GetPacket().ReadByte();
                PlayerCharacter.k().damFrom1000TiemNang = msg.GetPacket().ReadByte();
                PlayerCharacter.k().cDamFull = msg.GetPacket().ReadInt();
                PlayerCharacter.k().cDefull = msg.GetPacket().ReadInt();
                PlayerCharacter.k().cCriticalFull = msg.GetPacket().ReadByte();
                PlayerCharacter.k().cTiemNang = msg.GetPacket().ReadLong();
                PlayerCharacter.k().expForOneAdd = msg.GetPacket().ReadShort();
                PlayerCharacter.k().cDefGoc = msg.GetPacket().ReadShort();
                PlayerCharacter.k().cCriticalGoc = msg.GetPacket().ReadByte();
                MenuUI.Hide();
                break;
            }
            case 1: {
                // A false flag carries a message to show; true clears isLogin2, stores an empty
                // string under a key built from fu.uc and hands off to OnRegistered.
                bool success = msg.GetPacket().ReadBool();
                Logger.Log(StringDecoder.DecodeWithExpiry("", 59220) + success);
                if (!success) {
                    UiManager.ShowMessage(msg.GetPacket().ReadString());
                } else {
                    UiManager.loginScene.isLogin2 = false;
                    StringUtil.SaveString(StringDecoder.DecodeWithExpiry("", 63550) + fu.uc, string.Empty);
                    UiManager.CloseDialog();
                    UiManager.loginScene.OnRegistered();
                }
                break;
            }
            case 2: {
                // Marks the map as loading and loads resources only while WorldScene.IsDataLoaded
                // is false, then clears background images and dialogs.
                PlayerCharacter.isLoadingMap = true;
                NetworkState.qh = false;
                if (!WorldScene.IsDataLoaded) {
                    WorldScene.GetInstance().LoadResources();
                }
                BackgroundItem.ClearImages();
                UiManager.CloseDialog();
                et.ba = true;
                et.GetInstance().Activate();
                break;
            }
            case -107: {
                sbyte action = msg.GetPacket().ReadByte();
                // Actions 0 and 1 only set havePet; action 2 reads the full pet record.
                if (action == 0) {
                    PlayerCharacter.k().havePet = false;
                }
                if (action == 1) {
                    PlayerCharacter.k().havePet = true;
                }
                if (action == 2) {
                    MenuUI.Hide();
                    // GetMyPet is called for each field, so each write goes to the object it
                    // returns at that moment.
                    PlayerCharacter.GetMyPet().head = msg.GetPacket().ReadShort();
                    PlayerCharacter.GetMyPet().ResetMonkeyOverlay();
                    int bodyCount = msg.GetPacket().ReadUnsignedByte();
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 62017) + bodyCount);
                    // Body slots with template -1 stay null; filled slots read quantity, info,
                    // content and options.
                    PlayerCharacter.GetMyPet().arrItemBody = new ItemSlot[bodyCount];
                    for (int i = 0; i < bodyCount; i++) {
                        short templateId = msg.GetPacket().ReadShort();
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 57841) + templateId);
                        if (templateId != -1) {
                            Logger.Log(StringDecoder.DecodeWithExpiry("", 63391));
                            PlayerCharacter.GetMyPet().arrItemBody[i] = new ItemSlot();
                            PlayerCharacter.GetMyPet().arrItemBody[i].template = ItemTable.GetTemplate(templateId);
                            // The template type is taken before the rest of the slot is read and
                            // afterwards decides whether the slot sets body (type 0) or leg (type
                            // 1).
                            int type = PlayerCharacter.GetMyPet().arrItemBody[i].template.type;
                            PlayerCharacter.GetMyPet().arrItemBody[i].quantity = msg.GetPacket().ReadInt();
                            Logger.Log(StringDecoder.DecodeWithExpiry("", 63223));
                            PlayerCharacter.GetMyPet().arrItemBody[i].info = msg.GetPacket().ReadString();
                            PlayerCharacter.GetMyPet().arrItemBody[i].content = msg.GetPacket().ReadString();
                            int optionCount = msg.GetPacket().ReadUnsignedByte();
                            Logger.Log(StringDecoder.DecodeWithExpiry("", 62923) + optionCount);
                            if (optionCount != 0) {
                                PlayerCharacter.GetMyPet().arrItemBody[i].itemOption = new ItemOption[optionCount];
                                for (int j = 0; j < PlayerCharacter.GetMyPet().arrItemBody[i].itemOption.Length; j++) {
                                    int optionId = msg.GetPacket().ReadUnsignedByte();
                                    int param = msg.GetPacket().ReadUnsignedShort();
                                    if (optionId != -1) {
                                        PlayerCharacter.GetMyPet().arrItemBody[i].itemOption[j] = new ItemOption(optionId, param);
                                    }
                                }
                            }
                            if (type == 0) {
                                PlayerCharacter.GetMyPet().body = PlayerCharacter.GetMyPet().arrItemBody[i].template.part;
                            } else if (type == 1) {
                                PlayerCharacter.GetMyPet().LegId = PlayerCharacter.GetMyPet().arrItemBody[i].template.part;
                            }
                        }
                    }
                    // HP, full HP, MP, full MP and full damage come through msg.ReadInt; the
                    // fields after them use the packet reader.
                    PlayerCharacter.GetMyPet().Hp = msg.ReadInt();
                    PlayerCharacter.GetMyPet().cHPFull = msg.ReadInt();
                    PlayerCharacter.GetMyPet().Mp = msg.ReadInt();
                    PlayerCharacter.GetMyPet().cMPFull = msg.ReadInt();
                    PlayerCharacter.GetMyPet().cDamFull = msg.ReadInt();
                    PlayerCharacter.GetMyPet().cName = msg.GetPacket().ReadString();
                    PlayerCharacter.GetMyPet().currStrLevel = msg.GetPacket().ReadString();
                    PlayerCharacter.GetMyPet().cPower = msg.GetPacket().ReadLong();
                    PlayerCharacter.GetMyPet().cTiemNang = msg.GetPacket().ReadLong();
                    PlayerCharacter.GetMyPet().petStatus = msg.GetPacket().ReadByte();
                    PlayerCharacter.GetMyPet().cStamina = msg.GetPacket().ReadShort();
                    PlayerCharacter.GetMyPet().cMaxStamina = msg.GetPacket().ReadShort();
                    PlayerCharacter.GetMyPet().cCriticalFull = msg.GetPacket().ReadByte();
                    PlayerCharacter.GetMyPet().cDefull = msg.GetPacket().ReadShort();
                    // Skill array size is a signed byte. Id -1 builds a placeholder Skill with no
                    // template and a moreInfo text; only those slots read a string.
                    PlayerCharacter.GetMyPet().arrPetSkill = new Skill[msg.GetPacket().ReadByte()];
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 60049) + PlayerCharacter.GetMyPet().arrPetSkill);
                    for (int i = 0; i < PlayerCharacter.GetMyPet().arrPetSkill.Length; i++) {
                        short skillId = msg.GetPacket().ReadShort();
                        if (skillId != -1) {
                            PlayerCharacter.GetMyPet().arrPetSkill[i] = SkillDatabase.FindSkillById(skillId);
                        } else {
                            PlayerCharacter.GetMyPet().arrPetSkill[i] = new Skill();
                            PlayerCharacter.GetMyPet().arrPetSkill[i].template = null;
                            PlayerCharacter.GetMyPet().arrPetSkill[i].moreInfo = msg.GetPacket().ReadString();
                        }
                    }
                    // On a screen wider than two panels, a second PanelWindow shows the side
                    // inventory and tab 21 gets two blank names; otherwise tab 21 uses TextTable3.
                    if (UiManager.screenWidth > 2 * PanelWindow.panelWidth) {
                        UiManager.secondPanel = new PanelWindow();
                        UiManager.secondPanel.tabName[7] = new string[][] { new string[] { string.Empty } };
                        UiManager.secondPanel.OpenSideInventory();
                        UiManager.secondPanel.Show();
                        UiManager.bny.tabName[21] = new string[][] { new string[] { string.Empty }, new string[] { string.Empty } };
                        UiManager.bny.OpenPetPanel();
                        UiManager.bny.Show();
                    } else {
                        UiManager.bny.tabName[21] = AppSettings.TextTable3;
                        UiManager.bny.OpenPetPanel();
                        UiManager.bny.Show();
                    }
                }
                break;
            }
            case -37: {
                sbyte action = msg.GetPacket().ReadByte();
                Logger.Log(StringDecoder.DecodeWithExpiry("", 58691) + action);
                // Action 0 rebuilds PlayerCharacter.k()'s equipped items with the same slot layout
                // as the pet record.
                if (action == 0) {
                    PlayerCharacter.k().head = msg.GetPacket().ReadShort();
                    PlayerCharacter.k().ResetMonkeyOverlay();
                    int bodyCount = msg.GetPacket().ReadUnsignedByte();
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 62017) + bodyCount);
                    PlayerCharacter.k().arrItemBody = new ItemSlot[bodyCount];
                    for (int i = 0; i < bodyCount; i++) {
                        short templateId = msg.GetPacket().ReadShort();
                        if (templateId != -1) {
                            PlayerCharacter.k().arrItemBody[i] = new ItemSlot();
                            PlayerCharacter.k().arrItemBody[i].template = ItemTable.GetTemplate(templateId);
                            int type = PlayerCharacter.k().arrItemBody[i].template.type;
                            PlayerCharacter.k().arrItemBody[i].quantity = msg.GetPacket().ReadInt();
                            PlayerCharacter.k().arrItemBody[i].info = msg.GetPacket().ReadString();
                            PlayerCharacter.k().arrItemBody[i].content = msg.GetPacket().ReadString();
                            int optionCount = msg.GetPacket().ReadUnsignedByte();
                            if (optionCount != 0) {
                                PlayerCharacter.k().arrItemBody[i].itemOption = new ItemOption[optionCount];
                                for (int j = 0; j < PlayerCharacter.k().arrItemBody[i].itemOption.Length; j++) {
                                    int optionId = msg.GetPacket().ReadUnsignedByte();
                                    int param = msg.GetPacket().ReadUnsignedShort();
                                    if (optionId != -1) {
                                        PlayerCharacter.k().arrItemBody[i].itemOption[j] = new ItemOption(optionId, param);
                                    }
                                }
                            }
                            if (type == 0) {
                                PlayerCharacter.k().body = PlayerCharacter.k().arrItemBody[i].template.part;
                            } else if (type == 1) {
                                PlayerCharacter.k().LegId = PlayerCharacter.k().arrItemBody[i].template.part;
                            }
                        }
                    }
                }
                break;
            }
            case -36: {
                sbyte action = msg.GetPacket().ReadByte();
                Logger.Log(StringDecoder.DecodeWithExpiry("", 58691) + action);
                if (action == 0) {
                    int count = msg.GetPacket().ReadUnsignedByte();
                    // The bag is replaced and HealingItemCount is recounted from zero as the sum
                    // of quantities of items whose template type is 6.
                    PlayerCharacter.k().arrItemBag = new ItemSlot[count];
                    WorldScene.HealingItemCount = 0;
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 60036) + count);
                    for (int i = 0; i < count; i++) {
                        short templateId = msg.GetPacket().ReadShort();
                        if (templateId != -1) {
                            PlayerCharacter.k().arrItemBag[i] = new ItemSlot();
                            PlayerCharacter.k().arrItemBag[i].template = ItemTable.GetTemplate(templateId);
                            PlayerCharacter.k().arrItemBag[i].quantity = msg.GetPacket().ReadInt();
                            PlayerCharacter.k().arrItemBag[i].info = msg.GetPacket().ReadString();
                            PlayerCharacter.k().arrItemBag[i].content = msg.GetPacket().ReadString();
                            // indexUI records the slot position, which other packets such as
                            // combine and trade use to refer to the item.
                            PlayerCharacter.k().arrItemBag[i].indexUI = i;
                            int optionCount = msg.GetPacket().ReadUnsignedByte();
                            if (optionCount != 0) {
                                PlayerCharacter.k().arrItemBag[i].itemOption = new ItemOption[optionCount];
                                for (int j = 0; j < PlayerCharacter.k().arrItemBag[i].itemOption.Length; j++) {
                                    int optionId = msg.GetPacket().ReadUnsignedByte();
                                    int param = msg.GetPacket().ReadUnsignedShort();
                                    if (optionId != -1) {
                                        PlayerCharacter.k().arrItemBag[i].itemOption[j] = new ItemOption(optionId, param);
                                    }
                                }
                                // compare is set only for items that carry options.
                                PlayerCharacter.k().arrItemBag[i].compare = UiManager.bny.CompareWithEquipped(PlayerCharacter.k().arrItemBag[i]);
                            }
                            if (PlayerCharacter.k().arrItemBag[i].template.type == 6) {
                                WorldScene.HealingItemCount += PlayerCharacter.k().arrItemBag[i].quantity;
                            }
                        }
                    }
                }
                if (action == 2) {
                    sbyte index = msg.GetPacket().ReadByte();
                    sbyte quantity = msg.GetPacket().ReadByte();
                    // Action 2 sets one slot's quantity. A drop for a type 6 item lowers
                    // HealingItemCount by the difference, e.g. 5 to 2 subtracts 3; a rise does not
                    // add. Quantity 0 empties the slot.
                    int oldQuantity = PlayerCharacter.k().arrItemBag[index].quantity;
                    PlayerCharacter.k().arrItemBag[index].quantity = quantity;
                    if (PlayerCharacter.k().arrItemBag[index].quantity < oldQuantity && PlayerCharacter.k().arrItemBag[index].template.type == 6) {
                        WorldScene.HealingItemCount -= oldQuantity - PlayerCharacter.k().arrItemBag[index].quantity;
                    }
                    if (PlayerCharacter.k().arrItemBag[index].quantity == 0) {
                        PlayerCharacter.k().arrItemBag[index] = null;
                    }
                }
                break;
            }
            case -35: {
                sbyte action = msg.GetPacket().ReadByte();
                Logger.Log(StringDecoder.DecodeWithExpiry("", 58691) + action);
                if (action == 0) {
                    int count = msg.GetPacket().ReadUnsignedByte();
                    // The box is replaced and hasUse counts its non-empty slots.
                    PlayerCharacter.k().arrItemBox = new ItemSlot[count];
                    UiManager.bny.hasUse = 0;
                    for (int i = 0; i < count; i++) {
                        short templateId = msg.GetPacket().ReadShort();
                        if (templateId != -1) {
                            PlayerCharacter.k().arrItemBox[i] = new ItemSlot();
                            PlayerCharacter.k().arrItemBox[i].template = ItemTable.GetTemplate(templateId);
                            PlayerCharacter.k().arrItemBox[i].quantity = msg.GetPacket().ReadInt();
                            PlayerCharacter.k().arrItemBox[i].info = msg.GetPacket().ReadString();
                            PlayerCharacter.k().arrItemBox[i].content = msg.GetPacket().ReadString();
                            int optionCount = msg.GetPacket().ReadUnsignedByte();
                            if (optionCount != 0) {
                                PlayerCharacter.k().arrItemBox[i].itemOption = new ItemOption[optionCount];
                                for (int j = 0; j < PlayerCharacter.k().arrItemBox[i].itemOption.Length; j++) {
                                    int optionId = msg.GetPacket().ReadUnsignedByte();
                                    int param = msg.GetPacket().ReadUnsignedShort();
                                    if (optionId != -1) {
                                        PlayerCharacter.k().arrItemBox[i].itemOption[j] = new ItemOption(optionId, param);
                                    }
                                }
                            }
                            UiManager.bny.hasUse++;
                        }
                    }
                }
                if (action == 1) {
                    bool isClanBox = false;
                    // The clan-box flag is optional: if reading it throws, isClanBox stays false.
                    try {
                        sbyte flag = msg.GetPacket().ReadByte();
                        if (flag == 1) {
                            isClanBox = true;
                        }
                    } catch (Exception) {
                    }
                    // isBoxClan is set after OpenBox and before Show.
                    UiManager.bny.OpenBox();
                    UiManager.bny.isBoxClan = isClanBox;
                    UiManager.bny.Show();
                }
                if (action == 2) {
                    sbyte index = msg.GetPacket().ReadByte();
                    sbyte quantity = msg.GetPacket().ReadByte();
                    // Like bag action 2 without the healing count; 0 empties the slot.
                    PlayerCharacter.k().arrItemBox[index].quantity = quantity;
                    if (PlayerCharacter.k().arrItemBox[index].quantity == 0) {
                        PlayerCharacter.k().arrItemBox[index] = null;
                    }
                }
                break;
            }
            case -45: {
                // Action, character id and skill id are read for every action before any branch.
                sbyte action = msg.GetPacket().ReadByte();
                int charId = msg.GetPacket().ReadInt();
                short skillId = msg.GetPacket().ReadShort();
                Logger.Log(StringDecoder.DecodeWithExpiry("", 58648) + action + StringDecoder.DecodeWithExpiry("", 62370) + charId);
                if (action == 0) {
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 60309) + charId);
                    // Action 0: another caster starts the skill animation by the tile-bit rule
                    // and, in mode 1, also gets delayFall 20; for PlayerCharacter.k() the charge
                    // is reset instead.
                    if (PlayerCharacter.k().charID != charId) {
                        PlayerCharacter caster = WorldScene.FindCharacterById(charId);
                        if (caster != null && (GameConfig.GetTileTypeAt(caster.ScreenX, caster.ScreenY) & 2) == 2) {
                            caster.StartSkillPaint(SkillDatabase.FindSkillById(skillId), 0);
                        } else if (caster != null) {
                            caster.StartSkillPaint(SkillDatabase.FindSkillById(skillId), 1);
                            caster.delayFall = 20;
                        }
                    } else {
                        PlayerCharacter.k().ResetCharge();
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 60358));
                    }
                    // Mob entries are index and seconds; only skill ids 42 to 48 freeze them, but
                    // every entry is read so the character entries after them line up.
                    sbyte mobCount = msg.GetPacket().ReadByte();
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 60241) + mobCount);
                    for (int i = 0; i < mobCount; i++) {
                        sbyte mobIndex = msg.GetPacket().ReadByte();
                        sbyte seconds = msg.GetPacket().ReadByte();
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 63435) + mobIndex);
                        if (skillId >= 42 && skillId <= 48) {
                            // The signed byte index goes straight into MobList.
                            Mob frozen = (Mob)WorldScene.MobList.Get(mobIndex);
                            frozen.isFreez = true;
                            frozen.seconds = seconds;
                            frozen.last = frozen.cur = Clock.CurrentTimeMillis();
                        }
                    }
                    // Character entries follow, each an int id and seconds.
                    sbyte charCount = msg.GetPacket().ReadByte();
                    for (int i = 0; i < charCount; i++) {
                        int targetId = msg.GetPacket().ReadInt();
                        sbyte seconds = msg.GetPacket().ReadByte();
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 61121) + targetId + StringDecoder.DecodeWithExpiry("", 62048) + PlayerCharacter.k().charID);
                        if (skillId >= 42 && skillId <= 48) {
                            if (targetId == PlayerCharacter.k().charID) {
                                // A character charging while flying or standing is not frozen.
                                // Freezing PlayerCharacter.k() also sets WorldScene's isFreez and
                                // locks movement.
                                if (!PlayerCharacter.k().isFlyAndCharge && !PlayerCharacter.k().isStandAndCharge) {
                                    WorldScene.GetInstance().isFreez = true;
                                    PlayerCharacter.k().isFreez = true;
                                    PlayerCharacter.k().freezSeconds = seconds;
                                    PlayerCharacter.k().lastFreez = PlayerCharacter.k().currFreez = Clock.CurrentTimeMillis();
                                    PlayerCharacter.k().isLockMove = true;
                                }
                            } else {
                                PlayerCharacter target = WorldScene.FindCharacterById(targetId);
                                if (target != null && !target.isFlyAndCharge && !target.isStandAndCharge) {
                                    target.isFreez = true;
                                    target.seconds = seconds;
                                    target.freezSeconds = seconds;
                                    target.lastFreez = target.currFreez = Clock.CurrentTimeMillis();
                                }
                            }
                        }
                    }
                }
                // Action 1 marks another character as charging; for PlayerCharacter.k() it does
                // nothing.
                if (action == 1 && charId != PlayerCharacter.k().charID && WorldScene.FindCharacterById(charId) != null) {
                    WorldScene.FindCharacterById(charId).isCharge = true;
                }
                if (action == 3) {
                    if (charId == PlayerCharacter.k().charID) {
                        PlayerCharacter.k().isCharge = false;
                        EffectPlayer.GetInstance().ap();
                        PlayerCharacter.k().ResetCharge();
                    } else if (WorldScene.FindCharacterById(charId) != null) {
                        WorldScene.FindCharacterById(charId).isCharge = false;
                    }
                }
                if (action == 4) {
                    if (charId == PlayerCharacter.k().charID) {
                        // For PlayerCharacter.k() 1000 is subtracted from the short, so 3000
                        // becomes 2000; other characters keep the raw value and take charge mode
                        // from gender, 0 false and 1 true.
                        PlayerCharacter.k().seconds = msg.GetPacket().ReadShort() - 1000;
                        PlayerCharacter.k().last = Clock.CurrentTimeMillis();
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 63281) + PlayerCharacter.k().seconds + StringDecoder.DecodeWithExpiry("", 61078) + PlayerCharacter.k().last);
                    } else if (WorldScene.FindCharacterById(charId) != null) {
                        int gender = WorldScene.FindCharacterById(charId).cgender;
                        if (gender == 0) {
                            WorldScene.FindCharacterById(charId).SetChargeMode(false);
                        } else if (gender == 1) {
                            WorldScene.FindCharacterById(charId).SetChargeMode(true);
                        }
                        WorldScene.FindCharacterById(charId).skillTemplateId = skillId;
                        WorldScene.FindCharacterById(charId).isUseSkillAfterCharge = true;
                        WorldScene.FindCharacterById(charId).seconds = msg.GetPacket().ReadShort();
                        WorldScene.FindCharacterById(charId).last = Clock.CurrentTimeMillis();
                    }
                }
                if (action == 5) {
                    if (charId == PlayerCharacter.k().charID) {
                        PlayerCharacter.k().StopCharge();
                    } else if (WorldScene.FindCharacterById(charId) != null) {
                        WorldScene.FindCharacterById(charId).StopCharge();
                    }
                }
                if (action == 6) {
                    if (charId == PlayerCharacter.k().charID) {
                        PlayerCharacter.k().ReleaseChargedSkill(SkillDatabase.FindSkillById(skillId), 0);
                    } else if (WorldScene.FindCharacterById(charId) != null) {
                        WorldScene.FindCharacterById(charId).ReleaseChargedSkill(SkillDatabase.FindSkillById(skillId), 0);
                        EffectPlayer.GetInstance().k();
                    }
                }
                if (action == 7) {
                    if (charId == PlayerCharacter.k().charID) {
                        PlayerCharacter.k().seconds = msg.GetPacket().ReadShort();
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 59505) + PlayerCharacter.k().seconds);
                        PlayerCharacter.k().last = Clock.CurrentTimeMillis();
                    } else if (WorldScene.FindCharacterById(charId) != null) {
                        WorldScene.FindCharacterById(charId).SetChargeMode(true);
                        WorldScene.FindCharacterById(charId).seconds = msg.GetPacket().ReadShort();
                        WorldScene.FindCharacterById(charId).last = Clock.CurrentTimeMillis();
                        EffectPlayer.GetInstance().k();
                    }
                }
                // Action 8 releases the charged skill only for other characters.
                if (action == 8 && charId != PlayerCharacter.k().charID) {
                    if (WorldScene.FindCharacterById(charId) != null) {
                        WorldScene.FindCharacterById(charId).ReleaseChargedSkill(SkillDatabase.FindSkillById(skillId), 0);
                    }
                }
                break;
            }
            case -44: {
                bool isWide = false;
                // Wide when the screen fits two panels side by side.
                if (UiManager.screenWidth > 2 * PanelWindow.panelWidth) {
                    isWide = true;
                }
                sbyte shopType = msg.GetPacket().ReadByte();
                int tabCount = msg.GetPacket().ReadUnsignedByte();
                PlayerCharacter.k().arrItemShop = new ItemSlot[tabCount][];
                // Narrow screens get one extra tab after the shop tabs, holding TextList15, so 3
                // shop tabs give 4 entries; wide screens get exactly tabCount.
                UiManager.bny.shopTabName = new string[tabCount + (isWide ? 0 : 1)][];
                for (int i = 0; i < UiManager.bny.shopTabName.Length; i++) {
                    UiManager.bny.shopTabName[i] = new string[2];
                }
                // shopType 2 also keeps a page count per tab, read right after each tab name.
                if (shopType == 2) {
                    UiManager.bny.maxPageShop = new int[tabCount];
                    UiManager.bny.currPageShop = new int[tabCount];
                }
                if (!isWide) {
                    UiManager.bny.shopTabName[tabCount] = AppSettings.TextList15;
                }
                for (int tab = 0; tab < tabCount; tab++) {
                    // Same split rule as the special-skill tabs: two parts replace the pair, one
                    // part leaves the second name empty.
                    string[] parts = Logger.Split(msg.GetPacket().ReadString(), StringDecoder.DecodeWithExpiry("", 58234), 0);
                    if (shopType == 2) {
                        UiManager.bny.maxPageShop[tab] = msg.GetPacket().ReadUnsignedByte();
                    }
                    if (parts.Length == 2) {
                        UiManager.bny.shopTabName[tab] = parts;
                    }
                    if (parts.Length == 1) {
                        UiManager.bny.shopTabName[tab][0] = parts[0];
                        UiManager.bny.shopTabName[tab][1] = string.Empty;
                    }
                    int itemCount = msg.GetPacket().ReadUnsignedByte();
                    PlayerCharacter.k().arrItemShop[tab] = new ItemSlot[itemCount];
                    // bin is reset to Text305 for each tab and switched to Text306 for shopType 1.
                    PanelWindow.bin = AppSettings.Text305;
                    if (shopType == 1) {
                        PanelWindow.bin = AppSettings.Text306;
                    }
                    for (int k = 0; k < itemCount; k++) {
                        short templateId = msg.GetPacket().ReadShort();
                        if (templateId != -1) {
                            PlayerCharacter.k().arrItemShop[tab][k] = new ItemSlot();
                            PlayerCharacter.k().arrItemShop[tab][k].template = ItemTable.GetTemplate(templateId);
                            Logger.Log(StringDecoder.DecodeWithExpiry("", 58841) + tab + StringDecoder.DecodeWithExpiry("", 59225) + PlayerCharacter.k().arrItemShop[tab][k].template.name + StringDecoder.DecodeWithExpiry("", 61910) + PlayerCharacter.k().arrItemShop[tab][k].template.id);
                            // Price fields depend on shopType: 4 reason text, 0 coin and gold, 1
                            // power requirement, 2 item id, prices, buy type, quantity and isMe, 3
                            // special icon and price. Other types read no price fields.
                            if (shopType == 4) {
                                PlayerCharacter.k().arrItemShop[tab][k].reason = msg.GetPacket().ReadString();
                            } else if (shopType == 0) {
                                PlayerCharacter.k().arrItemShop[tab][k].buyCoin = msg.GetPacket().ReadInt();
                                PlayerCharacter.k().arrItemShop[tab][k].buyGold = msg.GetPacket().ReadInt();
                            } else if (shopType == 1) {
                                PlayerCharacter.k().arrItemShop[tab][k].powerRequire = msg.GetPacket().ReadLong();
                            } else if (shopType == 2) {
                                PlayerCharacter.k().arrItemShop[tab][k].itemId = msg.GetPacket().ReadShort();
                                PlayerCharacter.k().arrItemShop[tab][k].buyCoin = msg.GetPacket().ReadInt();
                                PlayerCharacter.k().arrItemShop[tab][k].buyGold = msg.GetPacket().ReadInt();
                                PlayerCharacter.k().arrItemShop[tab][k].buyType = msg.GetPacket().ReadByte();
                                PlayerCharacter.k().arrItemShop[tab][k].quantity = msg.GetPacket().ReadByte();
                                PlayerCharacter.k().arrItemShop[tab][k].isMe = msg.GetPacket().ReadByte();
                            } else if (shopType == 3) {
                                PlayerCharacter.k().arrItemShop[tab][k].isBuySpec = true;
                                PlayerCharacter.k().arrItemShop[tab][k].iconSpec = msg.GetPacket().ReadShort();
                                PlayerCharacter.k().arrItemShop[tab][k].buySpec = msg.GetPacket().ReadInt();
                            }
                            int optionCount = msg.GetPacket().ReadUnsignedByte();
                            if (optionCount != 0) {
                                PlayerCharacter.k().arrItemShop[tab][k].itemOption = new ItemOption[optionCount];
                                for (int j = 0; j < PlayerCharacter.k().arrItemShop[tab][k].itemOption.Length; j++) {
                                    int optionId = msg.GetPacket().ReadUnsignedByte();
                                    int param = msg.GetPacket().ReadUnsignedShort();
                                    if (optionId != -1) {
                                        PlayerCharacter.k().arrItemShop[tab][k].itemOption[j] = new ItemOption(optionId, param);
                                        PlayerCharacter.k().arrItemShop[tab][k].compare = UiManager.bny.CompareWithEquipped(PlayerCharacter.k().arrItemShop[tab][k]);
                                    }
                                }
                            }
                            // Every shop item then carries an isNew byte and a hasParts byte; 1
                            // means four part shorts follow.
                            sbyte isNew = msg.GetPacket().ReadByte();
                            PlayerCharacter.k().arrItemShop[tab][k].newItem = isNew != 0;
                            sbyte hasParts = msg.GetPacket().ReadByte();
                            if (hasParts == 1) {
                                int head = msg.GetPacket().ReadShort();
                                int body = msg.GetPacket().ReadShort();
                                int leg = msg.GetPacket().ReadShort();
                                int bag = msg.GetPacket().ReadShort();
                                PlayerCharacter.k().arrItemShop[tab][k].SetPartTemplates(head, body, leg, bag);
                            }
                        }
                    }
                }
                // On wide screens a second panel opens: the side inventory with itemMenuMode 1 for
                // most shops, or the consign shop for type 2.
                if (isWide) {
                    if (shopType != 2) {
                        UiManager.secondPanel = new PanelWindow();
                        UiManager.secondPanel.tabName[7] = new string[][] { new string[] { string.Empty } };
                        UiManager.secondPanel.OpenSideInventory();
                        UiManager.secondPanel.Show();
                        UiManager.secondPanel.itemMenuMode = 1;
                    } else {
                        UiManager.secondPanel = new PanelWindow();
                        UiManager.secondPanel.OpenConsignShop();
                        UiManager.secondPanel.Show();
                    }
                }
                UiManager.bny.tabName[1] = UiManager.bny.shopTabName;
                // For shopType 2 the tab names are cut to the first four on wide screens or five
                // on narrow ones, so the packet has to supply at least that many; fewer makes the
                // indexing throw into the outer catch.
                if (shopType == 2) {
                    string[][] tabs = UiManager.bny.tabName[1];
                    if (isWide) {
                        UiManager.bny.tabName[1] = new string[][] { tabs[0], tabs[1], tabs[2], tabs[3] };
                    } else {
                        UiManager.bny.tabName[1] = new string[][] { tabs[0], tabs[1], tabs[2], tabs[3], tabs[4] };
                    }
                }
                UiManager.bny.OpenShop(shopType);
                UiManager.bny.Show();
                break;
            }
            case -41: {
                sbyte count = msg.GetPacket().ReadByte();
                // Level names replace strLevel entirely.
                PlayerCharacter.k().strLevel = new string[count];
                for (int i = 0; i < count; i++) {
                    string level = msg.GetPacket().ReadString();
                    PlayerCharacter.k().strLevel[i] = level;
                }
                Logger.Log(StringDecoder.DecodeWithExpiry("", 62212) + msg.command);
                break;
            }
            case -34: {
                sbyte action = msg.GetPacket().ReadByte();
                Logger.Log(StringDecoder.DecodeWithExpiry("", 61121) + action);
                // Action 0 applies only when magicTree exists; without one the rest of the packet
                // is left unread.
                if (action == 0 && WorldScene.GetInstance().magicTree != null) {
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 63226));
                    MagicTreeNpc tree = WorldScene.GetInstance().magicTree;
                    tree.id = msg.GetPacket().ReadShort();
                    tree.name = msg.GetPacket().ReadString();
                    // The name passes through UnescapeNewlines before display.
                    tree.name = Logger.UnescapeNewlines(tree.name);
                    tree.x = msg.GetPacket().ReadShort();
                    tree.y = msg.GetPacket().ReadShort();
                    tree.level = msg.GetPacket().ReadByte();
                    tree.currPeas = msg.GetPacket().ReadShort();
                    tree.maxPeas = msg.GetPacket().ReadShort();
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 59841) + tree.currPeas);
                    tree.strInfo = msg.GetPacket().ReadString();
                    tree.seconds = msg.GetPacket().ReadInt();
                    // timeToRecieve starts equal to seconds.
                    tree.timeToRecieve = tree.seconds;
                    sbyte peaCount = msg.GetPacket().ReadByte();
                    // Pea positions are signed bytes, one x and one y per pea.
                    tree.peaPostionX = new int[peaCount];
                    tree.peaPostionY = new int[peaCount];
                    for (int i = 0; i < peaCount; i++) {
                        tree.peaPostionX[i] = msg.GetPacket().ReadByte();
                        tree.peaPostionY[i] = msg.GetPacket().ReadByte();
                    }
                    tree.isUpdate = msg.GetPacket().ReadBool();
                    // last and cur share one timestamp so the countdown counts from now.
                    tree.last = tree.cur = Clock.CurrentTimeMillis();
                    WorldScene.GetInstance().magicTree.isUpdateTree = true;
                }
                if (action == 1) {
                    EffectList menu = new EffectList();
                    try {
                        // Action 1 reads captions until none remain; a read error is logged and
                        // the partial menu is still shown.
                        while (msg.GetPacket().Available() > 0) {
                            string caption = msg.GetPacket().ReadString();
                            menu.Add(new MenuItem(caption, UiManager.instance, 888392, null));
                        }
                    } catch (Exception ex) {
                        ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 63430) + ex.ToString());
                    }
                    UiManager.menu.ShowCentered(menu, 3);
                }
                if (action == 2) {
                    // Action 2 updates remaining peas and seconds, restarts the timestamps and
                    // sets the update and pea effect flags.
                    WorldScene.GetInstance().magicTree.remainPeas = msg.GetPacket().ReadShort();
                    WorldScene.GetInstance().magicTree.seconds = msg.GetPacket().ReadInt();
                    MagicTreeNpc tree = WorldScene.GetInstance().magicTree;
                    tree.last = tree.cur = Clock.CurrentTimeMillis();
                    WorldScene.GetInstance().magicTree.isUpdateTree = true;
                    WorldScene.GetInstance().magicTree.isPeasEffect = true;
                }
                break;
            }
            case 11: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 58103), 2);
                // Template id and zoom: a non-zero zoom uses ReadFrameSizeZoomed, 0 uses
                // ReadFrameSize.
                int templateId = msg.GetPacket().ReadByte();
                sbyte zoomLevel = msg.GetPacket().ReadByte();
                if (zoomLevel != 0) {
                    Mob.templates[templateId].data.ReadFrameSizeZoomed(Format.ReadByteArray(msg), zoomLevel);
                } else {
                    Mob.templates[templateId].data.ReadFrameSize(Format.ReadByteArray(msg));
                }
                // Live mobs of this template take the new frame width and height at once.
                for (int i = 0; i < WorldScene.MobList.c(); i++) {
                    Mob mob = (Mob)WorldScene.MobList.Get(i);
                    if (mob.templateId == templateId) {
                        mob.width = Mob.templates[templateId].data.width;
                        mob.height = Mob.templates[templateId].data.height;
                    }
                }
                sbyte[] imageData = Format.ReadByteArray(msg);
                ByteBlock image = ByteBlock.CreateImage(imageData, 0, imageData.Length);
                Mob.templates[templateId].data.img = image;
                // A flag of 1 means a frame table follows, read by ReceiveJaggedTable.
                int hasFrames = msg.GetPacket().ReadByte();
                if (hasFrames == 1) {
                    this.ReceiveJaggedTable(msg, templateId);
                }
                break;
            }
            case -69: {
                PlayerCharacter.k().cMaxStamina = msg.GetPacket().ReadShort();
                break;
            }
            case -68: {
                PlayerCharacter.k().cStamina = msg.GetPacket().ReadShort();
                break;
            }
            case -67: {
                Logger.Log(StringDecoder.DecodeWithExpiry("", 60540));
                // retryDelay goes up for every such packet, before any read.
                retryDelay++;
                int imageId = msg.GetPacket().ReadInt();
                sbyte[] data = null;
                try {
                    data = Format.ReadByteArray(msg);
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 58081) + imageId);
                    if (imageId == 3896) {
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 58054) + data.Length);
                    }
                    SmallImages.images[imageId].img = this.CreateImage(data);
                } catch (Exception) {
                    data = null;
                    // On failure the slot gets a 1x1 RGB image and data is set to null, so nothing
                    // is saved.
                    SmallImages.images[imageId].img = ByteBlock.CreateRgbImage(new int[1], 1, 1, true);
                }
                // Saved only above zoom level 1, under a key of zoom, a decoded part and the id.
                if (data != null && Canvas.zoomLevel > 1) {
                    StringUtil.SaveBytes(Canvas.zoomLevel + StringDecoder.DecodeWithExpiry("", 59061) + imageId, data);
                }
                break;
            }
            case -66: {
                // Effect frame data comes before the image bytes.
                short effectId = msg.GetPacket().ReadShort();
                sbyte[] frameData = Format.ReadByteArray(msg);
                EffectData effectData = Effect.GetData(effectId);
                effectData.ReadFrameSize(frameData);
                sbyte[] imageData = Format.ReadByteArray(msg);
                effectData.img = ByteBlock.CreateImage(imageData, 0, imageData.Length);
                break;
            }
            case -32: {
                // With low graphics the packet is ignored unless GameConfig.ba is 51 or 103.
                if (UiManager.isLowGraphics && GameConfig.ba != 51 && GameConfig.ba != 103) {
                    return;
                }
                short imageId = msg.GetPacket().ReadShort();
                int length = msg.GetPacket().ReadInt();
                sbyte[] data = null;
                ByteBlock image = null;
                try {
                    // Bytes are copied one ReadByte at a time into a buffer of the announced
                    // length.
                    data = new sbyte[length];
                    for (int i = 0; i < length; i++) {
                        data[i] = msg.GetPacket().ReadByte();
                    }
                    image = ByteBlock.CreateImage(data, 0, length);
                    BackgroundItem.images.Put(imageId + string.Empty, image);
                } catch (Exception) {
                    data = null;
                    BackgroundItem.images.Put(imageId + string.Empty, ByteBlock.CreateRgbImage(new int[1], 1, 1, true));
                }
                // Only a successful decode is added to BackgroundImageStore and, above zoom 1,
                // saved.
                if (data != null) {
                    if (Canvas.zoomLevel > 1) {
                        StringUtil.SaveBytes(Canvas.zoomLevel + StringDecoder.DecodeWithExpiry("", 60629) + imageId, data);
                    }
                    BackgroundImageStore.Add(imageId, image);
                }
                break;
            }
            case 92: {
                // Dialogs close only when WorldScene.Instance is the current screen.
                if (UiManager.bnw == WorldScene.Instance) {
                    UiManager.CloseDialog();
                }
                string senderName = msg.GetPacket().ReadString();
                string text = msg.GetPacket().ReadString();
                text = Logger.UnescapeNewlines(text);
                string chat = string.Empty;
                PlayerCharacter sender = null;
                sbyte isServer = 0;
                // A non-empty sender name means sender appearance and a server flag follow; an
                // empty one means a notice with no further fields.
                if (!senderName.Equals(string.Empty)) {
                    sender = new PlayerCharacter();
                    sender.charID = msg.GetPacket().ReadInt();
                    sender.head = msg.GetPacket().ReadShort();
                    sender.body = msg.GetPacket().ReadShort();
                    sender.BagId = msg.GetPacket().ReadShort();
                    sender.LegId = msg.GetPacket().ReadShort();
                    isServer = msg.GetPacket().ReadByte();
                    sender.cName = senderName;
                }
                chat += text;
                MenuUI.Hide();
                if (senderName.Equals(string.Empty)) {
                    WorldScene.NoticeBox.AddMessage(chat, 0);
                } else {
                    // isServer 0 is passed as true.
                    WorldScene.ChatBox.AddChat(chat, sender, isServer == 0);
                    // The chat panel, type 8, refreshes if it is showing.
                    if (UiManager.bny.isShow && UiManager.bny.type == 8) {
                        UiManager.bny.RefreshChatPanel();
                    }
                }
                break;
            }
            case -26: {
                fu.uo = 2;
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 63250), 2);
                UiManager.ShowMessage(msg.GetPacket().ReadString());
                MenuUI.Hide();
                // The server message is shown, NetworkState.oz and isLoadingMap are cleared.
                NetworkState.oz = false;
                PlayerCharacter.isLoadingMap = false;
                if (UiManager.bnw == UiManager.loginScene) {
                    UiManager.fi.Activate();
                }
                break;
            }
            case -25:
            // Commands -25 and 94 share this handler: one string into the notice box.
            case 94: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 61092), 2);
                WorldScene.NoticeBox.AddMessage(msg.GetPacket().ReadString(), 0);
                break;
            }
            case 47: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 60633), 2);
                WorldScene.GetInstance().Show();
                break;
            }
            case 81: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 63100), 2);
                // Commands 81, 82, 85, 86 and 87 each set one bool flag on the mob at an unsigned
                // byte index.
                Mob mob = (Mob)WorldScene.MobList.Get(msg.GetPacket().ReadUnsignedByte());
                mob.isDisable = msg.GetPacket().ReadBool();
                break;
            }
            case 82: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 60212), 2);
                Mob mob = (Mob)WorldScene.MobList.Get(msg.GetPacket().ReadUnsignedByte());
                mob.isDontMove = msg.GetPacket().ReadBool();
                break;
            }
            case 85: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 60212), 2);
                Mob mob = (Mob)WorldScene.MobList.Get(msg.GetPacket().ReadUnsignedByte());
                mob.isFire = msg.GetPacket().ReadBool();
                break;
            }
            case 86: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 60212), 2);
                Mob mob = (Mob)WorldScene.MobList.Get(msg.GetPacket().ReadUnsignedByte());
                mob.isIce = msg.GetPacket().ReadBool();
                // Turning isIce off adds effect 77 nine pixels above the mob.
                if (!mob.isIce) {
                    PacketSender.AddEffect(77, mob.x, mob.y - 9, 1);
                }
                break;
            }
            case 87: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 60212), 2);
                Mob mob = (Mob)WorldScene.MobList.Get(msg.GetPacket().ReadUnsignedByte());
                mob.isWind = msg.GetPacket().ReadBool();
                break;
            }
            case 56: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 60421), 2);
                PlayerCharacter character = null;
                int charId = msg.GetPacket().ReadInt();
                // Damage and HP are applied; non-zero damage cancels the current skill and move,
                // then an optional critical flag and effect id are read.
                if (charId == PlayerCharacter.k().charID) {
                    bool isCritical = false;
                    character = PlayerCharacter.k();
                    character.Hp = msg.ReadInt();
                    int damage = msg.ReadInt();
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 59433) + damage);
                    if (damage != 0) {
                        character.CancelSkillAndMove();
                    }
                    // Critical and effect fields are optional; if absent the catch leaves
                    // isCritical false.
                    try {
                        isCritical = msg.GetPacket().ReadBool();
                        sbyte effectId = msg.GetPacket().ReadByte();
                        if (effectId != -1) {
                            Logger.Log(StringDecoder.DecodeWithExpiry("", 59896) + effectId);
                            MapEffects.Add(new Effect(effectId, character.ScreenX, character.ScreenY, 3, 1, -1));
                        }
                    } catch (Exception) {
                    }
                    // Damage text is hidden when cTypePk is 4; otherwise 0 shows Text207 and other
                    // values show the number, in the critical font when flagged.
                    if (PlayerCharacter.k().cTypePk != 4) {
                        if (damage == 0) {
                            WorldScene.AddDamageText(AppSettings.Text207, character.ScreenX, character.ScreenY - character.HeightOffset, 0, -3, ColorCodes.selfNoDamageFont);
                        } else {
                            WorldScene.AddDamageText(StringDecoder.DecodeWithExpiry("", 60393) + damage, character.ScreenX, character.ScreenY - character.HeightOffset, 0, -3, isCritical ? ColorCodes.criticalDamageFont : ColorCodes.adn);
                        }
                    }
                } else {
                    // For another character the method returns when it is missing, leaving the
                    // fields unread.
                    character = WorldScene.FindCharacterById(charId);
                    if (character == null) {
                        return;
                    }
                    character.Hp = msg.ReadInt();
                    bool isCritical = false;
                    int damage = msg.ReadInt();
                    if (damage != 0) {
                        character.CancelSkillAndMove();
                    }
                    try {
                        isCritical = msg.GetPacket().ReadBool();
                        sbyte effectId = msg.GetPacket().ReadByte();
                        if (effectId != -1) {
                            Logger.Log(StringDecoder.DecodeWithExpiry("", 59896) + effectId);
                            MapEffects.Add(new Effect(effectId, character.ScreenX, character.ScreenY, 3, 1, -1));
                        }
                    } catch (Exception) {
                    }
                    if (character.cTypePk != 4) {
                        if (damage == 0) {
                            WorldScene.AddDamageText(AppSettings.Text207, character.ScreenX, character.ScreenY - character.HeightOffset, 0, -3, ColorCodes.noDamageFont);
                        } else {
                            WorldScene.AddDamageText(StringDecoder.DecodeWithExpiry("", 60393) + damage, character.ScreenX, character.ScreenY - character.HeightOffset, 0, -3, isCritical ? ColorCodes.criticalDamageFont : ColorCodes.damageFont);
                        }
                    }
                }
                break;
            }
            case 83: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 59527), 2);
                int charId = msg.GetPacket().ReadInt();
                PlayerCharacter character;
                if (charId == PlayerCharacter.k().charID) {
                    character = PlayerCharacter.k();
                } else {
                    character = WorldScene.FindCharacterById(charId);
                }
                if (character == null) {
                    return;
                }
                // The mob index is unsigned; the character's mobMe attacks it if present.
                Mob target = (Mob)WorldScene.MobList.Get(msg.GetPacket().ReadUnsignedByte());
                if (character.mobMe != null) {
                    character.mobMe.AttackMob(target);
                }
                break;
            }
            case 84: {
                int charId = msg.GetPacket().ReadInt();
                PlayerCharacter character;
                if (charId == PlayerCharacter.k().charID) {
                    character = PlayerCharacter.k();
                } else {
                    character = WorldScene.FindCharacterById(charId);
                    if (character == null) {
                        return;
                    }
                }
                // HP and MP are restored to full before the position is set and Respawn runs.
                character.Hp = character.cHPFull;
                character.Mp = character.cMPFull;
                character.ScreenX = msg.GetPacket().ReadShort();
                character.ScreenY = msg.GetPacket().ReadShort();
                character.Respawn();
                break;
            }
            case 46: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 57970), 2);
                ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 59837) + PlayerCharacter.isChangingMap);
                PlayerCharacter.FusionReady = false;
                // Arguments read left to right: x then y.
                PlayerCharacter.k().SetPosition(msg.GetPacket().ReadShort(), msg.GetPacket().ReadShort());
                break;
            }
            case -29: {
                this.ReadNotice(msg);
                break;
            }
            case -28: {
                this.HandlePacket(msg);
                break;
            }
            case -30: {
                this.HandleServerPacket(msg);
                break;
            }
            case 62: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 61959), 2);
                PlayerCharacter character = WorldScene.FindCharacterById(msg.GetPacket().ReadInt());
                if (character != null) {
                    // The found character gets killCharId set to PlayerCharacter.k()'s id, other
                    // focus is cleared and it becomes charFocus.
                    character.killCharId = PlayerCharacter.k().charID;
                    PlayerCharacter.k().npcFocus = null;
                    PlayerCharacter.k().mobFocus = null;
                    PlayerCharacter.k().itemFocus = null;
                    PlayerCharacter.k().charFocus = character;
                    PlayerCharacter.ForceRefresh = true;
                    WorldScene.NoticeBox.AddMessage(character.cName + AppSettings.Text145, 0);
                }
                break;
            }
            case 63: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 59198), 2);
                // Here the id goes into PlayerCharacter.k().killCharId, and charFocus is null if
                // that id is not in the scene.
                PlayerCharacter.k().killCharId = msg.GetPacket().ReadInt();
                PlayerCharacter.k().npcFocus = null;
                PlayerCharacter.k().mobFocus = null;
                PlayerCharacter.k().itemFocus = null;
                PlayerCharacter.k().charFocus = WorldScene.FindCharacterById(PlayerCharacter.k().killCharId);
                PlayerCharacter.ForceRefresh = true;
                break;
            }
            case 64: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 62511), 2);
                // Starts as PlayerCharacter.k() but is replaced by the lookup result, which can be
                // null; -9999 is set on whatever character is found.
                PlayerCharacter character = PlayerCharacter.k();
                try {
                    character = WorldScene.FindCharacterById(msg.GetPacket().ReadInt());
                } catch (Exception ex) {
                    ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 57419) + ex.ToString());
                }
                if (character != null) {
                    character.killCharId = -9999;
                }
                break;
            }
            case 39: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 57720), 2);
                WorldScene.GetInstance().typeTradeOrder = 2;
                // typeTradeOrder was just set to 2, so the menu closes when typeTrade is also at
                // least 2.
                if (WorldScene.GetInstance().typeTrade >= 2 && WorldScene.GetInstance().typeTradeOrder >= 2) {
                    MenuUI.Close();
                }
                break;
            }
            case 57: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 60240), 2);
                EffectList menu = new EffectList();
                // One-item centred menu with action 88817.
                menu.Add(new MenuItem(msg.GetPacket().ReadString(), UiManager.instance, 88817, null));
                UiManager.menu.ShowCentered(menu, 3);
                break;
            }
            case 20: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 59470), 2);
                // Mob index is a signed byte here; moveFast becomes [0, mob x, mob y].
                Mob mob = (Mob)WorldScene.MobList.Get(msg.GetPacket().ReadByte());
                int charId = msg.GetPacket().ReadInt();
                PlayerCharacter character;
                if (charId == PlayerCharacter.k().charID) {
                    character = PlayerCharacter.k();
                } else {
                    character = WorldScene.FindCharacterById(charId);
                }
                if (character == null) {
                    break;
                }
                character.moveFast = new short[3];
                character.moveFast[0] = 0;
                character.moveFast[1] = (short)mob.x;
                character.moveFast[2] = (short)mob.y;
                break;
            }
            case 58: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 59470), 2);
                int charId = msg.GetPacket().ReadInt();
                PlayerCharacter mover;
                if (charId == PlayerCharacter.k().charID) {
                    mover = PlayerCharacter.k();
                } else {
                    mover = WorldScene.FindCharacterById(charId);
                }
                // x and y are read even when the mover is unknown, so the following id stays
                // aligned.
                if (mover != null) {
                    mover.moveFast = new short[3];
                    mover.moveFast[0] = 0;
                }
                short x = msg.GetPacket().ReadShort();
                short y = msg.GetPacket().ReadShort();
                if (mover != null) {
                    mover.moveFast[1] = x;
                    mover.moveFast[2] = y;
                }
                // An optional second id moves that character straight to x, y; if it is missing or
                // unknown, the exception is logged.
                try {
                    charId = msg.GetPacket().ReadInt();
                    PlayerCharacter target;
                    if (charId == PlayerCharacter.k().charID) {
                        target = PlayerCharacter.k();
                    } else {
                        target = WorldScene.FindCharacterById(charId);
                    }
                    target.ScreenX = x;
                    target.ScreenY = y;
                } catch (Exception ex) {
                    ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 61567) + ex.ToString());
                }
                break;
            }
            case 88: {
                string text = msg.GetPacket().ReadString();
                short value = msg.GetPacket().ReadShort();
                // The short is passed as the argument of the Text129 item, action 88818.
                UiManager.promptField.OpenForCommand(text, new MenuItem(AppSettings.Text129, UiManager.instance, 88818, value), ChatInputField.ModeAny);
                break;
            }
            case 27: {
                EffectList menu = new EffectList();
                // A leading string is skipped.
                msg.GetPacket().ReadString();
                // Each option is a caption and a short value, given action 88819.
                int count = msg.GetPacket().ReadByte();
                for (int i = 0; i < count; i++) {
                    string caption = msg.GetPacket().ReadString();
                    short value = msg.GetPacket().ReadShort();
                    menu.Add(new MenuItem(caption, UiManager.instance, 88819, value));
                }
                UiManager.menu.ShowAtBottom(menu, 3);
                break;
            }
            case 33: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 58165), 2);
                MenuUI.Hide();
                UiManager.ClearKeys();
                UiManager.ClearPointer();
                EffectList menu = new EffectList();
                try {
                    // Reads captions until a read throws; that exception is what ends the loop.
                    while (true) {
                        string caption = msg.GetPacket().ReadString();
                        menu.Add(new MenuItem(caption, UiManager.instance, 88822, null));
                    }
                } catch (Exception ex) {
                    ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 57429) + ex.ToString());
                }
                // Without npcFocus the server items are dropped and the method returns; otherwise
                // the focused NPC's template menu entries follow with action 88820.
                if (PlayerCharacter.k().npcFocus == null) {
                    return;
                }
                for (int i = 0; i < PlayerCharacter.k().npcFocus.template.menu.Length; i++) {
                    string[] entry = PlayerCharacter.k().npcFocus.template.menu[i];
                    menu.Add(new MenuItem(entry[0], UiManager.instance, 88820, entry));
                }
                UiManager.menu.ShowCentered(menu, 3);
                break;
            }
            case 40: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 58270), 2);
                // taskTimer is 150 here, 100 for a next step and 50 for count updates.
                UiManager.taskTimer = 150;
                short taskId = msg.GetPacket().ReadShort();
                sbyte index = msg.GetPacket().ReadByte();
                string name = msg.GetPacket().ReadString();
                name = Logger.UnescapeNewlines(name);
                string detail = msg.GetPacket().ReadString();
                detail = Logger.UnescapeNewlines(detail);
                // The sub-step count sizes subNames, contents, counts and WorldScene.gp and gq
                // together.
                string[] subNames = new string[msg.GetPacket().ReadByte()];
                string[] contents = new string[subNames.Length];
                WorldScene.gp = new int[subNames.Length];
                WorldScene.gq = new int[subNames.Length];
                short[] counts = new short[subNames.Length];
                short count = -1;
                for (int i = 0; i < subNames.Length; i++) {
                    string subName = msg.GetPacket().ReadString();
                    subName = Logger.UnescapeNewlines(subName);
                    WorldScene.gp[i] = msg.GetPacket().ReadByte();
                    WorldScene.gq[i] = msg.GetPacket().ReadShort();
                    string content = msg.GetPacket().ReadString();
                    content = Logger.UnescapeNewlines(content);
                    // counts default to -1 in case the count block below is absent; empty sub
                    // names leave their subNames and contents slots null.
                    counts[i] = -1;
                    if (!subName.Equals(string.Empty)) {
                        subNames[i] = subName;
                        contents[i] = content;
                    }
                }
                // The overall count and per-step counts are optional; a failed read keeps the
                // defaults.
                try {
                    count = msg.GetPacket().ReadShort();
                    for (int i = 0; i < subNames.Length; i++) {
                        counts[i] = msg.GetPacket().ReadShort();
                    }
                } catch (Exception ex) {
                    ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 60422) + ex.ToString());
                }
                PlayerCharacter.k().taskMaint = new TaskData(taskId, index, name, detail, subNames, counts, count, contents);
                if (PlayerCharacter.k().npcFocus != null) {
                    Npc.RefreshTaskNpc();
                }
                PlayerCharacter.ShowTaskUpdateEffect(false);
                break;
            }
            case 41: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 58144), 2);
                UiManager.taskTimer = 100;
                Logger.Log(StringDecoder.DecodeWithExpiry("", 59983));
                // Moves taskMaint to the next step and resets its count to 0.
                PlayerCharacter.k().taskMaint.index++;
                PlayerCharacter.k().taskMaint.count = 0;
                Npc.RefreshTaskNpc();
                PlayerCharacter.ShowTaskUpdateEffect(true);
                break;
            }
            case 50: {
                sbyte count = msg.GetPacket().ReadByte();
                PanelWindow.MailList.Clear();
                for (int i = 0; i < count; i++) {
                    MailData mail = new MailData();
                    mail.id = msg.GetPacket().ReadShort();
                    mail.main = msg.GetPacket().ReadString();
                    mail.content = msg.GetPacket().ReadString();
                    PanelWindow.MailList.Add(mail);
                    // A mail counts as read when an int is stored under its id; -1 from LoadInt
                    // means unread.
                    mail.hasRead = StringUtil.LoadInt(mail.id + string.Empty) != -1;
                }
                UiManager.bny.Open(23);
                UiManager.bny.Show();
                break;
            }
            case 43: {
                UiManager.taskTimer = 50;
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 59315), 2);
                PlayerCharacter.k().taskMaint.count = msg.GetPacket().ReadShort();
                if (PlayerCharacter.k().npcFocus != null) {
                    Npc.RefreshTaskNpc();
                }
                break;
            }
            case 90: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 58470), 2);
                this.ReadItems(msg);
                break;
            }
            case 29: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 59476), 2);
                WorldScene.GetInstance().StartNumberRoll(msg);
                break;
            }
            case -21: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 59189), 2);
                short itemMapId = msg.GetPacket().ReadShort();
                // Removes only the first drop with this id.
                for (int i = 0; i < WorldScene.ItemList.c(); i++) {
                    if (((ItemDrop)WorldScene.ItemList.Get(i)).itemMapID == itemMapId) {
                        WorldScene.ItemList.RemoveAt(i);
                        break;
                    }
                }
                break;
            }
            case -20: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 58681), 2);
                PlayerCharacter.k().itemFocus = null;
                short itemMapId = msg.GetPacket().ReadShort();
                for (int i = 0; i < WorldScene.ItemList.c(); i++) {
                    ItemDrop drop = (ItemDrop)WorldScene.ItemList.Get(i);
                    if (drop.itemMapID == itemMapId) {
                        // The pickup animates toward 10 pixels above PlayerCharacter.k().
                        drop.StartPickUp(PlayerCharacter.k().ScreenX, PlayerCharacter.k().ScreenY - 10);
                        string text = msg.GetPacket().ReadString();
                        int amount = 0;
                        try {
                            // A short is read first; for types 9, 10 and 34 a second short
                            // replaces it and is added to xu, luong or luongKhoa.
                            amount = msg.GetPacket().ReadShort();
                            if (drop.template.type == 9) {
                                amount = msg.GetPacket().ReadShort();
                                PlayerCharacter.k().xu += amount;
                            } else if (drop.template.type == 10) {
                                amount = msg.GetPacket().ReadShort();
                                PlayerCharacter.k().luong += amount;
                            } else if (drop.template.type == 34) {
                                amount = msg.GetPacket().ReadShort();
                                PlayerCharacter.k().luongKhoa += amount;
                            }
                        } catch (Exception) {
                        }
                        // Empty text: types 9, 10 and 34 show the amount with a decoded prefix
                        // when non-negative, other items post a notice that omits the amount when
                        // it is 0 or less. One-character text is only logged; longer text goes to
                        // the notice box.
                        if (text.Equals(string.Empty)) {
                            if (drop.template.type == 9) {
                                WorldScene.AddDamageText((amount >= 0 ? StringDecoder.DecodeWithExpiry("", 60815) : string.Empty) + amount, PlayerCharacter.k().ScreenX, PlayerCharacter.k().ScreenY - PlayerCharacter.k().HeightOffset, 0, -2, ColorCodes.moneyGainFont);
                                EffectPlayer.GetInstance().PlayPickupSound();
                            } else if (drop.template.type == 10) {
                                WorldScene.AddDamageText((amount >= 0 ? StringDecoder.DecodeWithExpiry("", 60815) : string.Empty) + amount, PlayerCharacter.k().ScreenX, PlayerCharacter.k().ScreenY - PlayerCharacter.k().HeightOffset, 0, -2, ColorCodes.adp);
                                EffectPlayer.GetInstance().PlayPickupSound();
                            } else if (drop.template.type == 34) {
                                WorldScene.AddDamageText((amount >= 0 ? StringDecoder.DecodeWithExpiry("", 60815) : string.Empty) + amount, PlayerCharacter.k().ScreenX, PlayerCharacter.k().ScreenY - PlayerCharacter.k().HeightOffset, 0, -2, ColorCodes.adn);
                                EffectPlayer.GetInstance().PlayPickupSound();
                            } else {
                                WorldScene.NoticeBox.AddMessage(AppSettings.Text147 + StringDecoder.DecodeWithExpiry("", 62121) + (amount <= 0 ? string.Empty : amount + StringDecoder.DecodeWithExpiry("", 62121)) + drop.template.name, 0);
                                EffectPlayer.GetInstance().PlayPickupSound();
                            }
                            // A positive amount with petFollow smallID 4683 adds effect 55 at the
                            // pet and at the character.
                            if (amount > 0 && PlayerCharacter.k().petFollow != null && PlayerCharacter.k().petFollow.smallID == 4683) {
                                PacketSender.AddEffect(55, PlayerCharacter.k().petFollow.cmx, PlayerCharacter.k().petFollow.cmy, 1);
                                PacketSender.AddEffect(55, PlayerCharacter.k().ScreenX, PlayerCharacter.k().ScreenY, 1);
                            }
                        } else if (text.Length == 1) {
                            ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 58385) + text);
                        } else {
                            WorldScene.NoticeBox.AddMessage(text, 0);
                        }
                        break;
                    }
                }
                break;
            }
            case -19: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 60580), 2);
                short itemMapId = msg.GetPacket().ReadShort();
                // The drop moves to the other character, which turns toward it; equal x leaves
                // direction unchanged.
                PlayerCharacter character = WorldScene.FindCharacterById(msg.GetPacket().ReadInt());
                for (int i = 0; i < WorldScene.ItemList.c(); i++) {
                    ItemDrop drop = (ItemDrop)WorldScene.ItemList.Get(i);
                    if (drop.itemMapID == itemMapId) {
                        if (character == null) {
                            return;
                        }
                        drop.StartPickUp(character.ScreenX, character.ScreenY - 10);
                        if (drop.x < character.ScreenX) {
                            character.cdir = -1;
                        } else if (drop.x > character.ScreenX) {
                            character.cdir = 1;
                        }
                        break;
                    }
                }
                break;
            }
            case -18: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 58070), 2);
                int bagIndex = msg.GetPacket().ReadByte();
                // Arguments read left to right: item map id, then two shorts after the position;
                // the template comes from the bag slot, which is emptied afterwards.
                WorldScene.ItemList.Add(new ItemDrop(msg.GetPacket().ReadShort(), PlayerCharacter.k().arrItemBag[bagIndex].template.id, PlayerCharacter.k().ScreenX, PlayerCharacter.k().ScreenY, msg.GetPacket().ReadShort(), msg.GetPacket().ReadShort()));
                PlayerCharacter.k().arrItemBag[bagIndex] = null;
                break;
            }
            case 68: {
                Logger.Log(StringDecoder.DecodeWithExpiry("", 63243));
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 59627), 2);
                short itemMapId = msg.GetPacket().ReadShort();
                short templateId = msg.GetPacket().ReadShort();
                int x = msg.GetPacket().ReadShort();
                int y = msg.GetPacket().ReadShort();
                int playerId = msg.GetPacket().ReadInt();
                short extra = 0;
                // Player id -2 carries one extra short.
                if (playerId == -2) {
                    extra = msg.GetPacket().ReadShort();
                }
                ItemDrop drop = new ItemDrop(playerId, itemMapId, templateId, x, y, extra);
                WorldScene.ItemList.Add(drop);
                break;
            }
            case 69: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 57769), 2);
                // Index byte then quantity short, read left to right.
                PlayerCharacter.k().arrItemBag[msg.GetPacket().ReadByte()].quantity = msg.GetPacket().ReadShort();
                break;
            }
            case -14: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 61557), 2);
                PlayerCharacter character = WorldScene.FindCharacterById(msg.GetPacket().ReadInt());
                if (character == null) {
                    return;
                }
                // Dropped at the character's position; the four shorts are read left to right.
                WorldScene.ItemList.Add(new ItemDrop(msg.GetPacket().ReadShort(), msg.GetPacket().ReadShort(), character.ScreenX, character.ScreenY, msg.GetPacket().ReadShort(), msg.GetPacket().ReadShort()));
                break;
            }
            case -22: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 61270), 2);
                // Map change: flags set, timers zeroed, every focus cleared, testCharId and
                // killCharId reset to -9999, menus and dialogs closed, then WorldScene shows.
                PlayerCharacter.FusionReady = true;
                PlayerCharacter.isChangingMap = true;
                WorldScene.GetInstance().timeStartMap = 0;
                WorldScene.GetInstance().timeLengthMap = 0;
                PlayerCharacter.k().mobFocus = null;
                PlayerCharacter.k().npcFocus = null;
                PlayerCharacter.k().charFocus = null;
                PlayerCharacter.k().itemFocus = null;
                PlayerCharacter.k().focus.Clear();
                PlayerCharacter.k().testCharId = -9999;
                PlayerCharacter.k().killCharId = -9999;
                UiManager.CloseMenuAndDialog();
                WorldScene.GetInstance().Show();
                WorldScene.GetInstance().center = null;
                break;
            }
            case -70: {
                Logger.Log(StringDecoder.DecodeWithExpiry("", 57988));
                UiManager.CloseDialog();
                int avatar = msg.GetPacket().ReadShort();
                string text = msg.GetPacket().ReadString();
                // A temporary Npc with id -1 supplies the avatar for the dialog.
                Npc npc = new Npc(-1, 0, 0, 0, 0, 0);
                npc.avatar = avatar;
                DetailPanel.ShowMessageDialog(text, 100000, npc);
                sbyte type = msg.GetPacket().ReadByte();
                // Type 0 gives one Text110 button at centre minus 35; type 1 gives a server
                // caption with its action string at centre minus 75 and Text110 at centre plus 11,
                // both 35 pixels above the bottom.
                if (type == 0) {
                    DetailPanel.messageDialog.cmdMsg1 = new MenuItem(AppSettings.Text110, DetailPanel.messageDialog, 1001, null);
                    DetailPanel.messageDialog.cmdMsg1.x = UiManager.screenWidth / 2 - 35;
                    DetailPanel.messageDialog.cmdMsg1.y = UiManager.screenHeight - 35;
                }
                if (type == 1) {
                    string action = msg.GetPacket().ReadString();
                    string caption = msg.GetPacket().ReadString();
                    DetailPanel.messageDialog.cmdMsg1 = new MenuItem(caption, DetailPanel.messageDialog, 1000, action);
                    DetailPanel.messageDialog.cmdMsg1.x = UiManager.screenWidth / 2 - 75;
                    DetailPanel.messageDialog.cmdMsg1.y = UiManager.screenHeight - 35;
                    DetailPanel.messageDialog.cmdMsg2 = new MenuItem(AppSettings.Text110, DetailPanel.messageDialog, 1001, null);
                    DetailPanel.messageDialog.cmdMsg2.x = UiManager.screenWidth / 2 + 11;
                    DetailPanel.messageDialog.cmdMsg2.y = UiManager.screenHeight - 35;
                }
                break;
            }
            case 38: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 61032), 2);
                MenuUI.Hide();
                int npcTemplateId = msg.GetPacket().ReadShort();
                Logger.Log(StringDecoder.DecodeWithExpiry("", 63308) + npcTemplateId);
                string text = msg.GetPacket().ReadString();
                text = Logger.UnescapeNewlines(text);
                // If a scene NPC has the template id it speaks and the method returns; otherwise a
                // new Npc is built and an optional avatar short is read.
                for (int i = 0; i < WorldScene.NpcList.c(); i++) {
                    Npc npc = (Npc)WorldScene.NpcList.Get(i);
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 62696) + npc.template.npcTemplateId);
                    if (npc.template.npcTemplateId == npcTemplateId) {
                        DetailPanel.ShowNpcChat(text, 100000, npc);
                        UiManager.bny.CloseAndReset();
                        return;
                    }
                }
                Npc speaker = new Npc(npcTemplateId, 0, 0, 0, npcTemplateId, WorldScene.NoticeBox.charId[PlayerCharacter.k().cgender][2]);
                // Template 5 also gets charID 5.
                if (speaker.template.npcTemplateId == 5) {
                    speaker.charID = 5;
                }
                try {
                    speaker.avatar = msg.GetPacket().ReadShort();
                } catch (Exception) {
                }
                DetailPanel.ShowNpcChat(text, 100000, speaker);
                UiManager.bny.CloseAndReset();
                break;
            }
            case 32: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 57457), 2);
                int npcTemplateId = msg.GetPacket().ReadShort();
                for (int i = 0; i < WorldScene.NpcList.c(); i++) {
                    Npc npc = (Npc)WorldScene.NpcList.Get(i);
                    // The menu goes to a scene NPC only if it has the template and is
                    // PlayerCharacter.k().npcFocus; the fields are read inside that match, so a
                    // non-match reads them in the fallback below.
                    if (npc.template.npcTemplateId == npcTemplateId && npc.Equals(PlayerCharacter.k().npcFocus)) {
                        string text = msg.GetPacket().ReadString();
                        string[] options = new string[msg.GetPacket().ReadByte()];
                        for (int j = 0; j < options.Length; j++) {
                            options[j] = msg.GetPacket().ReadString();
                        }
                        WorldScene.GetInstance().ShowNpcMenu(options, npc);
                        DetailPanel.ShowNpcMenuChat(text, 100000, npc);
                        return;
                    }
                }
                // Fallback speaker built from the template id and NoticeBox.charId for the
                // character's gender.
                Npc speaker = new Npc(npcTemplateId, 0, -100, 100, npcTemplateId, WorldScene.NoticeBox.charId[PlayerCharacter.k().cgender][2]);
                Logger.Log(PlayerCharacter.k().npcFocus == null ? StringDecoder.DecodeWithExpiry("", 59345) : StringDecoder.DecodeWithExpiry("", 60771));
                string menuText = msg.GetPacket().ReadString();
                string[] menuOptions = new string[msg.GetPacket().ReadByte()];
                for (int i = 0; i < menuOptions.Length; i++) {
                    menuOptions[i] = msg.GetPacket().ReadString();
                }
                try {
                    short avatar = msg.GetPacket().ReadShort();
                    speaker.avatar = avatar;
                } catch (Exception) {
                }
                Logger.Log(PlayerCharacter.k().npcFocus == null ? StringDecoder.DecodeWithExpiry("", 59345) : StringDecoder.DecodeWithExpiry("", 60771));
                WorldScene.GetInstance().ShowNpcMenu(menuOptions, speaker);
                DetailPanel.ShowNpcMenuChat(menuText, 100000, speaker);
                break;
            }
            case 24: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 59006), 2);
                PlayerCharacter.k().xuInBox = msg.GetPacket().ReadInt();
                // Box size is unsigned; each filled slot gets typeUI 4 and indexUI i.
                PlayerCharacter.k().arrItemBox = new ItemSlot[msg.GetPacket().ReadUnsignedByte()];
                for (int i = 0; i < PlayerCharacter.k().arrItemBox.Length; i++) {
                    short templateId = msg.GetPacket().ReadShort();
                    if (templateId != -1) {
                        PlayerCharacter.k().arrItemBox[i] = new ItemSlot();
                        PlayerCharacter.k().arrItemBox[i].typeUI = 4;
                        PlayerCharacter.k().arrItemBox[i].indexUI = i;
                        PlayerCharacter.k().arrItemBox[i].template = ItemTable.GetTemplate(templateId);
                        PlayerCharacter.k().arrItemBox[i].isLock = msg.GetPacket().ReadBool();
                        // The upgrade byte is present only for equipment items.
                        if (PlayerCharacter.k().arrItemBox[i].IsEquipment()) {
                            PlayerCharacter.k().arrItemBox[i].upgrade = msg.GetPacket().ReadByte();
                        }
                        PlayerCharacter.k().arrItemBox[i].isExpires = msg.GetPacket().ReadBool();
                        PlayerCharacter.k().arrItemBox[i].quantity = msg.GetPacket().ReadShort();
                    }
                }
                break;
            }
            case 7: {
                sbyte type = msg.GetPacket().ReadByte();
                short iconId = msg.GetPacket().ReadShort();
                string text = msg.GetPacket().ReadString();
                UiManager.bny.ShowTextWithIcon(type, text, iconId);
                break;
            }
            case 6: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 62019), 2);
                // Three ints in order: xu, luong, luongKhoa.
                PlayerCharacter.k().xu = msg.GetPacket().ReadInt();
                PlayerCharacter.k().luong = msg.GetPacket().ReadInt();
                PlayerCharacter.k().luongKhoa = msg.GetPacket().ReadInt();
                UiManager.CloseDialog();
                break;
            }
            case -24: {
                // Map load: scene lists and popups are cleared and header fields read into
                // GameConfig.
                PlayerCharacter.isLoadingMap = true;
                ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 60312));
                WorldScene.GetInstance().magicTree = null;
                UiManager.isLoadingMap = true;
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 62407), 2);
                WorldScene.ClearEntityLists();
                UiManager.CloseDialog();
                GameConfig.townPortals.Clear();
                MapPopup.popups.Clear();
                Clock.RequestUnload();
                GameConfig.ba = msg.GetPacket().ReadUnsignedByte();
                GameConfig.bh = msg.GetPacket().ReadByte();
                GameConfig.tilesetId = msg.GetPacket().ReadByte();
                GameConfig.bgType = msg.GetPacket().ReadByte();
                ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 62331) + GameConfig.bh + StringDecoder.DecodeWithExpiry("", 62181) + GameConfig.be + StringDecoder.DecodeWithExpiry("", 58207));
                GameConfig.bg = msg.GetPacket().ReadByte();
                GameConfig.mapName = msg.GetPacket().ReadString();
                GameConfig.bc = msg.GetPacket().ReadByte();
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 58526), 2);
                // If LoadSavedMap throws, map data is requested for GameConfig.ba, this message is
                // kept in messWait and the method returns without reading the rest.
                try {
                    GameConfig.LoadSavedMap(GameConfig.ba);
                } catch (Exception) {
                    Network.GetInstance().RequestMapData(GameConfig.ba);
                    messWait = msg;
                    return;
                }
                // With the saved map loaded, ReadMapData reads the remaining map fields; an
                // optional flag then sets GameConfig.ax.
                this.ReadMapData(msg);
                try {
                    sbyte flag = msg.GetPacket().ReadByte();
                    GameConfig.ax = flag != 0;
                } catch (Exception) {
                }
                // The camera is set directly to its target values.
                WorldScene.CameraX = WorldScene.TargetCameraX;
                WorldScene.CameraY = WorldScene.TargetCameraY;
                break;
            }
            case -31: {
                // Low graphics skips this unless GameConfig.ba is 51; unlike -32, 103 is not
                // excepted.
                if (UiManager.isLowGraphics && GameConfig.ba != 51) {
                    return;
                }
                GameConfig.backgroundTemplates.Clear();
                short count = msg.GetPacket().ReadShort();
                ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 58551) + count);
                for (int i = 0; i < count; i++) {
                    BackgroundItem background = new BackgroundItem();
                    // Background ids are their positions in the list.
                    background.id = i;
                    background.idImage = msg.GetPacket().ReadShort();
                    background.layer = msg.GetPacket().ReadByte();
                    background.dx = msg.GetPacket().ReadShort();
                    background.dy = msg.GetPacket().ReadShort();
                    sbyte tileCount = msg.GetPacket().ReadByte();
                    background.tileX = new int[tileCount];
                    background.tileY = new int[tileCount];
                    for (int j = 0; j < tileCount; j++) {
                        background.tileX[j] = msg.GetPacket().ReadByte();
                        background.tileY[j] = msg.GetPacket().ReadByte();
                    }
                    GameConfig.backgroundTemplates.Add(background);
                }
                break;
            }
            case -4: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 63529), 2);
                // Character attacking mobs and then, optionally, characters; returns when the
                // attacker is unknown.
                PlayerCharacter attacker = WorldScene.FindCharacterById(msg.GetPacket().ReadInt());
                if (attacker == null) {
                    return;
                }
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 58005), 2);
                if ((GameConfig.GetTileTypeAt(attacker.ScreenX, attacker.ScreenY) & 2) == 2) {
                    attacker.StartSkillPaint(SkillDatabase.FindSkillById(msg.GetPacket().ReadUnsignedByte()), 0);
                } else {
                    attacker.StartSkillPaint(SkillDatabase.FindSkillById(msg.GetPacket().ReadUnsignedByte()), 1);
                }
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 62887), 2);
                // Mob target count is a signed byte; the first mob decides facing.
                attacker.attMobs = new Mob[msg.GetPacket().ReadByte()];
                for (int i = 0; i < attacker.attMobs.Length; i++) {
                    Mob target = (Mob)WorldScene.MobList.Get(msg.GetPacket().ReadByte());
                    attacker.attMobs[i] = target;
                    if (i == 0) {
                        if (attacker.ScreenX <= target.x) {
                            attacker.cdir = 1;
                        } else {
                            attacker.cdir = -1;
                        }
                    }
                }
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 58388), 2);
                attacker.charFocus = null;
                attacker.mobFocus = attacker.attMobs[0];
                // Up to 10 character ids are read until a read throws; count then holds how many
                // passes finished, including ids not found, so three ids followed by an empty
                // stream leave count 3.
                PlayerCharacter[] targets = new PlayerCharacter[10];
                int count = 0;
                try {
                    for (count = 0; count < targets.Length; count++) {
                        int charId = msg.GetPacket().ReadInt();
                        PlayerCharacter target;
                        if (charId == PlayerCharacter.k().charID) {
                            target = PlayerCharacter.k();
                        } else {
                            target = WorldScene.FindCharacterById(charId);
                        }
                        targets[count] = target;
                        if (count == 0 && target != null) {
                            if (attacker.ScreenX <= target.ScreenX) {
                                attacker.cdir = 1;
                            } else {
                                attacker.cdir = -1;
                            }
                        }
                    }
                } catch (Exception ex) {
                    ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 63120) + ex.ToString());
                }
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 62656), 2);
                // Character targets, when present, replace the mob focus.
                if (count > 0) {
                    attacker.attChars = new PlayerCharacter[count];
                    for (int i = 0; i < attacker.attChars.Length; i++) {
                        attacker.attChars[i] = targets[i];
                    }
                    attacker.charFocus = attacker.attChars[0];
                    attacker.mobFocus = null;
                }
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 60014), 2);
                break;
            }
            case 54: {
                PlayerCharacter attacker = WorldScene.FindCharacterById(msg.GetPacket().ReadInt());
                if (attacker == null) {
                    return;
                }
                int skillIndex = msg.GetPacket().ReadUnsignedByte();
                if ((GameConfig.GetTileTypeAt(attacker.ScreenX, attacker.ScreenY) & 2) == 2) {
                    attacker.StartSkillPaint(SkillDatabase.FindSkillById(skillIndex), 0);
                } else {
                    attacker.StartSkillPaint(SkillDatabase.FindSkillById(skillIndex), 1);
                }
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 57848), 2);
                // Same scheme for mobs: up to 10 indices until a read throws.
                Mob[] targets = new Mob[10];
                int count = 0;
                try {
                    UiManager.Log(StringDecoder.DecodeWithExpiry("", 60232), 2);
                    for (count = 0; count < targets.Length; count++) {
                        UiManager.Log(StringDecoder.DecodeWithExpiry("", 57872) + count, 2);
                        Mob target = (Mob)WorldScene.MobList.Get(msg.GetPacket().ReadByte());
                        targets[count] = target;
                        if (count == 0 && target != null) {
                            if (attacker.ScreenX <= target.x) {
                                attacker.cdir = 1;
                            } else {
                                attacker.cdir = -1;
                            }
                        }
                        UiManager.Log(StringDecoder.DecodeWithExpiry("", 62004) + count, 2);
                    }
                } catch (Exception ex) {
                    ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 57354) + ex.ToString());
                }
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 57679), 2);
                if (count > 0) {
                    attacker.attMobs = new Mob[count];
                    for (int i = 0; i < attacker.attMobs.Length; i++) {
                        attacker.attMobs[i] = targets[i];
                    }
                    attacker.charFocus = null;
                    attacker.mobFocus = attacker.attMobs[0];
                }
                break;
            }
            case -60: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 63348), 2);
                int attackerId = msg.GetPacket().ReadInt();
                int targetId = -1;
                if (attackerId != PlayerCharacter.k().charID) {
                    PlayerCharacter attacker = WorldScene.FindCharacterById(attackerId);
                    if (attacker == null) {
                        return;
                    }
                    // An attacker still moving is placed at its move end point before the skill
                    // starts.
                    if (attacker.currentMovePoint != null) {
                        attacker.cb(attacker.ScreenX, attacker.ScreenY, 10);
                        attacker.ScreenX = attacker.currentMovePoint.xEnd;
                        attacker.ScreenY = attacker.currentMovePoint.yEnd;
                    }
                    int skillIndex = msg.GetPacket().ReadUnsignedByte();
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 58266) + skillIndex);
                    if ((GameConfig.GetTileTypeAt(attacker.ScreenX, attacker.ScreenY) & 2) == 2) {
                        attacker.StartSkillPaint(SkillDatabase.FindSkillById(skillIndex), 0);
                    } else {
                        attacker.StartSkillPaint(SkillDatabase.FindSkillById(skillIndex), 1);
                    }
                    sbyte targetCount = msg.GetPacket().ReadByte();
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 61614) + targetCount);
                    PlayerCharacter[] targets = new PlayerCharacter[targetCount];
                    int count;
                    for (count = 0; count < targets.Length; count++) {
                        targetId = msg.GetPacket().ReadInt();
                        PlayerCharacter target;
                        if (targetId == PlayerCharacter.k().charID) {
                            target = PlayerCharacter.k();
                            // When PlayerCharacter.k() is a target and WorldScene.jt and ju are
                            // set while jv is not, one network call is made and jv is set so it is
                            // not repeated.
                            if (!WorldScene.jv && WorldScene.jt && WorldScene.ju) {
                                Network.GetInstance().@as(-1, -1);
                                WorldScene.jv = true;
                            }
                        } else {
                            target = WorldScene.FindCharacterById(targetId);
                        }
                        targets[count] = target;
                        if (count == 0 && target != null) {
                            if (attacker.ScreenX <= target.ScreenX) {
                                attacker.cdir = 1;
                            } else {
                                attacker.cdir = -1;
                            }
                        }
                    }
                    if (count > 0) {
                        attacker.attChars = new PlayerCharacter[count];
                        for (int i = 0; i < attacker.attChars.Length; i++) {
                            attacker.attChars[i] = targets[i];
                        }
                        attacker.mobFocus = null;
                        attacker.charFocus = attacker.attChars[0];
                    }
                } else {
                    // When the attacker is PlayerCharacter.k(), two bytes are skipped and only the
                    // target id is taken.
                    msg.GetPacket().ReadByte();
                    msg.GetPacket().ReadByte();
                    targetId = msg.GetPacket().ReadInt();
                }
                sbyte hasDamage = msg.GetPacket().ReadByte();
                Logger.Log(StringDecoder.DecodeWithExpiry("", 58208) + hasDamage);
                // Damage block when the flag is 1: effect type, damage, dead flag, critical flag;
                // the hit animates only for effect type 0.
                if (hasDamage == 1) {
                    sbyte effectType = msg.GetPacket().ReadByte();
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 57773) + effectType);
                    if (targetId == PlayerCharacter.k().charID) {
                        PlayerCharacter character = PlayerCharacter.k();
                        int damage = msg.ReadInt();
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 59433) + damage);
                        character.IsDead = msg.GetPacket().ReadBool();
                        if (character.IsDead) {
                            // Death of PlayerCharacter.k() sets FusionReady.
                            PlayerCharacter.FusionReady = true;
                        }
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 61257) + character.IsDead + StringDecoder.DecodeWithExpiry("", 59818));
                        bool isCritical = msg.GetPacket().ReadBool();
                        character.isCrit = isCritical;
                        character.isMob = false;
                        character.damHP = damage;
                        if (effectType == 0) {
                            character.TakeDamage(damage, 0, isCritical, false);
                        }
                    } else {
                        PlayerCharacter character = WorldScene.FindCharacterById(targetId);
                        if (character == null) {
                            return;
                        }
                        int damage = msg.ReadInt();
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 62559) + damage);
                        character.IsDead = msg.GetPacket().ReadBool();
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 61257) + character.IsDead + StringDecoder.DecodeWithExpiry("", 59818));
                        bool isCritical = msg.GetPacket().ReadBool();
                        character.isCrit = isCritical;
                        character.isMob = false;
                        character.damHP = damage;
                        if (effectType == 0) {
                            character.TakeDamage(damage, 0, isCritical, false);
                        }
                    }
                }
                break;
            }
            }

            // Second dispatch table, reached after the first switch unless a case returned or
            // threw.
            switch (msg.command) {
            case -2: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 60160), 22);
                int amount = msg.GetPacket().ReadInt();
                PlayerCharacter.k().yen += amount;
                // Positive amounts get a decoded prefix; 0 or less show the bare number, e.g. -5.
                WorldScene.AddDamageText(amount <= 0 ? string.Empty + amount : StringDecoder.DecodeWithExpiry("", 60815) + amount, PlayerCharacter.k().ScreenX, PlayerCharacter.k().ScreenY - PlayerCharacter.k().HeightOffset - 10, 0, -2, ColorCodes.moneyGainFont);
                break;
            }
            case 95: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 60160), 22);
                int amount = msg.GetPacket().ReadInt();
                PlayerCharacter.k().xu += amount;
                WorldScene.AddDamageText(amount <= 0 ? string.Empty + amount : StringDecoder.DecodeWithExpiry("", 60815) + amount, PlayerCharacter.k().ScreenX, PlayerCharacter.k().ScreenY - PlayerCharacter.k().HeightOffset - 10, 0, -2, ColorCodes.moneyGainFont);
                break;
            }
            case 96: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 59424), 22);
                // TaskInfo arguments are read left to right in this order.
                PlayerCharacter.k().taskOrders.Add(new TaskInfo(msg.GetPacket().ReadByte(), msg.GetPacket().ReadShort(), msg.GetPacket().ReadShort(), msg.GetPacket().ReadString(), msg.GetPacket().ReadString(), msg.GetPacket().ReadByte(), msg.GetPacket().ReadByte()));
                break;
            }
            case 97: {
                sbyte taskId = msg.GetPacket().ReadByte();
                // Updates the first order with the id; the count is read only when one matches.
                for (int i = 0; i < PlayerCharacter.k().taskOrders.c(); i++) {
                    TaskInfo order = (TaskInfo)PlayerCharacter.k().taskOrders.Get(i);
                    if (order.taskId == taskId) {
                        order.count = msg.GetPacket().ReadShort();
                        break;
                    }
                }
                break;
            }
            case -1: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 60160), 222);
                int amount = msg.GetPacket().ReadInt();
                PlayerCharacter.k().xu += amount;
                // Moves the amount from yen to xu.
                PlayerCharacter.k().yen -= amount;
                WorldScene.AddDamageText(StringDecoder.DecodeWithExpiry("", 60815) + amount, PlayerCharacter.k().ScreenX, PlayerCharacter.k().ScreenY - PlayerCharacter.k().HeightOffset - 10, 0, -2, ColorCodes.moneyGainFont);
                break;
            }
            case -3: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 57704), 2);
                sbyte type = msg.GetPacket().ReadByte();
                int amount = msg.GetPacket().ReadInt();
                // Type 0 adds to cPower, 1 to cTiemNang, 2 to both; UpdateLevel runs for any type.
                if (type == 0) {
                    PlayerCharacter.k().cPower += amount;
                }
                if (type == 1) {
                    PlayerCharacter.k().cTiemNang += amount;
                }
                if (type == 2) {
                    PlayerCharacter.k().cPower += amount;
                    PlayerCharacter.k().cTiemNang += amount;
                }
                PlayerCharacter.k().UpdateLevel();
                // Text is hidden when cTypePk is 3; a pet with smallID 5002 adds effects on
                // positive gains.
                if (PlayerCharacter.k().cTypePk != 3) {
                    WorldScene.AddDamageText((amount <= 0 ? string.Empty : StringDecoder.DecodeWithExpiry("", 60815)) + amount, PlayerCharacter.k().ScreenX, PlayerCharacter.k().ScreenY - PlayerCharacter.k().HeightOffset, 0, -4, ColorCodes.adp);
                    if (amount > 0 && PlayerCharacter.k().petFollow != null && PlayerCharacter.k().petFollow.smallID == 5002) {
                        PacketSender.AddEffect(55, PlayerCharacter.k().petFollow.cmx, PlayerCharacter.k().petFollow.cmy, 1);
                        PacketSender.AddEffect(55, PlayerCharacter.k().ScreenX, PlayerCharacter.k().ScreenY, 1);
                    }
                }
                break;
            }
            case -5: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 60109), 2);
                int charId = msg.GetPacket().ReadInt();
                int clanId = msg.GetPacket().ReadInt();
                PlayerCharacter character;
                // Clan id -100 builds a fi instead of a PlayerCharacter; both branches set the
                // same ids.
                if (clanId != -100) {
                    character = new PlayerCharacter();
                    character.charID = charId;
                    character.clanID = clanId;
                } else {
                    character = new fi();
                    character.charID = charId;
                    character.clanID = clanId;
                }
                if (character.clanID == -2) {
                    character.isCopy = true;
                }
                // The fields in this block are read only if ReadCharacterData succeeds; the flag,
                // fusion and aura fields after it are read either way.
                if (this.ReadCharacterData(character, msg)) {
                    sbyte teleportType = msg.GetPacket().ReadByte();
                    // Teleport effect for characters at ScreenY 10 or less, with type not 0 or 2;
                    // type 1 passes gender.
                    if (character.ScreenY <= 10 && teleportType != 0 && teleportType != 2) {
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 58844) + character.ScreenX + StringDecoder.DecodeWithExpiry("", 62262) + character.ScreenY);
                        Teleporter teleporter = new Teleporter(character.ScreenX, character.ScreenY, character.head, character.cdir, 1, false, teleportType != 1 ? teleportType : character.cgender);
                        teleporter.id = character.charID;
                        character.isTeleport = true;
                        Teleporter.Recycle(teleporter);
                    }
                    if (teleportType == 2) {
                        character.BecomeVisible();
                    }
                    // Links an existing summoned mob whose mobId is this character's id, placed 40
                    // above it.
                    for (int i = 0; i < WorldScene.MobList.c(); i++) {
                        Mob mob = (Mob)WorldScene.MobList.Get(i);
                        if (mob != null && mob.isMobMe && mob.mobId == character.charID) {
                            Logger.Log(StringDecoder.DecodeWithExpiry("", 60789));
                            character.mobMe = mob;
                            character.mobMe.x = character.ScreenX;
                            character.mobMe.y = character.ScreenY - 40;
                            break;
                        }
                    }
                    // Added only if not already in CharacterList.
                    if (WorldScene.FindCharacterById(character.charID) == null) {
                        WorldScene.CharacterList.Add(character);
                    }
                    character.isMonkey = msg.GetPacket().ReadByte();
                    short mountId = msg.GetPacket().ReadShort();
                    Logger.Log(StringDecoder.DecodeWithExpiry("", 58046) + mountId + StringDecoder.DecodeWithExpiry("", 58480));
                    // -1 means no mount. 346 to 348 non-VIP, 349 to 351 VIP, 396 event, 532
                    // special; other ids at or above PlayerCharacter.auf go into idMount, lower
                    // ones only set isHaveMount.
                    if (mountId != -1) {
                        character.isHaveMount = true;
                        if (mountId == 346 || mountId == 347 || mountId == 348) {
                            character.isMountVip = false;
                        } else if (mountId == 349 || mountId == 350 || mountId == 351) {
                            character.isMountVip = true;
                        } else if (mountId == 396) {
                            character.isEventMount = true;
                        } else if (mountId == 532) {
                            character.isSpeacialMount = true;
                        } else if (mountId >= PlayerCharacter.auf) {
                            character.idMount = mountId;
                        }
                    } else {
                        character.isHaveMount = false;
                    }
                }
                sbyte flag = msg.GetPacket().ReadByte();
                Logger.Log(StringDecoder.DecodeWithExpiry("", 59016) + flag);
                character.cFlag = flag;
                character.flagImage = flag;
                character.isNhapThe = msg.GetPacket().ReadByte() == 1;
                // Aura id is optional.
                try {
                    character.idAuraEff = msg.GetPacket().ReadShort();
                } catch (Exception) {
                }
                WorldScene.GetInstance().ClearFocusIfPeaceful(character.charID, character.cFlag);
                break;
            }
            case -7: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 60432), 2);
                int charId = msg.GetPacket().ReadInt();
                ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 61995) + charId);
                // Scans CharacterList until a null entry or a match; the first match gets the move
                // target.
                for (int i = 0; i < WorldScene.CharacterList.c(); i++) {
                    PlayerCharacter character = null;
                    try {
                        character = (PlayerCharacter)WorldScene.CharacterList.Get(i);
                    } catch (Exception ex) {
                        ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 63196) + ex.ToString());
                    }
                    if (character == null) {
                        break;
                    }
                    if (character.charID != charId) {
                        continue;
                    }
                    UiManager.Log(StringDecoder.DecodeWithExpiry("", 61986) + i, 2);
                    character.SetMoveState(msg.GetPacket().ReadShort(), msg.GetPacket().ReadShort(), 0);
                    character.lastUpdateTime = Clock.CurrentTimeMillis();
                    break;
                }
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 58056), 2);
                break;
            }
            case -6: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 58846), 2);
                int charId = msg.GetPacket().ReadInt();
                for (int i = 0; i < WorldScene.CharacterList.c(); i++) {
                    PlayerCharacter character = (PlayerCharacter)WorldScene.CharacterList.Get(i);
                    if (character != null && character.charID == charId) {
                        // Effect 60 unless invisible or using plane; characters using plane stay
                        // in the list.
                        if (!character.isInvisiblez && !character.isUsePlane) {
                            PacketSender.AddEffect(60, character.ScreenX, character.ScreenY, 1);
                        }
                        if (!character.isUsePlane) {
                            WorldScene.CharacterList.RemoveAt(i);
                        }
                        return;
                    }
                }
                break;
            }
            case -13: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 59570), 2);
                int index = msg.GetPacket().ReadUnsignedByte();
                // Range check on the index; the respawn resets position, status 5, and sets hp and
                // maxHp equal.
                if (index > WorldScene.MobList.c() - 1 || index < 0) {
                    return;
                }
                Mob mob = (Mob)WorldScene.MobList.Get(index);
                mob.sys = msg.GetPacket().ReadByte();
                mob.levelBoss = msg.GetPacket().ReadByte();
                if (mob.levelBoss != 0) {
                    mob.typeSuperEff = Logger.RandomRange(0, 3);
                }
                mob.x = mob.xFirst;
                mob.y = mob.yFirst;
                mob.status = 5;
                mob.injureThenDie = false;
                mob.hp = msg.GetPacket().ReadInt();
                mob.maxHp = mob.hp;
                PacketSender.AddEffect(60, mob.x, mob.y, 1);
                break;
            }
            case -9: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 60069), 2);
                Mob mob = null;
                try {
                    mob = (Mob)WorldScene.MobList.Get(msg.GetPacket().ReadUnsignedByte());
                } catch (Exception) {
                }
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 60439), 2);
                if (mob != null) {
                    mob.hp = msg.ReadInt();
                    int damage = msg.ReadInt();
                    // Damage 1 returns right after hp is set, with no text or effect.
                    if (damage == 1) {
                        return;
                    }
                    bool isCritical = false;
                    try {
                        isCritical = msg.GetPacket().ReadBool();
                    } catch (Exception) {
                    }
                    sbyte effectId = msg.GetPacket().ReadByte();
                    if (effectId != -1) {
                        MapEffects.Add(new Effect(effectId, mob.x, mob.GetSecond(), 3, 1, -1));
                    }
                    UiManager.Log(StringDecoder.DecodeWithExpiry("", 57690), 2);
                    // Critical is checked before zero damage.
                    if (isCritical) {
                        WorldScene.AddDamageText(StringDecoder.DecodeWithExpiry("", 60393) + damage, mob.x, mob.GetSecond() - mob.GetFourth(), 0, -2, ColorCodes.criticalDamageFont);
                    } else if (damage == 0) {
                        mob.x = mob.xFirst;
                        mob.y = mob.yFirst;
                        WorldScene.AddDamageText(AppSettings.Text207, mob.x, mob.GetSecond() - mob.GetFourth(), 0, -2, ColorCodes.noDamageFont);
                    } else {
                        WorldScene.AddDamageText(StringDecoder.DecodeWithExpiry("", 60393) + damage, mob.x, mob.GetSecond() - mob.GetFourth(), 0, -2, ColorCodes.damageFont);
                    }
                }
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 59627), 2);
                break;
            }
            case -12: {
                Logger.Log(StringDecoder.DecodeWithExpiry("", 60525));
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 58261), 2);
                Mob mob = null;
                try {
                    mob = (Mob)WorldScene.MobList.Get(msg.GetPacket().ReadUnsignedByte());
                } catch (Exception) {
                    ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 58203) + msg.command);
                }
                // Only a mob whose status is not 0 dies; drops are read inside try.
                if (mob != null && mob.status != 0) {
                    mob.StartDying();
                    try {
                        int damage = msg.ReadInt();
                        bool isCritical = msg.GetPacket().ReadBool();
                        if (isCritical) {
                            WorldScene.AddDamageText(StringDecoder.DecodeWithExpiry("", 60393) + damage, mob.x, mob.y - mob.height, 0, -2, ColorCodes.criticalDamageFont);
                        } else {
                            WorldScene.AddDamageText(StringDecoder.DecodeWithExpiry("", 60393) + damage, mob.x, mob.y - mob.height, 0, -2, ColorCodes.damageFont);
                        }
                        sbyte dropCount = msg.GetPacket().ReadByte();
                        for (int i = 0; i < dropCount; i++) {
                            ItemDrop drop = new ItemDrop(msg.GetPacket().ReadShort(), msg.GetPacket().ReadShort(), mob.x, mob.y, msg.GetPacket().ReadShort(), msg.GetPacket().ReadShort());
                            int playerId = msg.GetPacket().ReadInt();
                            drop.playerId = playerId;
                            Logger.Log(StringDecoder.DecodeWithExpiry("", 58545) + playerId + StringDecoder.DecodeWithExpiry("", 57635) + PlayerCharacter.k().charID);
                            WorldScene.ItemList.Add(drop);
                            // A drop within 24 pixels on both axes clears charFocus.
                            if (Logger.Abs(drop.y - PlayerCharacter.k().ScreenY) < 24 && Logger.Abs(drop.x - PlayerCharacter.k().ScreenX) < 24) {
                                PlayerCharacter.k().charFocus = null;
                            }
                        }
                    } catch (Exception ex) {
                        ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 58270) + ex.ToString() + StringDecoder.DecodeWithExpiry("", 60812) + msg.command);
                    }
                }
                break;
            }
            case -11: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 62482), 2);
                Mob mob = null;
                try {
                    int index = msg.GetPacket().ReadUnsignedByte();
                    mob = (Mob)WorldScene.MobList.Get(index);
                } catch (Exception) {
                    ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 61071) + msg.command);
                }
                if (mob != null) {
                    // Mob attacks PlayerCharacter.k(): MP damage is optional and defaults to 0.
                    PlayerCharacter.k().IsDead = false;
                    PlayerCharacter.FusionReady = false;
                    int damage = msg.ReadInt();
                    int mpDamage;
                    try {
                        mpDamage = msg.ReadInt();
                    } catch (Exception) {
                        mpDamage = 0;
                    }
                    if (mob.isBusyAttackSomeOne) {
                        PlayerCharacter.k().TakeDamage(damage, mpDamage, false, true);
                    } else {
                        mob.dame = damage;
                        mob.dameMp = mpDamage;
                        mob.AttackCharacter(PlayerCharacter.k());
                    }
                }
                break;
            }
            case -10: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 60794), 2);
                Mob mob = null;
                try {
                    mob = (Mob)WorldScene.MobList.Get(msg.GetPacket().ReadUnsignedByte());
                } catch (Exception) {
                }
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 58212), 2);
                if (mob != null) {
                    UiManager.Log(StringDecoder.DecodeWithExpiry("", 59617), 2);
                    PlayerCharacter character = WorldScene.FindCharacterById(msg.GetPacket().ReadInt());
                    if (character == null) {
                        return;
                    }
                    UiManager.Log(StringDecoder.DecodeWithExpiry("", 57789), 2);
                    int hpLeft = msg.ReadInt();
                    // Damage is derived: Hp 500 and hpLeft 420 give dame 80.
                    mob.dame = character.Hp - hpLeft;
                    character.cHPNew = hpLeft;
                    UiManager.Log(StringDecoder.DecodeWithExpiry("", 59707), 2);
                    try {
                        character.Mp = msg.ReadInt();
                    } catch (Exception) {
                    }
                    UiManager.Log(StringDecoder.DecodeWithExpiry("", 62332), 2);
                    if (mob.isBusyAttackSomeOne) {
                        character.TakeDamage(mob.dame, 0, false, true);
                    } else {
                        mob.AttackCharacter(character);
                    }
                    UiManager.Log(StringDecoder.DecodeWithExpiry("", 57680), 2);
                }
                break;
            }
            case -17: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 63027), 2);
                // Revive position x then y; power is optional.
                PlayerCharacter.k().meDead = true;
                PlayerCharacter.k().cPk = msg.GetPacket().ReadByte();
                PlayerCharacter.k().Revive(msg.GetPacket().ReadShort(), msg.GetPacket().ReadShort());
                try {
                    PlayerCharacter.k().cPower = msg.GetPacket().ReadLong();
                    PlayerCharacter.k().UpdateLevel();
                } catch (Exception) {
                    ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 58161) + msg.command);
                }
                PlayerCharacter.k().countKill = 0;
                break;
            }
            case -8: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 62697), 2);
                PlayerCharacter character = WorldScene.FindCharacterById(msg.GetPacket().ReadInt());
                if (character == null) {
                    return;
                }
                character.cPk = msg.GetPacket().ReadByte();
                character.SetWalkDestination(msg.GetPacket().ReadShort(), msg.GetPacket().ReadShort());
                break;
            }
            case -16: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 60834), 2);
                // A non-zero walk destination becomes the position and is reset to zero.
                if (PlayerCharacter.k().WalkDestX != 0 || PlayerCharacter.k().WalkDestY != 0) {
                    PlayerCharacter.k().ScreenX = PlayerCharacter.k().WalkDestX;
                    PlayerCharacter.k().ScreenY = PlayerCharacter.k().WalkDestY;
                    PlayerCharacter.k().WalkDestY = 0;
                    PlayerCharacter.k().WalkDestX = 0;
                }
                PlayerCharacter.k().Respawn();
                PlayerCharacter.k().isLockMove = false;
                PlayerCharacter.k().meDead = false;
                break;
            }
            case -73: {
                sbyte npcTemplateId = msg.GetPacket().ReadByte();
                for (int i = 0; i < WorldScene.NpcList.c(); i++) {
                    Npc npc = (Npc)WorldScene.NpcList.Get(i);
                    if (npc.template.npcTemplateId == npcTemplateId) {
                        // The visibility byte is read only for a matching NPC; 0 hides it.
                        sbyte visible = msg.GetPacket().ReadByte();
                        npc.isHide = visible == 0;
                        break;
                    }
                }
                break;
            }
            case -75: {
                Mob mob = null;
                try {
                    mob = (Mob)WorldScene.MobList.Get(msg.GetPacket().ReadUnsignedByte());
                } catch (Exception) {
                }
                if (mob != null) {
                    mob.levelBoss = msg.GetPacket().ReadByte();
                    // A positive levelBoss picks a random typeSuperEff through RandomRange(0, 3).
                    if (mob.levelBoss > 0) {
                        mob.typeSuperEff = Logger.RandomRange(0, 3);
                    }
                }
                break;
            }
            case 45: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 57983), 2);
                Mob mob = null;
                try {
                    mob = (Mob)WorldScene.MobList.Get(msg.GetPacket().ReadUnsignedByte());
                } catch (Exception ex) {
                    ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 62364) + ex.ToString());
                }
                if (mob != null) {
                    mob.hp = msg.GetPacket().ReadInt();
                    WorldScene.AddDamageText(AppSettings.Text207, mob.x, mob.y - mob.height, 0, -2, ColorCodes.noDamageFont);
                }
                break;
            }
            case 74: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 58261), 2);
                Mob mob = null;
                try {
                    mob = (Mob)WorldScene.MobList.Get(msg.GetPacket().ReadUnsignedByte());
                } catch (Exception) {
                    ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 61105) + msg.command);
                }
                // A mob with non-zero status is set to 0, gets effect 60 and drops an item.
                if (mob != null && mob.status != 0) {
                    mob.status = 0;
                    PacketSender.AddEffect(60, mob.x, mob.y, 1);
                    ItemDrop drop = new ItemDrop(msg.GetPacket().ReadShort(), msg.GetPacket().ReadShort(), mob.x, mob.y, msg.GetPacket().ReadShort(), msg.GetPacket().ReadShort());
                    WorldScene.ItemList.Add(drop);
                    if (Logger.Abs(drop.y - PlayerCharacter.k().ScreenY) < 24 && Logger.Abs(drop.x - PlayerCharacter.k().ScreenX) < 24) {
                        PlayerCharacter.k().charFocus = null;
                    }
                }
                break;
            }
            case 66: {
                Logger.Log(StringDecoder.DecodeWithExpiry("", 61658));
                break;
            }
            case 44: {
                UiManager.Log(StringDecoder.DecodeWithExpiry("", 61113), 2);
                int charId = msg.GetPacket().ReadInt();
                string text = msg.GetPacket().ReadString();
                Logger.Log(StringDecoder.DecodeWithExpiry("", 59356) + charId + StringDecoder.DecodeWithExpiry("", 61351) + text);
                PlayerCharacter character;
                if (PlayerCharacter.k().charID == charId) {
                    character = PlayerCharacter.k();
                } else {
                    character = WorldScene.FindCharacterById(charId);
                }
                if (character == null) {
                    return;
                }
                character.ShowChat(text);
                break;
            }
            case 18: {
                // Count, then per character id, x, y, hp; unknown characters still consume their
                // fields.
                sbyte count = msg.GetPacket().ReadByte();
                for (int i = 0; i < count; i++) {
                    int charId = msg.GetPacket().ReadInt();
                    int x = msg.GetPacket().ReadShort();
                    int y = msg.GetPacket().ReadShort();
                    int hp = msg.ReadInt();
                    PlayerCharacter character = WorldScene.FindCharacterById(charId);
                    if (character != null) {
                        character.ScreenX = x;
                        character.ScreenY = y;
                        // Hp and cHPShow both take the value.
                        character.Hp = character.cHPShow = hp;
                        character.lastUpdateTime = Clock.CurrentTimeMillis();
                    }
                }
                break;
            }
            case 19: {
                // Two unsigned shorts: kill count and maximum.
                PlayerCharacter.k().countKill = msg.GetPacket().ReadUnsignedShort();
                PlayerCharacter.k().countKillMax = msg.GetPacket().ReadUnsignedShort();
                break;
            }
            }
            // Reached only when neither switch returned and nothing threw.
            UiManager.Log(StringDecoder.DecodeWithExpiry("", 58165), 2);
        } catch (Exception ex) {
            ErrorLog.LogError(ex.ToString());
        } finally {
            // finally runs on return too, so Cleanup happens on every exit path with a non-null
            // msg.
            if (msg != null) {
                msg.Cleanup();
            }
        }
    }
}
