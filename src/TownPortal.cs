/// <summary>
/// Represents a rectangular map exit. The constructor may decline the portal under map-specific
/// rules; otherwise it attaches a waypoint popup whose menu command calls back into SetValue, and
/// it records the portal in GameConfig.townPortals. SetValue action 1 walks the character from
/// PlayerCharacter.k() to the area. Action 2 enters the portal when FindEntrancePortal or
/// FindOfflinePortal returns it, and otherwise walks there with action 2 attached as
/// endMovePointCommand.
/// </summary>
public class TownPortal : IValueSink
    {
        public short minX;
        public short minY;
        public short maxX;
        public short maxY;
        public bool isEnter;
        public bool isOffline;
        public MapPopup popup;

        public TownPortal(short minX, short minY, short maxX, short maxY, bool isEnter, bool isOffline, string text)
        {
            this.minX = minX;
            this.minY = minY;
            this.maxX = maxX;
            this.maxY = maxY;
            text = Logger.UnescapeNewlines(text);
            this.isEnter = isEnter;
            this.isOffline = isOffline;

            // Declined portals return before any popup is made or the portal is registered. This
            // happens for GameConfig.ba 21 to 23 when minX is 0 to 24, and for ba 0, 7 or 14 when
            // isOffline is set and cgender differs from 0, 1 or 2 respectively.
            if (GameConfig.ba == 21 || GameConfig.ba == 22 || GameConfig.ba == 23)
            {
                if (minX >= 0 && minX <= 24)
                    return;
            }

            if (GameConfig.ba == 0 && PlayerCharacter.k().cgender != 0 || GameConfig.ba == 7 && PlayerCharacter.k().cgender != 1 ||
                GameConfig.ba == 14 && PlayerCharacter.k().cgender != 2)
            {
                if (isOffline)
                    return;
            }

            if (GameConfig.m() || GameConfig.ba == 47)
            {
                if (minY > 150 && GameConfig.m())
                    return;
                // Here the popup is centred on the area and raised 48 pixels when minX is at most
                // 100, else 24: minX 100, maxX 200 and maxY 300 give 150, 252.
                popup = new MapPopup(text, minX + (maxX - minX) / 2, maxY - (minX <= 100 ? 48 : 24));
                popup.command = new MenuItem(null, this, 1, this);
                popup.isWayPoint = true;
                popup.isPaint = false;
                MapPopup.Add(popup);
            }
            else if (!isEnter && !isOffline)
            {
                popup = new MapPopup(text, minX, minY - 24);
                popup.command = new MenuItem(null, this, 1, this);
                popup.isWayPoint = true;
                popup.isPaint = false;
                MapPopup.Add(popup);
            }
            else
            {
                // Entrances and offline exits use action 2; a minY of 0 puts the label 32 pixels
                // below the top edge instead of 16 above it.
                if (GameConfig.b())
                    popup = new MapPopup(text, minX, minY - 16);
                else
                    popup = new MapPopup(text, minX + (maxX - minX) / 2, minY - (minY == 0 ? -32 : 16));
                popup.command = new MenuItem(null, this, 2, this);
                popup.isWayPoint = true;
                popup.isPaint = false;
                MapPopup.Add(popup);
            }

            GameConfig.townPortals.Add(this);
        }

        public void SetValue(int n, object o)
        {
            switch (n)
            {
                case 1:
                    WorldScene.GetInstance().auto = 0;
                    // Walks to the horizontal centre, aiming at maxY for areas up to 24 pixels
                    // tall and at the vertical middle otherwise: minY 100 and maxY 180 give 140.
                    // cdir becomes 1 when the target is at or right of ScreenX, else -1.
                    int targetY = maxY;
                    if (this.maxY > minY + 24)
                    {
                        targetY = (minY + maxY) / 2;
                    }

                    int targetX = (minX + maxX) / 2;
                    PlayerCharacter.k().currentMovePoint = new MovePoint(targetX, targetY);
                    PlayerCharacter.k().cdir = PlayerCharacter.k().ScreenX - PlayerCharacter.k().currentMovePoint.xEnd <= 0 ? 1 : -1;
                    Network.GetInstance().SendPosition();
                    break;
                case 2:
                    WorldScene.GetInstance().auto = 0;
                    // Only the portal that FindEntrancePortal or FindOfflinePortal returns is
                    // entered; any other sends the character to its bottom centre with action 2
                    // attached as endMovePointCommand.
                    if (PlayerCharacter.k().FindEntrancePortal() == this)
                    {
                        Network.GetInstance().SendPosition();
                        MenuUI.Close();
                        Network.GetInstance().EnterPortal();
                        PlayerCharacter.isChangingMap = true;
                    }
                    else if (PlayerCharacter.k().FindOfflinePortal() == this)
                    {
                        Network.GetInstance().SendPosition();
                        Network.GetInstance().aq();
                        PlayerCharacter.FusionReady = true;
                        PlayerCharacter.isChangingMap = true;
                        UiManager.ClearKeys();
                        UiManager.ClearPointer();
                        MenuUI.Close();
                    }
                    else
                    {
                        int centerX = (minX + maxX) / 2;
                        int bottomY = maxY;
                        PlayerCharacter.k().currentMovePoint = new MovePoint(centerX, bottomY);
                        PlayerCharacter.k().cdir = PlayerCharacter.k().ScreenX - PlayerCharacter.k().currentMovePoint.xEnd <= 0 ? 1 : -1;
                        PlayerCharacter.k().endMovePointCommand = new MenuItem(null, this, 2, null);
                    }
                    break;
            }
        }
    }
