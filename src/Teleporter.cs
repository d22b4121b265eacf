/// <summary>
/// Animates a teleporter that drops from the top of the map to the ground below a point, rests
/// there, then climbs back off the top, carrying a character in or out. The constructor finds the
/// landing height, loads the shared images and may play the arrival sound. Each Update call
/// advances a state machine of falling (isDown), resting and rising (isUp), moving the linked
/// character and the camera along with it. At the end of the climb, Update flags a map change or
/// removes the other character, while DrawBody and DrawFlag paint the current state. Planets 0 to 2
/// share one behaviour and higher planets another, with their own images, fall curve, landing
/// effect and flag. Instances live in the static Pool until Update removes them.
/// </summary>
public class Teleporter
    {
        public int PosX;
        public int PosY;
        public int headId;
        /// <summary>
        /// 0 means the teleporter lands empty and takes the character away on the climb; 1 means it
        /// lands carrying the character and drops it off at the ground.
        /// </summary>
        public int type;
        public bool isMe;
        public int TargetY;
        /// <summary>
        /// Shared list of live instances; Recycle adds one and Update removes it once it has left
        /// the top of the map.
        /// </summary>
        public static EffectList Pool = new EffectList();
        /// <summary>
        /// Slots 0 to 2 hold one image per planet, and slots 3 and 4 hold the two frames used by
        /// higher planets; each slot is loaded once and then shared by every instance.
        /// </summary>
        public static ByteBlock[] FireImages = new ByteBlock[5];
        public int id;
        public int dir;
        public int planet;
        /// <summary>
        /// Ground mark that DrawFlag draws after a higher-planet landing.
        /// </summary>
        public static ByteBlock FireImage;
        public bool isUp;
        public bool isDown;
        /// <summary>
        /// Set only when the constructor played the teleport sound, so the takeoff sound at
        /// phaseTicks 14 plays only for instances whose arrival was heard.
        /// </summary>
        private bool soundStarted;
        public bool paintFire;
        /// <summary>
        /// Stays 0 while falling and counts ticks spent on the ground; it is then reset and counts
        /// ticks of the climb.
        /// </summary>
        private int phaseTicks;
        private bool showCharacter;
        private int frameCounter;
        /// <summary>
        /// Counts the ticks a higher-planet instance is held at PosY -80 before it leaves the Pool.
        /// </summary>
        private int hiddenTicks;
        private bool landed;
        private bool landingEffectShown;
        /// <summary>
        /// Pixels per tick for the higher-planet fall; grows by one every second frame.
        /// </summary>
        private int fallSpeed;

        public Teleporter(int x, int y, int headId, int dir, int type, bool isMe, int planet)
        {

            this.fallSpeed = 1;
            this.PosX = x;
            // Starts near the top of the map whatever y is; y only seeds the ground search below.
            this.PosY = 5;
            this.TargetY = y;
            this.headId = headId;
            this.type = type;
            this.isMe = isMe;
            this.dir = dir;
            this.planet = planet;
            this.phaseTicks = 0;
            // Scans downward from y in 12-pixel steps for a tile of type 2, for up to 100 steps
            // (1200 pixels); if none is hit, TargetY ends at y + 1200. A hit is snapped up to the
            // top of its tile: with a tile size of 24, a hit at 136 becomes 120.
            for (int index = 0; index < 100; ++index)
            {
                this.TargetY += 12;
                if (GameConfig.IsTileTypeAt(x, this.TargetY, 2))
                {
                    if (this.TargetY % GameConfig.TileSize != 0)
                        this.TargetY -= this.TargetY % GameConfig.TileSize;
                    break;
                }
            }

            // Every instance begins in the falling phase.
            this.isDown = true;
            if (planet > 2)
            {
                // Higher planets land 4 pixels lower and use the fixed image slots 3 and 4 plus
                // the flag image, rather than a per-planet slot.
                this.TargetY += 4;
                if (Teleporter.FireImages[3] == null)
                    Teleporter.FireImages[3] = UiManager.bl(StringDecoder.DecodeWithExpiry("Nøÿñ", 58710));
                if (Teleporter.FireImages[4] == null)
                    Teleporter.FireImages[4] = UiManager.bl(StringDecoder.DecodeWithExpiry("Nøÿå", 62411));
                if (Teleporter.FireImage == null)
                    Teleporter.FireImage = UiManager.bl(StringDecoder.DecodeWithExpiry("op`Ñ", 61455));
            }
            else if (Teleporter.FireImages[planet] == null)
                Teleporter.FireImages[planet] = UiManager.bl("P" + (planet + 1).ToString() + StringDecoder.DecodeWithExpiry("Ñ", 59813));
            // The teleport sound is skipped when the column is off-screen, when the landing height
            // is within 100 pixels of the top, or when a takeoff or teleport sound is already
            // playing.
            if (x <= WorldScene.CameraX || x >= WorldScene.CameraX + UiManager.screenWidth || this.TargetY <= 100 || EffectPlayer.GetInstance().IsTakeoffSoundPlaying() || EffectPlayer.GetInstance().IsTeleportSoundPlaying())
                return;
            this.soundStarted = true;
            EffectPlayer.GetInstance().PlayTeleportSound();
        }

        /// <summary>
        /// Adds the instance to the shared Pool, where it stays until Update removes it.
        /// </summary>
        public static void Recycle(Teleporter teleporter)
        {
            Teleporter.Pool.Add(teleporter);
        }

        public void DrawFlag(Canvas canvas)
        {
            // Draws only for higher planets and only after landing; landed is never cleared, so
            // the mark stays while the instance is held off-screen.
            if (this.planet > 2 && this.landed)
                canvas.DrawImage(Teleporter.FireImage, this.PosX, this.TargetY + 20, AnchorFlags.BottomHCenter);
        }

        public void DrawBody(Canvas canvas)
        {
            if (PlayerCharacter.isLoadingMap)
                return;
            // Skips drawing when PosX is outside the visible horizontal span.
            if (this.PosX < WorldScene.CameraX || this.PosX > WorldScene.CameraX + UiManager.screenWidth)
                return;
            CharPart head = WorldScene.PartSets[this.headId];
            int offsetX = 0;
            int offsetY = 0;
            // Per-planet offsets place the character's head relative to the teleporter; higher
            // planets leave them at zero and never draw the head.
            if (this.planet == 0)
            {
                offsetX = 15;
                offsetY = 40;
            }

            if (this.planet == 1)
            {
                offsetX = 7;
                offsetY = 55;
            }

            if (this.planet == 2)
            {
                offsetX = 18;
                offsetY = 52;
            }

            // When dir is 1, the head sits offsetX to the right with transform 0; for any other
            // dir it sits offsetX to the left with transform 2.
            if (this.showCharacter && this.planet < 3)
                SmallImages.Draw(canvas, head.parts[PlayerCharacter.auq[0][0][0]].id, this.PosX + (this.dir != 1 ? -offsetX : offsetX), this.PosY - offsetY,
                    this.dir != 1 ? 2 : 0, AnchorFlags.TopLeft);
            // The teleporter image takes the opposite transform to the head: 2 when dir is 1, else
            // 0.
            if (this.planet < 3)
                canvas.DrawRegion(Teleporter.FireImages[this.planet], 0, 0, Canvas.GetImageWidth(Teleporter.FireImages[this.planet]), Canvas.GetImageHeight(Teleporter.FireImages[this.planet]),
                    this.dir != 1 ? 0 : 2, this.PosX, this.PosY, AnchorFlags.BottomHCenter);
            else if (this.isDown)
            {
                // While falling, phaseTicks is 0, so frame 3 shows through the fall and the first
                // 10 ticks on the ground. From tick 11, frame 4 is drawn 11 pixels to the side
                // (left when dir is 1, right otherwise) and 2 pixels down.
                if (this.phaseTicks <= 10)
                    canvas.DrawRegion(Teleporter.FireImages[3], 0, 0, Canvas.GetImageWidth(Teleporter.FireImages[3]), Canvas.GetImageHeight(Teleporter.FireImages[3]), this.dir != 1 ? 0 : 2, this.PosX,
                        this.PosY, AnchorFlags.BottomHCenter);
                else
                    canvas.DrawRegion(Teleporter.FireImages[4], 0, 0, Canvas.GetImageWidth(Teleporter.FireImages[4]), Canvas.GetImageHeight(Teleporter.FireImages[4]), this.dir != 1 ? 0 : 2,
                        this.dir != 1 ? this.PosX + 11 : this.PosX - 11, this.PosY + 2, AnchorFlags.BottomHCenter);
            }
            else if (this.phaseTicks >= 20)
                canvas.DrawRegion(Teleporter.FireImages[3], 0, 0, Canvas.GetImageWidth(Teleporter.FireImages[3]), Canvas.GetImageHeight(Teleporter.FireImages[3]), this.dir != 1 ? 0 : 2, this.PosX, this.PosY,
                    AnchorFlags.BottomHCenter);
            else
                canvas.DrawRegion(Teleporter.FireImages[4], 0, 0, Canvas.GetImageWidth(Teleporter.FireImages[4]), Canvas.GetImageHeight(Teleporter.FireImages[4]), this.dir != 1 ? 0 : 2,
                    this.dir != 1 ? this.PosX + 11 : this.PosX - 11, this.PosY + 2, AnchorFlags.BottomHCenter);
        }

        /// <summary>
        /// Advances one tick. The landing test reads the position moved earlier in the same call,
        /// and the end-of-trip check reads the position moved by the climb step.
        /// </summary>
        public void Update()
        {
            // Higher planets emit effect 1 every third frame while still falling (phaseTicks 0) or
            // while climbing, 16 pixels lower on the climb. PosY -80 marks an instance held
            // off-screen, which emits nothing.
            if (this.planet > 2 && this.paintFire && this.PosY != -80)
            {
                if (this.isDown && this.phaseTicks == 0)
                {
                    if (UiManager.frameCount % 3 == 0)
                        PacketSender.AddEffect(1, this.PosX, this.PosY, 1, 0);
                }
                else if (this.isUp && UiManager.frameCount % 3 == 0)
                    PacketSender.AddEffect(1, this.PosX, this.PosY + 16, 1, 1);
            }

            ++this.frameCounter;
            if (this.frameCounter > 3)
                this.frameCounter = 0;
            if (this.isDown)
            {
                // Fire is drawn while falling unless the approach below turns it off; only type 1
                // shows its character on the way down.
                this.paintFire = true;
                this.showCharacter = this.type != 0;
                if (this.planet < 3)
                {
                    // Planets 0 to 2 ease in by one eighth of the remaining distance, at least 1.
                    // From PosY 5 to TargetY 405 the first step is 50; once fewer than 8 pixels
                    // remain, the step is 1 and the fire stops.
                    int step = this.TargetY - this.PosY >> 3;
                    if (step < 1)
                    {
                        step = 1;
                        this.paintFire = false;
                    }

                    this.PosY += step;
                }
                else
                {
                    // Higher planets accelerate instead: fallSpeed grows by 1 every second frame,
                    // and the last step clamps onto TargetY and turns the fire off.
                    if (UiManager.frameCount % 2 == 0)
                        ++this.fallSpeed;
                    if (this.TargetY - this.PosY < this.fallSpeed)
                    {
                        this.PosY = this.TargetY;
                        this.paintFire = false;
                    }
                    else
                        this.PosY += this.fallSpeed;
                }

                // While falling, a type 1 teleporter holds its teleporting character 30 pixels
                // above itself in statusMe 4. For the character from PlayerCharacter.k(), it also
                // centres the camera target on the teleporter and pauses NoticeBox updates until
                // the climb resumes them.
                if (this.isMe && this.type == 1 && PlayerCharacter.k().isTeleport)
                {
                    PlayerCharacter.k().ScreenX = this.PosX;
                    PlayerCharacter.k().ScreenY = this.PosY - 30;
                    PlayerCharacter.k().statusMe = 4;
                    WorldScene.TargetCameraX = this.PosX - WorldScene.HalfViewWidth;
                    WorldScene.TargetCameraY = this.PosY - WorldScene.HalfViewHeight;
                    WorldScene.NoticeBox.isUpdate = false;
                }

                // Same pinning for another character found by id, without touching the camera.
                if (WorldScene.FindCharacterById(this.id) != null && !this.isMe && this.type == 1 && WorldScene.FindCharacterById(this.id).isTeleport)
                {
                    WorldScene.FindCharacterById(this.id).ScreenX = this.PosX;
                    WorldScene.FindCharacterById(this.id).ScreenY = this.PosY - 30;
                    WorldScene.FindCharacterById(this.id).statusMe = 4;
                }

                // Landing needs both closeness to TargetY (under 50 pixels) and a type 2 tile at
                // the current position; without that tile this branch does not run.
                if (Logger.Abs(this.PosY - this.TargetY) < 50 && GameConfig.IsTileTypeAt(this.PosX, this.PosY, 2))
                {
                    this.landed = true;
                    if (this.planet < 3)
                    {
                        EffectPlayer.GetInstance().PlayLandingSound();
                        if (this.PosY % GameConfig.TileSize != 0)
                            this.PosY -= this.PosY % GameConfig.TileSize;
                        ++this.phaseTicks;
                        if (this.phaseTicks > 10)
                        {
                            this.phaseTicks = 0;
                            this.isDown = false;
                            this.isUp = true;
                            this.paintFire = false;
                        }

                        // A type 1 teleporter releases its passenger on the first landed tick:
                        // isTeleport is cleared and the character is no longer drawn inside.
                        if (this.type == 1)
                        {
                            if (this.isMe)
                                PlayerCharacter.k().isTeleport = false;
                            else if (WorldScene.FindCharacterById(this.id) != null)
                                WorldScene.FindCharacterById(this.id).isTeleport = false;
                            this.showCharacter = false;
                        }
                    }
                    else
                    {
                        // Higher planets sit exactly on TargetY. The landing effect 92 and a
                        // 10-tick screen shake fire once, guarded by landingEffectShown, and the
                        // teleporter waits 31 ticks before climbing.
                        this.PosY = this.TargetY;
                        if (!this.landingEffectShown)
                        {
                            PacketSender.AddEffect(92, this.PosX + 4, this.PosY + 14, 1, 0);
                            WorldScene.ShakeTicks = 10;
                            this.landingEffectShown = true;
                        }

                        ++this.phaseTicks;
                        if (this.phaseTicks > 30)
                        {
                            this.phaseTicks = 0;
                            this.isDown = false;
                            this.isUp = true;
                            this.paintFire = false;
                        }

                        if (this.type == 1)
                        {
                            if (this.isMe)
                                PlayerCharacter.k().isTeleport = false;
                            else if (WorldScene.FindCharacterById(this.id) != null)
                                WorldScene.FindCharacterById(this.id).isTeleport = false;
                            this.showCharacter = false;
                        }
                    }
                }
            }
            else if (this.isUp)
            {
                // The climb starts with a 30-tick wait. After that, PosY rises by one eighth of
                // the distance from 24 pixels below TargetY, capped at 30: right after the wait
                // the step is 3, and it reaches the cap once the teleporter is 216 pixels up.
                ++this.phaseTicks;
                if (this.phaseTicks > 30)
                {
                    int step = this.TargetY + 24 - this.PosY >> 3;
                    if (step > 30)
                        step = 30;
                    this.PosY -= step;
                    this.paintFire = true;
                }
                else
                {
                    // The takeoff sound plays once, at tick 14 of the wait, and only if the
                    // arrival sound was played.
                    if (this.phaseTicks == 14 && this.soundStarted)
                        EffectPlayer.GetInstance().PlayTakeoffSound();
                    // For type 0, the waiting character is let go from tick 1: isTeleport is
                    // cleared, statusMe becomes 3 unless it is 14, cvy is set to -3, and it is not
                    // drawn inside.
                    if (this.phaseTicks > 0 && this.type == 0)
                    {
                        if (this.isMe)
                        {
                            PlayerCharacter.k().isTeleport = false;
                            if (PlayerCharacter.k().statusMe != 14)
                                PlayerCharacter.k().statusMe = 3;
                            PlayerCharacter.k().cvy = -3;
                        }
                        else if (WorldScene.FindCharacterById(this.id) != null)
                        {
                            WorldScene.FindCharacterById(this.id).isTeleport = false;
                            if (WorldScene.FindCharacterById(this.id).statusMe != 14)
                                WorldScene.FindCharacterById(this.id).statusMe = 3;
                            WorldScene.FindCharacterById(this.id).cvy = -3;
                        }

                        this.showCharacter = false;
                    }

                    // From tick 13 this runs right after the block above on every tick, so the net
                    // state is isTeleport set and the character shown inside; another character is
                    // also moved onto the teleporter.
                    if (this.phaseTicks > 12 && this.type == 0)
                    {
                        if (this.isMe)
                            PlayerCharacter.k().isTeleport = true;
                        else if (WorldScene.FindCharacterById(this.id) != null)
                        {
                            WorldScene.FindCharacterById(this.id).ScreenX = this.PosX;
                            WorldScene.FindCharacterById(this.id).ScreenY = this.PosY;
                            WorldScene.FindCharacterById(this.id).isTeleport = true;
                        }

                        this.showCharacter = true;
                    }
                }

                // A type 0 teleporter keeps the camera on itself for the character from
                // PlayerCharacter.k(); a type 1 teleporter resumes the NoticeBox updates that the
                // fall paused.
                if (this.isMe)
                {
                    if (this.type == 0)
                    {
                        WorldScene.TargetCameraX = this.PosX - WorldScene.HalfViewWidth;
                        WorldScene.TargetCameraY = this.PosY - WorldScene.HalfViewHeight;
                    }

                    if (this.type == 1)
                        WorldScene.NoticeBox.isUpdate = true;
                }

                // Passing 80 pixels above the top ends the trip: a type 0 teleporter flags the map
                // change for its own character, or removes another character from CharacterList.
                if (this.PosY <= -80)
                {
                    if (this.isMe && this.type == 0)
                    {
                        CharacterPacketHandler.IsReady = false;
                        PlayerCharacter.isChangingMap = true;
                    }

                    if (!this.isMe && WorldScene.FindCharacterById(this.id) != null && this.type == 0)
                        WorldScene.CharacterList.Remove(WorldScene.FindCharacterById(this.id));
                    // Planets 0 to 2 leave the Pool at once. Higher planets are pinned at -80 for
                    // 81 more ticks, so their flag keeps drawing, and then leave.
                    if (this.planet < 3)
                        Teleporter.Pool.Remove(this);
                    else
                    {
                        this.PosY = -80;
                        ++this.hiddenTicks;
                        if (this.hiddenTicks > 80)
                        {
                            this.hiddenTicks = 0;
                            Teleporter.Pool.Remove(this);
                        }
                    }
                }
            }

            // Planets 0 to 2 add effect 19 below the landing point every fifth frame while the
            // fire shows within 50 pixels of TargetY.
            if (!this.paintFire || this.planet >= 3 || Logger.Abs(this.PosY - this.TargetY) > 50 || UiManager.frameCount % 5 != 0)
                return;
            MapEffects.Add(new Effect(19, this.PosX, this.TargetY + 20, 2, 1, -1));
        }
    }
