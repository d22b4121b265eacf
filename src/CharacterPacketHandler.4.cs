using System;

public partial class CharacterPacketHandler : IFlagSink
{
    public void HandleCommand(string a, string b)
    {
        if (a.Equals(StringDecoder.DecodeWithExpiry("", 63688))) { if (PanelWindow.bfb > 0) { return; } string[] c = Logger.y(b, StringDecoder.DecodeWithExpiry("", 62188), 0); int k = int.Parse(c[0]); int l = int.Parse(c[1]); int m = int.Parse(c[2]); int n = int.Parse(c[3]); int o; int p; if (c.Length <= 4) { o = -1; p = 1; } else { o = int.Parse(c[4]); p = int.Parse(c[5]); } Effect q = new Effect(k, m, n, l, o, p); if (c.Length > 6) { q.typeEff = int.Parse(c[6]); if (c.Length > 7) { q.indexFrom = int.Parse(c[7]); q.indexTo = int.Parse(c[8]); } } ax.a(q); }
        else if (a.Equals(StringDecoder.DecodeWithExpiry("", 63197))) { if (PanelWindow.bfb > 1) { return; } au.q(int.Parse(b)); }
    }

    public void HandlePacket(ItemInfo a)
    {
        UiManager.q(StringDecoder.DecodeWithExpiry("", 57834), 2);
        try
        {
            switch (a.b().c())
            {
                case 16: fl.a().fa(); break;
                case 17: UiManager.q(StringDecoder.DecodeWithExpiry("", 61051), 2); PlayerCharacter.k().DropTaskItems(); break;
                case 18: { UiManager.bmg = false; UiManager.aw(); int xVal = a.b().i(); UiManager.boe.a(AppSettings.Text75, new MenuItem(AppSettings.Text125, UiManager.bmm, 88829, xVal), ChatInputField.zy); } break;
                case 20: PlayerCharacter.k().cPk = a.b().c(); WorldScene.ie.i(AppSettings.Text144 + StringDecoder.DecodeWithExpiry("", 61218) + PlayerCharacter.k().cPk, 0); break;
                case 33: break;
                case 35: UiManager.aw(); WorldScene.ac().ar(); WorldScene.ie.i(a.b().o(), 0); break;
                case 36: WorldScene.id = a.b().c(); Logger.h(StringDecoder.DecodeWithExpiry("", 61870) + WorldScene.id); break;
                case 4:
                    {
                        UiManager.q(StringDecoder.DecodeWithExpiry("", 61669), 2); UiManager.boa.l(); WorldScene.jt = false; WorldScene.ju = false; NetworkState.pe = true; NetworkState.pf = true; NetworkState.pg = true; NetworkState.ph = true; NetworkState.pi = true;
                        WorldScene.hc = a.b().c(); WorldScene.hd = a.b().c(); WorldScene.he = a.b().c(); WorldScene.hf = a.b().c(); sbyte d = a.b().c();
                        if (UiManager.boa.isLogin2) { StringUtil.e(StringDecoder.DecodeWithExpiry("", 63154), string.Empty); StringUtil.e(StringDecoder.DecodeWithExpiry("", 58814), string.Empty); }
                        else { StringUtil.e(StringDecoder.DecodeWithExpiry("", 58919) + fu.uc, string.Empty); }
                        if (WorldScene.hc != WorldScene.gy) { WorldScene.axo = false; Network.a().ce(); }
                        else { try { NetworkState.pf = false; } catch (Exception) { WorldScene.gy = -1; Network.a().ce(); } }
                        if (WorldScene.hd != WorldScene.bba) { WorldScene.axo = false; Network.a().cf(); }
                        else { try { if (!WorldScene.axo) { DataBlock e = new DataBlock(StringUtil.b(StringDecoder.DecodeWithExpiry("", 61731))); this.ReadNpcAndMobTemplates(e.wf); } NetworkState.pg = false; } catch (Exception) { WorldScene.bba = -1; Network.a().cf(); } }
                        if (WorldScene.he != WorldScene.bbb) { WorldScene.axo = false; Network.a().cg(); }
                        else { try { if (!WorldScene.axo) { DataBlock e2 = new DataBlock(StringUtil.b(StringDecoder.DecodeWithExpiry("", 63324))); this.ReadSkillTemplates(e2.wf); } NetworkState.ph = false; } catch (Exception) { WorldScene.bbb = -1; Network.a().cg(); } }
                        if (WorldScene.hf != WorldScene.hb) { WorldScene.axo = false; Network.a().ch(); }
                        else
                        {
                            try
                            {
                                DataBlock e3 = new DataBlock(StringUtil.b(StringDecoder.DecodeWithExpiry("", 62003))); this.NetworkApi(e3.wf, 0, false); DataBlock e4 = new DataBlock(StringUtil.b(StringDecoder.DecodeWithExpiry("", 57354))); this.NetworkApi(e4.wf, 1, false);
                                DataBlock e5 = new DataBlock(StringUtil.b(StringDecoder.DecodeWithExpiry("", 61022))); this.NetworkApi(e5.wf, 2, false); DataBlock e6 = new DataBlock(StringUtil.b(StringDecoder.DecodeWithExpiry("", 62358))); this.NetworkApi(e6.wf, 100, false);
                                NetworkState.pi = false;
                            }
                            catch (Exception) { WorldScene.hb = -1; Network.a().ch(); }
                        }
                        if (WorldScene.hc == WorldScene.gy && WorldScene.hd == WorldScene.bba && WorldScene.he == WorldScene.bbb && WorldScene.hf == WorldScene.hb) { if (!WorldScene.axo) { WorldScene.ac().aa(); WorldScene.ac().y(); WorldScene.ac().z(); WorldScene.ac().ab(); } Network.a().ci(); }
                        sbyte f = a.b().c(); Logger.h(StringDecoder.DecodeWithExpiry("", 59425) + (int)f); WorldScene.ge = new long[f];
                        for (int i = 0; i < WorldScene.ge.Length; i++) { WorldScene.ge[i] = a.b().j(); }
                        break;
                    }
                case 6:
                    {
                        Logger.h(StringDecoder.DecodeWithExpiry("", 58730) + a.b().s() + StringDecoder.DecodeWithExpiry("", 59018)); a.b().d(100000); this.ReadNpcAndMobTemplates(a.b()); a.b().e();
                        sbyte[] xVal = new sbyte[a.b().s()]; a.b().r(ref xVal); StringUtil.a(StringDecoder.DecodeWithExpiry("", 61731), xVal);
                        sbyte[] a6 = new sbyte[] { WorldScene.bba }; StringUtil.a(StringDecoder.DecodeWithExpiry("", 61629), a6); NetworkState.pg = false;
                        if (WorldScene.hc == WorldScene.gy && WorldScene.hd == WorldScene.bba && WorldScene.he == WorldScene.bbb && WorldScene.hf == WorldScene.hb) { WorldScene.ac().aa(); WorldScene.ac().y(); WorldScene.ac().z(); WorldScene.ac().ab(); Network.a().ci(); }
                        break;
                    }
                case 7:
                    {
                        Logger.h(StringDecoder.DecodeWithExpiry("", 62170) + a.b().s() + StringDecoder.DecodeWithExpiry("", 59018)); a.b().d(100000); this.ReadSkillTemplates(a.b()); a.b().e();
                        sbyte[] xVal = new sbyte[a.b().s()]; a.b().r(ref xVal); StringUtil.a(StringDecoder.DecodeWithExpiry("", 63324), xVal);
                        sbyte[] a7 = new sbyte[] { WorldScene.bbb }; StringUtil.a(StringDecoder.DecodeWithExpiry("", 58843), a7); NetworkState.ph = false;
                        if (WorldScene.hc == WorldScene.gy && WorldScene.hd == WorldScene.bba && WorldScene.he == WorldScene.bbb && WorldScene.hf == WorldScene.hb) { WorldScene.ac().aa(); WorldScene.ac().y(); WorldScene.ac().z(); WorldScene.ac().ab(); Network.a().ci(); }
                        break;
                    }
                case 8: Logger.h(StringDecoder.DecodeWithExpiry("", 63714) + a.b().s() + StringDecoder.DecodeWithExpiry("", 59018)); this.ReadPacketSafely(a.b()); break;
                case 10:
                    {
                        try
                        {
                            PlayerCharacter.avd = true; Logger.h(StringDecoder.DecodeWithExpiry("", 59568)); UiManager.bmg = true; GameConfig.blu = null; GameConfig.blv = null; Clock.u(); UiManager.q(StringDecoder.DecodeWithExpiry("", 62479), 2);
                            GameConfig.blo = a.b().c(); GameConfig.blp = a.b().c(); GameConfig.blu = new int[GameConfig.blo * GameConfig.blp];
                            Logger.h(StringDecoder.DecodeWithExpiry("", 60775) + (GameConfig.blo * GameConfig.blp));
                            for (int i = 0; i < GameConfig.blu.Length; i++) { int r = a.b().c(); if (r < 0) { r += 256; } GameConfig.blu[i] = (ushort)r; }
                            GameConfig.blv = new int[GameConfig.blu.Length]; this.ReadMapData(messWait);
                            try { sbyte s = messWait.b().c(); GameConfig.ax = ((s == 0) ? 0 : 1) != 0; } catch (Exception) { }
                        }
                        catch (Exception e) { ErrorLog.c(StringDecoder.DecodeWithExpiry("", 60782) + e.ToString()); }
                        a.e(); messWait.e(); this.messWait = null; a = null;
                        break;
                    }
                case 12: UiManager.q(StringDecoder.DecodeWithExpiry("", 59567), 2); break;
                case 9: UiManager.q(StringDecoder.DecodeWithExpiry("", 61242), 2); break;
            }
        }
        catch (Exception) { ErrorLog.c(StringDecoder.DecodeWithExpiry("", 57767) + a.command); }
        finally { if (a != null) { a.e(); } }
    }

    public void ReadNotice(ItemInfo a)
    {
        try
        {
            switch ((int)a.b().c())
            {
                case 2:
                    fu.tv = a.b().o(); fu.d(fu.tv);
                    try { sbyte b = a.b().c(); PanelWindow.bgd = ((b == 1) ? 1 : 0) != 0; } catch (Exception) { }
                    break;
            }
        }
        catch (Exception) { }
        finally { if (a != null) { a.e(); } }
    }
}
