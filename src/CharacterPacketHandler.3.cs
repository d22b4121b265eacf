using System;
using UnityEngine;

public partial class CharacterPacketHandler : IFlagSink {
    private void ReadItemTemplates(NetworkPacket packet) {
        sbyte version = packet.c();
        WorldScene.hb = version;
        ItemTable.aky.b();
        WorldScene.ac().iOptionTemplates = new OptionTemplate[packet.f()];
        int i;
        for (i = 0; i < WorldScene.ac().iOptionTemplates.Length; i++) {
            WorldScene.ac().iOptionTemplates[i] = new OptionTemplate();
            WorldScene.ac().iOptionTemplates[i].id = i;
            WorldScene.ac().iOptionTemplates[i].name = packet.o();
            WorldScene.ac().iOptionTemplates[i].type = packet.c();
        }
        int count = packet.g();
        for (i = 0; i < count; i++) {
            ItemTemplate template = new ItemTemplate((short)i, packet.c(), packet.c(), packet.o(), packet.o(), packet.c(), packet.i(), packet.g(), packet.g(), packet.k());
            ItemTable.a(template);
        }
    }

    private void ReadSkillTemplates(NetworkPacket packet) {
        sbyte version = packet.c();
        WorldScene.bbb = version;
        WorldScene.ac().sOptionTemplates = new dn[packet.c()];
        for (int i = 0; i < WorldScene.ac().sOptionTemplates.Length; i++) {
            WorldScene.ac().sOptionTemplates[i] = new dn();
            WorldScene.ac().sOptionTemplates[i].id = i;
            WorldScene.ac().sOptionTemplates[i].name = packet.o();
        }
        WorldScene.azs = new ClassTemplate[packet.c()];
        for (int j = 0; j < WorldScene.azs.Length; j++) {
            WorldScene.azs[j] = new ClassTemplate();
            WorldScene.azs[j].classId = j;
            WorldScene.azs[j].name = packet.o();
            WorldScene.azs[j].skillTemplates = new SkillTemplate[packet.c()];
            int t = 0;
            while (t < WorldScene.azs[j].skillTemplates.Length) {
                WorldScene.azs[j].skillTemplates[t] = new SkillTemplate();
                WorldScene.azs[j].skillTemplates[t].id = packet.c();
                WorldScene.azs[j].skillTemplates[t].name = packet.o();
                WorldScene.azs[j].skillTemplates[t].maxPoint = packet.c();
                WorldScene.azs[j].skillTemplates[t].manaUseType = packet.c();
                WorldScene.azs[j].skillTemplates[t].type = packet.c();
                WorldScene.azs[j].skillTemplates[t].iconId = packet.g();
                WorldScene.azs[j].skillTemplates[t].damInfo = packet.o();
                int descriptionWidth = 130;
                if (UiManager.bnk == 128 || UiManager.bnl <= 208) {
                    descriptionWidth = 100;
                }
                WorldScene.azs[j].skillTemplates[t].description = ColorCodes.ai.q(packet.o(), descriptionWidth);
                WorldScene.azs[j].skillTemplates[t].skills = new Skill[packet.c()];
                for (int k = 0; k < WorldScene.azs[j].skillTemplates[t].skills.Length; k++) {
                    WorldScene.azs[j].skillTemplates[t].skills[k] = new Skill();
                    WorldScene.azs[j].skillTemplates[t].skills[k].skillId = packet.g();
                    WorldScene.azs[j].skillTemplates[t].skills[k].template = WorldScene.azs[j].skillTemplates[t];
                    WorldScene.azs[j].skillTemplates[t].skills[k].point = packet.c();
                    WorldScene.azs[j].skillTemplates[t].skills[k].powRequire = packet.j();
                    WorldScene.azs[j].skillTemplates[t].skills[k].manaUse = packet.g();
                    WorldScene.azs[j].skillTemplates[t].skills[k].coolDown = packet.i();
                    WorldScene.azs[j].skillTemplates[t].skills[k].dx = packet.g();
                    WorldScene.azs[j].skillTemplates[t].skills[k].dy = packet.g();
                    WorldScene.azs[j].skillTemplates[t].skills[k].maxFight = packet.c();
                    WorldScene.azs[j].skillTemplates[t].skills[k].damage = packet.g();
                    WorldScene.azs[j].skillTemplates[t].skills[k].price = packet.g();
                    WorldScene.azs[j].skillTemplates[t].skills[k].moreInfo = packet.o();
                    SkillDatabase.a(WorldScene.azs[j].skillTemplates[t].skills[k]);
                }
                t++;
            }
        }
    }

    private void ReadNpcAndMobTemplates(NetworkPacket packet) {
        sbyte version = packet.c();
        WorldScene.bba = version;
        GameConfig.bn = new string[packet.f()];
        for (int i = 0; i < GameConfig.bn.Length; i++) {
            GameConfig.bn[i] = packet.o();
        }
        Npc.o = new NpcTemplate[packet.c()];
        for (int j = 0; j < Npc.o.Length; j++) {
            Npc.o[j] = new NpcTemplate();
            Npc.o[j].npcTemplateId = (sbyte)j;
            Npc.o[j].name = packet.o();
            Npc.o[j].headId = packet.g();
            Npc.o[j].bodyId = packet.g();
            Npc.o[j].legId = packet.g();
            Npc.o[j].menu = new string[packet.c()][];
            for (int k = 0; k < Npc.o[j].menu.Length; k++) {
                Npc.o[j].menu[k] = new string[packet.c()];
                for (int l = 0; l < Npc.o[j].menu[k].Length; l++) {
                    Npc.o[j].menu[k][l] = packet.o();
                }
            }
        }
        Mob.bco = new MobTemplate[packet.c()];
        for (int m = 0; m < Mob.bco.Length; m++) {
            Mob.bco[m] = new MobTemplate();
            Mob.bco[m].mobTemplateId = (sbyte)m;
            Mob.bco[m].type = packet.c();
            Mob.bco[m].name = packet.o();
            Mob.bco[m].hp = packet.i();
            Mob.bco[m].rangeMove = packet.c();
            Mob.bco[m].speed = packet.c();
            Mob.bco[m].dartType = packet.c();
        }
    }

    private void ReadResourceData(NetworkPacket packet, bool save) {
        sbyte version = packet.c();
        WorldScene.gy = version;
        if (!save) {
            return;
        }
        string key = StringDecoder.DecodeWithExpiry("\u001b", 62380);
        sbyte[] data = Format.e(packet);
        StringUtil.a(key, data);
        StringUtil.a(StringDecoder.DecodeWithExpiry("\u0019", 63659), Format.e(packet));
        StringUtil.a(StringDecoder.DecodeWithExpiry("D", 63503), Format.e(packet));
        StringUtil.a(StringDecoder.DecodeWithExpiry("4", 63493), Format.e(packet));
        StringUtil.a(StringDecoder.DecodeWithExpiry("k", 57501), Format.e(packet));
        StringUtil.a(StringDecoder.DecodeWithExpiry("1", 57522), Format.e(packet));
        StringUtil.o(StringDecoder.DecodeWithExpiry("\r\u0002\b^W", 58057));
    }

    private ByteBlock CreateImage(sbyte[] data) {
        try {
            return ByteBlock.g(data, 0, data.Length);
        } catch (Exception) {
        }
        return null;
    }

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

    public void ReadChatEntry(ItemInfo message, int index) {
        try {
            ChatEntry entry = new ChatEntry();
            sbyte type = message.b().c();
            entry.type = type;
            entry.id = message.b().i();
            entry.playerId = message.b().i();
            entry.playerName = message.b().o();
            entry.role = message.b().c();
            entry.time = message.b().i() + 1000000000;
            bool marked = false;
            WorldScene.jm = false;
            if (type == 0) {
                string text = message.b().o();
                WorldScene.jm = true;
                if (ColorCodes.af.s(text) > PanelWindow.bge - 60) {
                    entry.chat = ColorCodes.af.q(text, PanelWindow.bge - 10);
                } else {
                    entry.chat = new string[1];
                    entry.chat[0] = text;
                }
                entry.color = message.b().c();
            } else if (type == 1) {
                entry.recieve = message.b().c();
                entry.maxCap = message.b().c();
                marked = (message.b().c() == 1);
                if (marked) {
                    WorldScene.jm = true;
                }
                if (entry.playerId != PlayerCharacter.k().charID) {
                    if (entry.recieve < entry.maxCap) {
                        entry.option = new string[1];
                        entry.option[0] = AppSettings.Text208;
                    } else {
                        entry.option = null;
                    }
                }
                if (UiManager.bny.DetailView != null) {
                    UiManager.bny.gb(entry.recieve, entry.maxCap);
                }
            } else if (type == 2 && PlayerCharacter.k().role == 0) {
                WorldScene.jm = true;
                entry.option = new string[]
                {
                    AppSettings.Text130,
                    AppSettings.Text209
                };
            }
            if (UiManager.bnw != WorldScene.Instance) {
                WorldScene.jm = false;
            } else if (UiManager.bny.isShow && UiManager.bny.type == 0 && UiManager.bny.currentTabIndex == 3) {
                WorldScene.jm = false;
            }
            ChatEntry.a(entry, index, marked);
        } catch (Exception) {
            ErrorLog.a(StringDecoder.DecodeWithExpiry("\f\u001f\u0003\u0001\u001f\u0005\u0011\u0002UL\0\u001d\u0006HR\u0010\nO\0R", 59576) + message.command);
        }
    }

    public void FinishMapLoad(sbyte mode) {
        Logger.h(StringDecoder.DecodeWithExpiry("X\u001aT\u0004\u000bUJFWADBIC\fB[NB]AC", 59748) + PlayerCharacter.avd);
        WorldScene.ac().auto = 0;
        WorldScene.jv = false;
        et.axl = null;
        WorldScene.ie.isUpdate = false;
        WorldScene.ig.isUpdate = false;
        WorldScene.azb = 0;
        UiManager.bny.isShow = false;
        EffectPlayer.b().av();
        if (!WorldScene.axo && !et.ba) {
            WorldScene.ac().b();
        }
        WorldScene.ah(false, ((mode != 1) ? -1 : PlayerCharacter.k().ScreenX), ((mode != 0) ? 0 : -1));
        GameConfig.af();
        GameConfig.l(GameConfig.bls);
        Logger.h(StringDecoder.DecodeWithExpiry("[$\u0014L6@}(MLK\u0002C\u0014O\\HJA\0H\0", 57610));
        PlayerCharacter.k().cvx = 0;
        PlayerCharacter.k().statusMe = 4;
        PlayerCharacter.k().currentMovePoint = null;
        PlayerCharacter.k().mobFocus = null;
        PlayerCharacter.k().charFocus = null;
        PlayerCharacter.k().npcFocus = null;
        PlayerCharacter.k().itemFocus = null;
        PlayerCharacter.k().skillPaint = null;
        PlayerCharacter.k().cc(false);
        PlayerCharacter.k().skillPaintRandomPaint = null;
        UiManager.bz();
        if (PlayerCharacter.k().ScreenY >= GameConfig.blr - 100) {
            PlayerCharacter.k().isFlyUp = true;
            PlayerCharacter.k().ScreenX += Logger.w(Logger.q(0, 80));
            Network.a().au();
        }
        WorldScene.ac().ae();
        UiManager.ad(GameConfig.bd);
        PlayerCharacter.FusionReady = false;
        Logger.h(StringDecoder.DecodeWithExpiry("B\nG^]\u0013L@P*@]ZP\nImX*@]!Z\u001eA*OCO^A\u0005\\R^IL\u0002O*LNZG\\CLL\rF", 61701) + PlayerCharacter.k().ScreenY + StringDecoder.DecodeWithExpiry("NmsK", 59355));
        for (int k = 0; k < PlayerCharacter.k().vEff.c(); k++) {
            CharEffect effect = (CharEffect)PlayerCharacter.k().vEff.d(k);
            if (effect.template.type == 10) {
                PlayerCharacter.FusionReady = true;
                break;
            }
        }
        UiManager.@as();
        UiManager.ar();
        WorldScene.ac().dHP = PlayerCharacter.k().Hp;
        WorldScene.ac().dMP = PlayerCharacter.k().Mp;
        PlayerCharacter.avb = false;
        WorldScene.ac().fa();
        PlayerCharacter.k().isTeleport = false;
        if (PlayerCharacter.k().ScreenY <= 10 && mode != 0 && mode != 2) {
            Teleporter teleporter = new Teleporter(PlayerCharacter.k().ScreenX, PlayerCharacter.k().ScreenY, PlayerCharacter.k().head, PlayerCharacter.k().cdir, 1, true, (mode != 1) ? mode : PlayerCharacter.k().cgender);
            Teleporter.Recycle(teleporter);
            PlayerCharacter.k().isTeleport = true;
        }
        if (mode == 2) {
            PlayerCharacter.k().al();
        }
        if (WorldScene.ac().isRongThanXuatHien) {
            if (GameConfig.ba == WorldScene.ac().mapRID && GameConfig.bc == WorldScene.ac().zoneRID) {
                WorldScene.ac().bl(WorldScene.ac().xR, WorldScene.ac().yR);
            }
            if (Canvas.afd > 1) {
                WorldScene.ac().bk();
            }
        }
        MenuUI.f();
        MenuUI.a(GameConfig.ay, AppSettings.Text178 + StringDecoder.DecodeWithExpiry("(hjsptsptgo2", 59987) + GameConfig.bc, 30);
        UiManager.aw();
        UiManager.bmg = false;
        ce.e();
        ce.c();
        UiManager.q(StringDecoder.DecodeWithExpiry("XYV\\GHGARE\u0018XD\\\u001dM", 61193), 2);
    }

    public void ReadMapData(ItemInfo message) {
        try {
            if (Canvas.afd == 1) {
                dt.g();
            }
            short focusX = message.b().g();
            PlayerCharacter.k().cxFocus = focusX;
            PlayerCharacter.k().ScreenX = (PlayerCharacter.k().cxSend = focusX);
            short focusY = message.b().g();
            PlayerCharacter.k().cyFocus = focusY;
            PlayerCharacter.k().ScreenY = (PlayerCharacter.k().cySend = focusY);
            PlayerCharacter.k().xSd = PlayerCharacter.k().ScreenX;
            PlayerCharacter.k().BottomY = PlayerCharacter.k().ScreenY;
            Logger.h(StringDecoder.DecodeWithExpiry("K>OY[TU#HRWY\0Z\0af", 63653) + PlayerCharacter.k().head + StringDecoder.DecodeWithExpiry("+[\u0004PC\u0004\"", 57401) + PlayerCharacter.k().body + StringDecoder.DecodeWithExpiry("g<\tRW\t\"", 62445) + PlayerCharacter.k().LegId + StringDecoder.DecodeWithExpiry(">9L]\t", 61966) + PlayerCharacter.k().ScreenX + StringDecoder.DecodeWithExpiry("dwup\u0001S@P?t\u0006t\"", 60181) + PlayerCharacter.k().ScreenY + StringDecoder.DecodeWithExpiry("RB\\R@J\u0006Y_\\\\Y\u0002K", 59567) + PlayerCharacter.k().cgender);
            if (PlayerCharacter.k().ScreenX >= 0 && PlayerCharacter.k().ScreenX <= 100) {
                PlayerCharacter.k().cdir = 1;
            } else if (PlayerCharacter.k().ScreenX >= GameConfig.blo - 100 && PlayerCharacter.k().ScreenX <= GameConfig.blo) {
                PlayerCharacter.k().cdir = -1;
            }
            UiManager.q(StringDecoder.DecodeWithExpiry("Load map success.", 63010), 2);
            int count = message.b().c();
            Logger.h(StringDecoder.DecodeWithExpiry("L:L[UUP%ECAYLQSP\bU\b", 58309) + count);
            if (!WorldScene.ie.isDone) {
                WorldScene.ie.cmx = PlayerCharacter.k().ScreenX - WorldScene.CameraX;
                WorldScene.ie.cmy = PlayerCharacter.k().ScreenY - WorldScene.CameraY;
            }
            for (int i = 0; i < count; i++) {
                new TownPortal(message.b().g(), message.b().g(), message.b().g(), message.b().g(), message.b().l(), message.b().l(), message.b().o());
            }
            Resources.UnloadUnusedAssets();
            GC.Collect();
            UiManager.q(StringDecoder.DecodeWithExpiry("G???C3OB@<_GY[^dC", 61388), 2);
            count = message.b().c();
            Mob.ap.j();
            for (sbyte b = 0; b < count; b++) {
                Mob mob = new Mob(b, message.b().l(), message.b().l(), message.b().l(), message.b().l(), message.b().l(), message.b().c(), message.b().c(), message.b().i(), message.b().c(), message.b().i(), message.b().g(), message.b().g(), message.b().c(), message.b().c());
                mob.xSd = mob.bcr;
                mob.ySd = mob.bcs;
                mob.isBoss = message.b().l();
                if (Mob.bco[mob.templateId].type != 0) {
                    if (b % 3 == 0) {
                        mob.dir = -1;
                    } else {
                        mob.dir = 1;
                    }
                    mob.bcr += 10 - b % 20;
                }
                mob.isMobMe = false;
                en firstSpecial = null;
                el secondSpecial = null;
                eo thirdSpecial = null;
                fn boss = null;
                if (mob.templateId == 70) {
                    firstSpecial = new en(b, (short)mob.bcr, (short)mob.bcs, 70, mob.hp, mob.maxHp, mob.sys);
                }
                if (mob.templateId == 71) {
                    secondSpecial = new el(b, (short)mob.bcr, (short)mob.bcs, 71, mob.hp, mob.maxHp, mob.sys);
                }
                if (mob.templateId == 72) {
                    thirdSpecial = new eo(b, (short)mob.bcr, (short)mob.bcs, 72, mob.hp, mob.maxHp, 3);
                }
                if (mob.isBoss) {
                    boss = new fn(b, (short)mob.bcr, (short)mob.bcs, mob.templateId, mob.hp, mob.maxHp, mob.sys);
                }
                if (boss != null) {
                    WorldScene.MobList.a(boss);
                } else if (firstSpecial != null) {
                    WorldScene.MobList.a(firstSpecial);
                } else if (secondSpecial != null) {
                    WorldScene.MobList.a(secondSpecial);
                } else if (thirdSpecial != null) {
                    WorldScene.MobList.a(thirdSpecial);
                } else {
                    WorldScene.MobList.a(mob);
                }
            }
            for (int j = 0; j < Mob.ao.c(); j++) {
                string text = (string)Mob.ao.d(j);
                if (!Mob.e(text)) {
                    Mob.bco[int.Parse(text)].data = null;
                    Mob.ao.h(j);
                    j--;
                }
            }
            if (PlayerCharacter.k().mobMe != null && WorldScene.FindMobById(PlayerCharacter.k().mobMe.mobId) == null) {
                PlayerCharacter.k().mobMe.b();
                PlayerCharacter.k().mobMe.bcr = PlayerCharacter.k().ScreenX;
                PlayerCharacter.k().mobMe.bcs = PlayerCharacter.k().ScreenY - 40;
                WorldScene.MobList.a(PlayerCharacter.k().mobMe);
            }
            count = message.b().c();
            UiManager.q(StringDecoder.DecodeWithExpiry("Ild^dwljz^6d|rgz", 59655), 2);
            count = message.b().c();
            Logger.h(StringDecoder.DecodeWithExpiry("HRV]P'@ZPJ,R^YYRJ\u0003Z\0MNYD", 60757) + count);
            for (int l = 0; l < count; l++) {
                sbyte teleportType = message.b().c();
                short npcX = message.b().g();
                short npcY = message.b().g();
                sbyte npcType = message.b().c();
                short npcState = message.b().g();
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
                if (npcType == 4) {
                    WorldScene.ac().magicTree = new cr(l, teleportType, npcX, npcY, npcType, npcState);
                    Network.a().ar(2);
                    WorldScene.NpcList.a(WorldScene.ac().magicTree);
                } else {
                    Npc npc = new Npc(l, teleportType, npcX, npcY + 3, npcType, npcState);
                    WorldScene.NpcList.a(npc);
                }
            }
            UiManager.q(StringDecoder.DecodeWithExpiry("un\u007fn}qk.5&(+/7?!-\u001b1 $\u001d\u001e )\u0019\u001f\u0014\u001b", 57514), 2);
            count = message.b().c();
            Logger.h(StringDecoder.DecodeWithExpiry("[_QW~G[UIlaY@WwGO", 62412) + count);
            for (int i2 = 0; i2 < count; i2++) {
                short itemMapId = message.b().g();
                short xStart = message.b().g();
                int yStart = message.b().g();
                int yEnd = message.b().g();
                int playerId = message.b().i();
                short extra = 0;
                if (playerId == -2) {
                    extra = message.b().g();
                }
                ItemDrop value = new ItemDrop(playerId, itemMapId, xStart, yStart, yEnd, extra);
                bool exists = false;
                for (int j2 = 0; j2 < WorldScene.ItemList.c(); j2++) {
                    ItemDrop drop = (ItemDrop)WorldScene.ItemList.d(j2);
                    if (drop.itemMapID == value.itemMapID) {
                        exists = true;
                        break;
                    }
                }
                if (!exists) {
                    WorldScene.ItemList.a(value);
                }
            }
            if (!UiManager.bme || (UiManager.bme && (GameConfig.ba == 51 || GameConfig.ba == 103))) {
                short tileCount = message.b().g();
                GameConfig.bm.j();
                if (Canvas.afd == 1) {
                    bs.a();
                }
                bs.aiu.j();
                Logger.h(StringDecoder.DecodeWithExpiry("RC_Q_[c6/+,-.)3*(0#\"\u001f", 60720) + tileCount);
                for (int k2 = 0; k2 < tileCount; k2++) {
                    short id = message.b().g();
                    short x = message.b().g();
                    short y = message.b().g();
                    if (GameConfig.c(id) != null) {
                        bs template = GameConfig.c(id);
                        bs tile = new bs();
                        tile.id = id;
                        tile.idImage = template.idImage;
                        tile.dx = template.dx;
                        tile.dy = template.dy;
                        tile.x = x * GameConfig.an;
                        tile.y = y * GameConfig.an;
                        tile.layer = template.layer;
                        if (GameConfig.i(tile.id)) {
                            tile.trans = ((k2 % 2 == 0) ? 0 : 2);
                            if (GameConfig.ba == 45) {
                                tile.trans = 0;
                            }
                        }
                        ByteBlock image = null;
                        if (!bs.ait.h(string.Concat(tile.idImage) + "")) {
                            if (Canvas.afd == 1) {
                                image = UiManager.bl(StringDecoder.DecodeWithExpiry("c2Ue2Ue", 58985) + tile.idImage + StringDecoder.DecodeWithExpiry(".png", 61131));
                                if (image == null) {
                                    image = ByteBlock.j(new int[1], 1, 1, true);
                                    Network.a().dm(tile.idImage);
                                }
                                bs.ait.e(string.Concat(tile.idImage) + "", image);
                            } else {
                                bool reload = false;
                                sbyte[] data = StringUtil.b(Canvas.afd + StringDecoder.DecodeWithExpiry("I\u007fo\\mF5\"", 58681) + tile.idImage);
                                if (data != null) {
                                    if (bs.aiz != null) {
                                        Logger.h(StringDecoder.DecodeWithExpiry("0t(8+v07>-w/>\u000b?*#\u007f+|.\u001b*\u000f ,#", 59585) + data.Length % 127 + StringDecoder.DecodeWithExpiry("H$]", 62220) + bs.aiz[tile.idImage]);
                                        if (data.Length % 127 != bs.aiz[tile.idImage]) {
                                            reload = true;
                                        }
                                    }
                                    if (!reload) {
                                        image = ByteBlock.g(data, 0, data.Length);
                                        if (image != null) {
                                            bs.ait.e(string.Concat(tile.idImage) + "", image);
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
                                        image = ByteBlock.j(new int[1], 1, 1, true);
                                        Network.a().dm(tile.idImage);
                                    }
                                    bs.ait.e(string.Concat(tile.idImage) + "", image);
                                }
                            }
                            bs.aiv.a(string.Concat(tile.idImage) + "");
                        }
                        if (!bs.b(string.Concat(tile.idImage) + "")) {
                            bs.aiu.a(string.Concat(tile.idImage) + "");
                        }
                        tile.f();
                        GameConfig.bm.a(tile);
                    }
                }
                for (int l2 = 0; l2 < bs.aiv.c(); l2++) {
                    string imageKey = (string)bs.aiv.d(l2);
                    if (!bs.b(imageKey)) {
                        bs.ait.f(imageKey);
                        if (bs.ait.h(imageKey + StringDecoder.DecodeWithExpiry("9.-=x%=ww", 63276) + 1)) {
                            bs.ait.f(imageKey + StringDecoder.DecodeWithExpiry("9.-=x%=ww", 63276) + 1);
                        }
                        if (bs.ait.h(imageKey + StringDecoder.DecodeWithExpiry("9.-=x%=ww", 63276) + 3)) {
                            bs.ait.f(imageKey + StringDecoder.DecodeWithExpiry("9.-=x%=ww", 63276) + 3);
                        }
                        bs.aiv.h(l2);
                        l2--;
                    }
                }
                au.bb = false;
                au.bd = 0;
                ax.aht.j();
                au.agm.j();
                Effect.ap.j();
                short commandCount = message.b().g();
                for (int i3 = 0; i3 < commandCount; i3++) {
                    string firstPath = message.b().o();
                    string secondPath = message.b().o();
                    this.HandleCommand(firstPath, secondPath);
                }
                for (int j3 = 0; j3 < Effect.ao.c(); j3++) {
                    string effectKey = (string)Effect.ao.d(j3);
                    if (!Effect.d(effectKey)) {
                        Effect.a(int.Parse(effectKey));
                        Effect.ao.h(j3);
                        j3--;
                    }
                }
            } else {
                short skippedTiles = message.b().g();
                for (int k3 = 0; k3 < skippedTiles; k3++) {
                    message.b().g();
                    message.b().g();
                    message.b().g();
                }
                short skippedCommands = message.b().g();
                for (int l3 = 0; l3 < skippedCommands; l3++) {
                    message.b().o();
                    message.b().o();
                }
            }
            GameConfig.be = message.b().c();
            sbyte mode = message.b().c();
            this.FinishMapLoad(mode);
            PlayerCharacter.avd = false;
            UiManager.q(StringDecoder.DecodeWithExpiry("g\u0003\u007fg[fx+<$%!(''=!", 57532), 2);
            Resources.UnloadUnusedAssets();
            GC.Collect();
            ErrorLog.c(StringDecoder.DecodeWithExpiry("b*\u00000\u0017C\u0010)\n!,\u0011", 61748));
        } catch (Exception ex) {
            ErrorLog.c(StringDecoder.DecodeWithExpiry("\u001f+t\u0013\u007fk\u0003nZI]FYZ_[jYb{", 58827) + ex.ToString());
        }
    }
}
