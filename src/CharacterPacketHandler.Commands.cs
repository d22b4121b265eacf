/*
 * Handles text commands and binary sub-packets for the character handler. HandleCommand turns
 * comma-style argument strings into map effects or weather layers, and PanelWindow.bfb can block
 * either one. HandlePacket reads one sub-command byte and dispatches on it. That covers login
 * setup with version-checked template caches, caching of fresh template downloads, map tile
 * loading, and small status updates. ReadNotice shows server notices. Each packet method ends by
 * calling Cleanup on the message it was given, unless a case has already released it and set it to
 * null.
 */
using System;

public partial class CharacterPacketHandler : IFlagSink
{
    public void HandleCommand(string name, string args)
    {
        // The effect command splits its arguments and passes them to Effect in a reordered
        // sequence (k, m, n, l). For example, "1,2,3,4" builds Effect(1,3,4,2,-1,1): with four or
        // fewer parts, o defaults to -1 and p to 1. A seventh part sets typeEff, and parts eight
        // and nine set indexFrom and indexTo. Any bfb above 0 drops the command.
        if (name.Equals(StringDecoder.DecodeWithExpiry("", 63688))) { if (PanelWindow.bfb > 0) { return; } string[] c = Logger.Split(args, StringDecoder.DecodeWithExpiry("", 62188), 0); int k = int.Parse(c[0]); int l = int.Parse(c[1]); int m = int.Parse(c[2]); int n = int.Parse(c[3]); int o; int p; if (c.Length <= 4) { o = -1; p = 1; } else { o = int.Parse(c[4]); p = int.Parse(c[5]); } Effect q = new Effect(k, m, n, l, o, p); if (c.Length > 6) { q.typeEff = int.Parse(c[6]); if (c.Length > 7) { q.indexFrom = int.Parse(c[7]); q.indexTo = int.Parse(c[8]); } } MapEffects.Add(q); }
        else if (name.Equals(StringDecoder.DecodeWithExpiry("", 63197))) { if (PanelWindow.bfb > 1) { return; } WeatherLayer.AddLayer(int.Parse(args)); }
    }

    public void HandlePacket(ItemInfo msg)
    {
        UiManager.Log(StringDecoder.DecodeWithExpiry("", 57834), 2);
        try
        {
            // The first byte selects the sub-command. Values without a case are read and then
            // ignored.
            switch (msg.GetPacket().ReadByte())
            {
                case 16: fl.GetInstance().Activate(); break;
                case 17: UiManager.Log(StringDecoder.DecodeWithExpiry("", 61051), 2); PlayerCharacter.k().DropTaskItems(); break;
                // Clears the loading flag and closes any dialog before opening the prompt. The int
                // read here travels inside the menu item together with 88829.
                case 18: { UiManager.isLoadingMap = false; UiManager.CloseDialog(); int xVal = msg.GetPacket().ReadInt(); UiManager.promptField.OpenForCommand(AppSettings.Text75, new MenuItem(AppSettings.Text125, UiManager.instance, 88829, xVal), ChatInputField.ModeAny); } break;
                case 20: PlayerCharacter.k().cPk = msg.GetPacket().ReadByte(); WorldScene.NoticeBox.AddMessage(AppSettings.Text144 + StringDecoder.DecodeWithExpiry("", 61218) + PlayerCharacter.k().cPk, 0); break;
                case 33: break;
                case 35: UiManager.CloseDialog(); WorldScene.GetInstance().Show(); WorldScene.NoticeBox.AddMessage(msg.GetPacket().ReadString(), 0); break;
                case 36: WorldScene.TargetNpcTemplateId = msg.GetPacket().ReadByte(); Logger.Log(StringDecoder.DecodeWithExpiry("", 61870) + WorldScene.TargetNpcTemplateId); break;
                case 4:
                    {
                        // Login was accepted, so all four data categories start out marked
                        // pending. Each one is cleared below once its cache has loaded or its
                        // download has been requested.
                        UiManager.Log(StringDecoder.DecodeWithExpiry("", 61669), 2); UiManager.loginScene.OnLoginAccepted(); WorldScene.jt = false; WorldScene.ju = false; NetworkState.pe = true; NetworkState.isResourceDataPending = true; NetworkState.isNpcDataPending = true; NetworkState.isSkillDataPending = true; NetworkState.isItemDataPending = true;
                        // Reads the server's four data versions in a fixed order. One more byte is
                        // consumed so that the threshold count read later comes from the right
                        // position.
                        WorldScene.ServerResourceVersion = msg.GetPacket().ReadByte(); WorldScene.ServerNpcMobVersion = msg.GetPacket().ReadByte(); WorldScene.ServerSkillVersion = msg.GetPacket().ReadByte(); WorldScene.ServerItemVersion = msg.GetPacket().ReadByte(); sbyte d = msg.GetPacket().ReadByte();
                        if (UiManager.loginScene.isLogin2) { StringUtil.SaveString(StringDecoder.DecodeWithExpiry("", 63154), string.Empty); StringUtil.SaveString(StringDecoder.DecodeWithExpiry("", 58814), string.Empty); }
                        else { StringUtil.SaveString(StringDecoder.DecodeWithExpiry("", 58919) + fu.uc, string.Empty); }
                        // A version mismatch marks the data as not loaded and asks the server for
                        // fresh data. In that case the pending flag stays set until the download
                        // case clears it.
                        if (WorldScene.ServerResourceVersion != WorldScene.ResourceVersion) { WorldScene.IsDataLoaded = false; Network.GetInstance().RequestResourceData(); }
                        else { try { NetworkState.isResourceDataPending = false; } catch (Exception) { WorldScene.ResourceVersion = -1; Network.GetInstance().RequestResourceData(); } }
                        // When the versions match, the NPC and mob templates are parsed from the
                        // local cache only if IsDataLoaded is false. If parsing fails, the version
                        // is set to -1 and a download is requested instead.
                        if (WorldScene.ServerNpcMobVersion != WorldScene.NpcMobVersion) { WorldScene.IsDataLoaded = false; Network.GetInstance().RequestNpcAndMobTemplates(); }
                        else { try { if (!WorldScene.IsDataLoaded) { DataBlock e = new DataBlock(StringUtil.LoadBytes(StringDecoder.DecodeWithExpiry("", 61731))); this.ReadNpcAndMobTemplates(e.packet); } NetworkState.isNpcDataPending = false; } catch (Exception) { WorldScene.NpcMobVersion = -1; Network.GetInstance().RequestNpcAndMobTemplates(); } }
                        // Skill templates follow the same pattern: parse from the cache on a
                        // match, and fall back to -1 plus a download on failure.
                        if (WorldScene.ServerSkillVersion != WorldScene.SkillVersion) { WorldScene.IsDataLoaded = false; Network.GetInstance().RequestSkillTemplates(); }
                        else { try { if (!WorldScene.IsDataLoaded) { DataBlock e2 = new DataBlock(StringUtil.LoadBytes(StringDecoder.DecodeWithExpiry("", 63324))); this.ReadSkillTemplates(e2.packet); } NetworkState.isSkillDataPending = false; } catch (Exception) { WorldScene.SkillVersion = -1; Network.GetInstance().RequestSkillTemplates(); } }
                        if (WorldScene.ServerItemVersion != WorldScene.ItemVersion) { WorldScene.IsDataLoaded = false; Network.GetInstance().RequestItemData(); }
                        else
                        {
                            try
                            {
                                // Item data is stored as four cached blocks, passed to NetworkApi
                                // with the kinds 0, 1, 2 and 100. Unlike the other categories,
                                // these blocks are reloaded whenever the version matches, even if
                                // IsDataLoaded is already true.
                                DataBlock e3 = new DataBlock(StringUtil.LoadBytes(StringDecoder.DecodeWithExpiry("", 62003))); this.NetworkApi(e3.packet, 0, false); DataBlock e4 = new DataBlock(StringUtil.LoadBytes(StringDecoder.DecodeWithExpiry("", 57354))); this.NetworkApi(e4.packet, 1, false);
                                DataBlock e5 = new DataBlock(StringUtil.LoadBytes(StringDecoder.DecodeWithExpiry("", 61022))); this.NetworkApi(e5.packet, 2, false); DataBlock e6 = new DataBlock(StringUtil.LoadBytes(StringDecoder.DecodeWithExpiry("", 62358))); this.NetworkApi(e6.packet, 100, false);
                                NetworkState.isItemDataPending = false;
                            }
                            catch (Exception) { WorldScene.ItemVersion = -1; Network.GetInstance().RequestItemData(); }
                        }
                        // Images are loaded, and data is reported as loaded, only when all four
                        // local versions equal the server's. Otherwise this step waits for the
                        // download cases 6 and 7 to run it.
                        if (WorldScene.ServerResourceVersion == WorldScene.ResourceVersion && WorldScene.ServerNpcMobVersion == WorldScene.NpcMobVersion && WorldScene.ServerSkillVersion == WorldScene.SkillVersion && WorldScene.ServerItemVersion == WorldScene.ItemVersion) { if (!WorldScene.IsDataLoaded) { WorldScene.GetInstance().LoadPartSets(); WorldScene.GetInstance().LoadMenuImages(); WorldScene.GetInstance().LoadBarImages(); WorldScene.GetInstance().LoadSkyAndKeyImages(); } Network.GetInstance().NotifyDataLoaded(); }
                        // The threshold table has a one-byte count followed by that many longs.
                        // For example, a count of 3 reads three longs into indices 0 to 2.
                        sbyte f = msg.GetPacket().ReadByte(); Logger.Log(StringDecoder.DecodeWithExpiry("", 59425) + (int)f); WorldScene.LevelPowerThresholds = new long[f];
                        for (int i = 0; i < WorldScene.LevelPowerThresholds.Length; i++) { WorldScene.LevelPowerThresholds[i] = msg.GetPacket().ReadLong(); }
                        break;
                    }
                case 6:
                    {
                        // Mark and Reset let the templates be parsed first and then rewound, so
                        // the same raw bytes can be written to the cache.
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 58730) + msg.GetPacket().Available() + StringDecoder.DecodeWithExpiry("", 59018)); msg.GetPacket().Mark(100000); this.ReadNpcAndMobTemplates(msg.GetPacket()); msg.GetPacket().Reset();
                        // ReadAvailable copies everything left in the packet, which is the whole
                        // template block after the rewind.
                        sbyte[] xVal = new sbyte[msg.GetPacket().Available()]; msg.GetPacket().ReadAvailable(ref xVal); StringUtil.SaveBytes(StringDecoder.DecodeWithExpiry("", 61731), xVal);
                        // Stores the current NpcMobVersion as a one-byte array, so the next login
                        // can compare it against the server's version.
                        sbyte[] a6 = new sbyte[] { WorldScene.NpcMobVersion }; StringUtil.SaveBytes(StringDecoder.DecodeWithExpiry("", 61629), a6); NetworkState.isNpcDataPending = false;
                        // If this was the last mismatched category, the final asset loading and
                        // the notify step happen here.
                        if (WorldScene.ServerResourceVersion == WorldScene.ResourceVersion && WorldScene.ServerNpcMobVersion == WorldScene.NpcMobVersion && WorldScene.ServerSkillVersion == WorldScene.SkillVersion && WorldScene.ServerItemVersion == WorldScene.ItemVersion) { WorldScene.GetInstance().LoadPartSets(); WorldScene.GetInstance().LoadMenuImages(); WorldScene.GetInstance().LoadBarImages(); WorldScene.GetInstance().LoadSkyAndKeyImages(); Network.GetInstance().NotifyDataLoaded(); }
                        break;
                    }
                case 7:
                    {
                        // Skill templates use the same mark, parse, rewind and cache sequence as
                        // case 6.
                        Logger.Log(StringDecoder.DecodeWithExpiry("", 62170) + msg.GetPacket().Available() + StringDecoder.DecodeWithExpiry("", 59018)); msg.GetPacket().Mark(100000); this.ReadSkillTemplates(msg.GetPacket()); msg.GetPacket().Reset();
                        sbyte[] xVal = new sbyte[msg.GetPacket().Available()]; msg.GetPacket().ReadAvailable(ref xVal); StringUtil.SaveBytes(StringDecoder.DecodeWithExpiry("", 63324), xVal);
                        sbyte[] a7 = new sbyte[] { WorldScene.SkillVersion }; StringUtil.SaveBytes(StringDecoder.DecodeWithExpiry("", 58843), a7); NetworkState.isSkillDataPending = false;
                        if (WorldScene.ServerResourceVersion == WorldScene.ResourceVersion && WorldScene.ServerNpcMobVersion == WorldScene.NpcMobVersion && WorldScene.ServerSkillVersion == WorldScene.SkillVersion && WorldScene.ServerItemVersion == WorldScene.ItemVersion) { WorldScene.GetInstance().LoadPartSets(); WorldScene.GetInstance().LoadMenuImages(); WorldScene.GetInstance().LoadBarImages(); WorldScene.GetInstance().LoadSkyAndKeyImages(); Network.GetInstance().NotifyDataLoaded(); }
                        break;
                    }
                case 8: Logger.Log(StringDecoder.DecodeWithExpiry("", 63714) + msg.GetPacket().Available() + StringDecoder.DecodeWithExpiry("", 59018)); this.ReadPacketSafely(msg.GetPacket()); break;
                case 10:
                    {
                        try
                        {
                            // Clears the old tile arrays and flags the map as loading before any
                            // new bytes are read.
                            PlayerCharacter.isLoadingMap = true; Logger.Log(StringDecoder.DecodeWithExpiry("", 59568)); UiManager.isLoadingMap = true; GameConfig.mapTiles = null; GameConfig.tileTypes = null; Clock.RequestUnload(); UiManager.Log(StringDecoder.DecodeWithExpiry("", 62479), 2);
                            // The map size is given in tiles. The tile array has width times
                            // height entries, for example 10 by 8 gives 80.
                            GameConfig.widthInTiles = msg.GetPacket().ReadByte(); GameConfig.heightInTiles = msg.GetPacket().ReadByte(); GameConfig.mapTiles = new int[GameConfig.widthInTiles * GameConfig.heightInTiles];
                            Logger.Log(StringDecoder.DecodeWithExpiry("", 60775) + (GameConfig.widthInTiles * GameConfig.heightInTiles));
                            // Tile bytes arrive as signed values and are shifted into the range 0
                            // to 255. For example, -1 becomes 255.
                            for (int i = 0; i < GameConfig.mapTiles.Length; i++) { int r = msg.GetPacket().ReadByte(); if (r < 0) { r += 256; } GameConfig.mapTiles[i] = (ushort)r; }
                            // The rest of the map data is read from messWait, not from msg, so
                            // messWait must already hold a packet at this point.
                            GameConfig.tileTypes = new int[GameConfig.mapTiles.Length]; this.ReadMapData(messWait);
                            // A trailing flag byte may or may not be present. If it is missing,
                            // the read throws and GameConfig.ax keeps its previous value.
                            try { sbyte s = messWait.GetPacket().ReadByte(); GameConfig.ax = ((s == 0) ? 0 : 1) != 0; } catch (Exception) { }
                        }
                        catch (Exception e) { ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 60782) + e.ToString()); }
                        // Both messages are released here, and msg is set to null so the finally
                        // block does not release it a second time.
                        msg.Cleanup(); messWait.Cleanup(); this.messWait = null; msg = null;
                        break;
                    }
                case 12: UiManager.Log(StringDecoder.DecodeWithExpiry("", 59567), 2); break;
                case 9: UiManager.Log(StringDecoder.DecodeWithExpiry("", 61242), 2); break;
            }
        }
        catch (Exception) { ErrorLog.LogError(StringDecoder.DecodeWithExpiry("", 57767) + msg.command); }
        finally { if (msg != null) { msg.Cleanup(); } }
    }

    /// <summary>
    /// Only notice type 2 is handled. Every exception is swallowed, so a malformed notice is
    /// dropped without any log entry.
    /// </summary>
    public void ReadNotice(ItemInfo msg)
    {
        try
        {
            switch ((int)msg.GetPacket().ReadByte())
            {
                case 2:
                    fu.serverMessage = msg.GetPacket().ReadString(); fu.ShowMessage(fu.serverMessage);
                    // An optional byte sets PanelWindow.bgd to true only when it equals 1. If the
                    // byte is absent, bgd is left unchanged.
                    try { sbyte b = msg.GetPacket().ReadByte(); PanelWindow.bgd = ((b == 1) ? 1 : 0) != 0; } catch (Exception) { }
                    break;
            }
        }
        catch (Exception) { }
        finally { if (msg != null) { msg.Cleanup(); } }
    }
}
