/*
 * Runs the world scene's per-frame logic and some of its drawing. Update first consumes a few
 * pressed keys and advances the number roll. Inside one try block it then calls HandleTouch and
 * updates characters, teleporters, the local player, mobs, NPCs, items, damage texts, effect
 * overlays, weather, notices and chat, and eases the displayed HP and MP toward the real values.
 * HandleTouch turns pointer state held in static UiManager fields into button highlights, chat
 * opening, command-menu actions and skill selection, clearing the flags it consumes. The drawing
 * helpers render overlays, background tiles by layer, a stretched sky image and on-screen captcha
 * keys.
 */
using System;

public partial class WorldScene : SceneBase, IStringSink {

    /// <summary>
    /// Returns at once while a cinematic is active. touchedButton is reset to -1 on each call, so
    /// only a region pressed in this frame stays highlighted. The touch regions are tested in
    /// order, and the first one that completes a click (released and clicked both set) returns
    /// early.
    /// </summary>
    private void HandleTouch() {
		if (IsCinemaActive()) {
            return;
        }
		SceneBase.touchedButton = -1;
		if (UiManager.hasTouchControls) {
			// The 60x50 top-left corner runs the player's command menu if there is one, then
			// cancels click movement and clears input.
			if (UiManager.IsPointerIn(0, 0, 60, 50) && UiManager.isPointerReleased && UiManager.isPointerClicked) {
				if (PlayerCharacter.k().cmdMenu != null) {
					PlayerCharacter.k().cmdMenu.Perform();
				}
				PlayerCharacter.k().currentMovePoint = null;
				UiManager.ClearInput();
				flareFindFocus = true;
				kd = 5;
				return;
			}
			if (Main.isPC) {
				CentreSkillBar();
			}
			// A press only highlights the button and clears isPointerDown, so the map does not
			// also treat it as a move; chat opens on release.
			if (!GameConfig.d() && UiManager.IsPointerIn(ChatButtonX, ChatButtonY, 34, 34)) {
				SceneBase.touchedButton = 15;
				UiManager.isPointerDown = false;
				isPointerDowning = false;
				if (UiManager.isPointerReleased && UiManager.isPointerClicked) {
					ChatField.GetInstance().strChat = StringDecoder.DecodeWithExpiry("", 57560);
					ChatField.GetInstance().tfChat.name = StringDecoder.DecodeWithExpiry("", 58465);
					ChatField.GetInstance().Open(this, string.Empty);
					EffectPlayer.GetInstance().af();
					PlayerCharacter.k().currentMovePoint = null;
					UiManager.ClearInput();
					return;
				}
			}
			// The 34x34 hit box is centred on the command menu's x,y, hence the 17-pixel offsets.
			if (PlayerCharacter.k().cmdMenu != null && UiManager.IsPointerIn(PlayerCharacter.k().cmdMenu.x - 17, PlayerCharacter.k().cmdMenu.y - 17, 34, 34)) {
				SceneBase.touchedButton = 20;
				UiManager.isPointerDown = false;
				isPointerDowning = false;
				if (UiManager.isPointerReleased && UiManager.isPointerClicked) {
					UiManager.ClearInput();
					PlayerCharacter.k().cmdMenu.Perform();
					return;
				}
			}
			LayoutButtons();
			// The hit box is 34 or 40 pixels square depending on @is, and it is ignored when
			// statusMe is 14 or a captcha is up. A completed click becomes keyPressed[10] and the
			// pointer flags are cleared, so it is processed as that key rather than as a tap.
			if ((@is != 0 ? UiManager.IsPointerIn(lf, lg, 34, 34) : UiManager.IsPointerIn(lf, lg, 40, 40)) && PlayerCharacter.k().statusMe != 14 && mobCapcha == null) {
				SceneBase.touchedButton = 10;
				UiManager.isPointerDown = false;
				isPointerDowning = false;
				if (UiManager.isPointerReleased && UiManager.isPointerClicked) {
					UiManager.keyPressed[10] = true;
					UiManager.isPointerClicked = false;
					UiManager.isPointerDown = false;
					UiManager.isPointerReleased = false;
				}
			}
		}
		// A pending captcha takes the touch instead of the skill bar.
		if (mobCapcha != null) {
			HandleCaptchaTouch();
		} else if (IsSkillBarEnabled) {
			if (IsMenuOrPanelShown()) {
				return;
			}
            keyTouchSkill = -1;
            // The bar is hit-tested as a horizontal strip, and without touch controls also as a
            // vertical strip of the same size.
            if (UiManager.IsPointerIn(skillBarOffsetX + skillBarX[0] - skillSlotSize / 2 + 12, skillBarY[0] - skillSlotSize / 2 + 12, ShortSkillBar.Length * skillSlotSize, skillSlotSize) || !UiManager.hasTouchControls && UiManager.IsPointerIn(skillBarOffsetX + skillBarX[0] - skillSlotSize / 2 + 12, skillBarY[0] - skillSlotSize / 2 + 12, skillSlotSize, ShortSkillBar.Length * skillSlotSize)) {
                UiManager.isPointerDown = false;
                isPointerDowning = false;
				// The slot comes from the x offset inside the strip. Example: strip left 100, slot
				// size 30, pointerX 175 gives (175-100)/30 = 2.
				int slot = (UiManager.pointerX - (skillBarOffsetX + skillBarX[0] - skillSlotSize / 2 + 12)) / skillSlotSize;
                keyTouchSkill = slot;
				if (UiManager.isPointerReleased && UiManager.isPointerClicked) {
					UiManager.isPointerClicked = false;
					UiManager.isPointerDown = false;
					UiManager.isPointerReleased = false;
					selectedSkillSlot = slot;
					if (azv < 0) {
						azv = 0;
					}
					// The slot is clamped to the last index of the bar used on this platform
					// (short bar off PC, long bar on PC) before indexing it.
					if (!Main.isPC) {
						if (selectedSkillSlot > ShortSkillBar.Length - 1) {
							selectedSkillSlot = ShortSkillBar.Length - 1;
						}
                    } else if (selectedSkillSlot > LongSkillBar.Length - 1) {
						selectedSkillSlot = LongSkillBar.Length - 1;
					}
                    Skill skill;
                    if (!Main.isPC) {
                        skill = ShortSkillBar[selectedSkillSlot];
                    } else {
                        skill = LongSkillBar[selectedSkillSlot];
                    }
					// Empty slots are ignored.
					if (skill != null) {
						this.SelectSkill(skill, true);
					}
                }
            }
        }
        // When a click arrived this frame, the listed direction keys are cleared. If any of them
        // was held, the click is dropped too. Three of the indices differ between PC and other
        // platforms (2/21, 4/23, 6/24).
        if (UiManager.isPointerClicked) {
            if (UiManager.keyHeld[1] || UiManager.keyHeld[(!Main.isPC ? 2 : 21)] || UiManager.keyHeld[3] || UiManager.keyHeld[(!Main.isPC ? 4 : 23)] || UiManager.keyHeld[(!Main.isPC ? 6 : 24)]) {
				UiManager.isPointerClicked = false;
            }
            UiManager.keyHeld[1] = false;
            UiManager.keyHeld[(!Main.isPC ? 2 : 21)] = false;
            UiManager.keyHeld[3] = false;
            UiManager.keyHeld[(!Main.isPC ? 4 : 23)] = false;
			UiManager.keyHeld[(!Main.isPC ? 6 : 24)] = false;
		}
    }

	/// <summary>
	/// Sets vertical velocity to -10, statusMe to 3 and clears SkillCharge; horizontal velocity is
	/// left as it is.
	/// </summary>
	public void Jump() {
        PlayerCharacter player = PlayerCharacter.k();
        player.cvy = -10;
        PlayerCharacter.k().statusMe = 3;
        PlayerCharacter.k().SkillCharge = 0;
    }

    /// <summary>
    /// If the screen position differs from the last sent one (cxSend, cySend), the position is sent
    /// before the jump starts; both branches set cvy to -10. The horizontal velocity then becomes
    /// speedX.
    /// </summary>
    public void JumpSideways(int speedX) {
        if (PlayerCharacter.k().ScreenX - PlayerCharacter.k().cxSend == 0 && PlayerCharacter.k().ScreenY - PlayerCharacter.k().cySend == 0) {
            PlayerCharacter.k().cvy = -10;
        } else {
            Network.GetInstance().SendPosition();
            PlayerCharacter.k().cvy = -10;
        }

        PlayerCharacter.k().cvx = speedX;
        PlayerCharacter.k().statusMe = 3;
        PlayerCharacter.k().SkillCharge = 0;
    }

    /// <summary>
    /// Moves the top bar up and the bottom bar down 4 pixels per call, snapping to -2 and
    /// screenHeight + 2 once past them. For example, top 10 goes 6, 2, -2. isCinemaShown clears
    /// when both bars have reached those limits.
    /// </summary>
    public void UpdateCinemaBars() {
        if (!this.isCinemaShown) {
            return;
        }
        if (this.cinemaTopY > -3) {
            this.cinemaTopY -= 4;
        } else {
            this.cinemaTopY = -2;
        }

        if (this.cinemaBottomY < UiManager.screenHeight + 3) {
            this.cinemaBottomY += 4;
        } else {
            this.cinemaBottomY = UiManager.screenHeight + 2;
        }

        if (this.cinemaTopY <= -2 && this.cinemaBottomY >= UiManager.screenHeight + 2) {
            this.isCinemaShown = false;
        }
    }

	public void Prepare() {
	}

	public void PreUpdate() {
	}

    /// <summary>
    /// Rolls the digits in randomNumber toward winnumber, locking one digit per stage. Does nothing
    /// while numberRollTicks is 0. rollSeconds counts whole seconds measured with Clock.
    /// </summary>
    public void UpdateNumberRoll() {
        if (numberRollTicks == 0) {
            return;
        }
        rollNowTime = Clock.CurrentTimeMillis();
        if (rollNowTime - rollTickTime > 1000L) {
            rollTickTime = Clock.CurrentTimeMillis();
            ++rollSeconds;
        }

        int i;
        // After more than 20 seconds all digits snap to winnumber, and each further call counts
        // numberRollTicks down. At zero the result text is posted and rollSeconds is reset.
        if (rollSeconds > 20) {
            for (i = 0; i < this.winnumber.Length; ++i) {
                this.randomNumber[i] = this.winnumber[i];
            }

            --this.numberRollTicks;
            if (this.numberRollTicks == 0) {
                this.oy = string.Empty;
                NoticeBox.AddMessage(this.rollResultText, 0);
                rollSeconds = 0;
            }

            return;
        }

        // Once every digit is locked (moveIndex past the end), the remaining ticks count down the
        // same way but rollSeconds is not reset.
        if (this.moveIndex > this.winnumber.Length - 1) {
            --this.numberRollTicks;
            if (this.numberRollTicks == 0) {
                this.oy = string.Empty;
                NoticeBox.AddMessage(this.rollResultText, 0);
            }

            return;
        }

        if (this.moveIndex < this.randomNumber.Length) {
            // For the current digit, tMove grows by one every fifth frame, slowing its roll. Once
            // tMove is 15, the value one below the target adds a delay of 10, and reaching the
            // target locks the digit (tMove -1) and moves on. Example: target 7 slows at 6 and
            // stops at 7.
            if (this.tMove[this.moveIndex] == 15) {
                if (this.randomNumber[this.moveIndex] == this.winnumber[this.moveIndex] - 1) {
                    this.delayMove[this.moveIndex] = 10;
                }

                if (this.randomNumber[this.moveIndex] == this.winnumber[this.moveIndex]) {
                    this.tMove[this.moveIndex] = -1;
                    ++this.moveIndex;
                }
            } else if (UiManager.frameCount % 5 == 0) {
                ++this.tMove[this.moveIndex];
            }
        }

        // Each unlocked digit advances by one, wrapping 9 to 0, once its counter exceeds tMove +
        // delayMove. Example: tMove 3 and delay 0 advance it every 4th call.
        for (i = 0; i < this.winnumber.Length; ++i) {
            if (this.tMove[i] != -1) {
                ++this.moveCount[i];
                if (this.moveCount[i] > this.tMove[i] + this.delayMove[i]) {
                    this.moveCount[i] = 0;
                    ++this.randomNumber[i];
                    if (this.randomNumber[i] >= 10) {
                        this.randomNumber[i] = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Keys 16 and 13 both use the skill on the focused target; 13 only does so while bny is
    /// hidden. Key 17 focuses the nearest item and walks to it if one was found.
    /// </summary>
    public override void Update() {
        if (UiManager.keyPressed[16]) {
            UiManager.keyPressed[16] = false;
            PlayerCharacter.k().UseSkillOnFocus();
        }

        if (UiManager.keyPressed[13] && !UiManager.bny.isShow) {
            UiManager.keyPressed[13] = false;
            PlayerCharacter.k().UseSkillOnFocus();
        }

        if (UiManager.keyPressed[17]) {
            UiManager.keyPressed[17] = false;
            PlayerCharacter.k().FocusNearestItem();
            if (PlayerCharacter.k().itemFocus != null) {
                this.MoveToFocusedItem();
            }
        }


		// On every 100th frame while GameConfig.ba is 137, ShakeTicks is set to 30.
		if (UiManager.frameCount % 100 == 0 && GameConfig.ba == 137) {
			ShakeTicks = 30;
		}

		UpdateNumberRoll();
		Clock.UnloadIfRequested();
		SmallImages.LoadNext();

        // An exception anywhere in this block ends the rest of the block for this frame. The asset
        // unloading after it still runs.
        try {
            if (NetworkState.oz) {
                NetworkState.oz = false;
            }

            if (baj == 1) {
                timerStartTime = Clock.CurrentTimeMillis();
            }

            // The start time is recorded while baj is 1. At 100, baj resets and the elapsed whole
            // seconds are sent. The difference is cast to int before dividing, so 2500 ms gives 2.
            if (baj == 100) {
                baj = 0;
                timerEndTime = Clock.CurrentTimeMillis();
                int seconds = (int)(timerEndTime - timerStartTime) / 1000;
                Network.GetInstance().at(seconds);
            }

            // Counts down once per frame; CharacterPacketHandler.IsReady is cleared only on the
            // frame it reaches 0.
            if (ReadyCountdown > 0) {
                --ReadyCountdown;
                if (ReadyCountdown == 0) {
                    CharacterPacketHandler.IsReady = false;
                }
            }

            this.PreUpdate();
            UiManager.Log(StringDecoder.DecodeWithExpiry("", 60001), 0);
            this.HandleTouch();
            UiManager.Log(StringDecoder.DecodeWithExpiry("", 61758), 0);
            ChatField.GetInstance().HandleEnter();
            UiManager.Log(StringDecoder.DecodeWithExpiry("", 59269), 0);

            int i;
            for (i = 0; i < CharacterList.c(); ++i) {
                ((PlayerCharacter)CharacterList.Get(i)).Update();
            }

            for (i = 0; i < Teleporter.Pool.c(); ++i) {
                ((Teleporter)Teleporter.Pool.Get(i)).Update();
            }

            PlayerCharacter.k().Update();
            if (popUpYesNo != null) {
                popUpYesNo.CheckClick();
            }

            MapEffects.Update();
            UiManager.Log(StringDecoder.DecodeWithExpiry("", 63437), 0);

            for (i = 0; i < MobList.c(); ++i) {
                ((Mob)MobList.Get(i)).Update();
            }

            UiManager.Log(StringDecoder.DecodeWithExpiry("", 62515), 0);

            for (i = 0; i < NpcList.c(); ++i) {
                ((Npc)NpcList.Get(i)).Update();
            }

            // Finds the last non-null slot plus one, or 0 if all are empty. Example: [a, b, null,
            // null] gives 4, then 3, then 2 at b.
            this.usedSkillSlots = ShortSkillBar.Length;

            for (i = ShortSkillBar.Length - 1; i >= 0; --i) {
                if (ShortSkillBar[i] != null) {
                    this.usedSkillSlots = i + 1;
                    break;
                }

                --this.usedSkillSlots;
            }

            // On a touch screen with only one used slot, the bar is parked at x -200. Otherwise a
            // negative offset is slid back in.
            if (this.usedSkillSlots == 1 && UiManager.isTouchScreen) {
                skillBarOffsetX = -200;
            } else if (skillBarOffsetX < 0) {
                SlideSkillBarIn();
            }

            UiManager.Log(StringDecoder.DecodeWithExpiry("", 58134), 0);
            UiManager.GetEffectPlayer().Update();
            UiManager.Log(StringDecoder.DecodeWithExpiry("", 61629), 0);
            UpdateCamera();
            MapPopup.UpdateAll();
            SyncFreeze();
            HandleMapClick();
            UiManager.TickTaskTimer();
            UiManager.Log(StringDecoder.DecodeWithExpiry("", 58566), 0);
            ProcessClickMove();
            UiManager.Log(StringDecoder.DecodeWithExpiry("", 59735), 0);

            for (i = 0; i < ItemList.c(); ++i) {
                ((ItemDrop)ItemList.Get(i)).Update();
            }

            // Iterates from the end, so an entry that removes itself during Update does not make
            // the loop skip the next one.
            for (i = DamageTexts.c() - 1; i >= 0; --i) {
                ((DamageText)DamageTexts.Get(i)).Update();
            }

            UiManager.Log(StringDecoder.DecodeWithExpiry("", 59755), 0);
            UiManager.Log(StringDecoder.DecodeWithExpiry("", 62977), 0);

            // Overlays queued in finished are removed from active, and from finished, before
            // active is updated, so they are not updated again.
            for (i = EffectOverlay.finished.c() - 1; i >= 0; --i) {
                EffectOverlay.active.Remove(EffectOverlay.finished.Get(i));
                EffectOverlay.finished.RemoveAt(i);
            }

            for (i = 0; i < EffectOverlay.active.c(); ++i) {
                ((EffectOverlay)EffectOverlay.active.Get(i)).Update();
            }

            for (i = 0; i < EffectOverlay.r.c(); ++i) {
                ((EffectOverlay)EffectOverlay.r.Get(i)).Update();
            }

            for (i = 0; i < EffectOverlay.s.c(); ++i) {
                ((EffectOverlay)EffectOverlay.s.Get(i)).Update();
            }

            for (i = 0; i < EffectOverlay.t.c(); ++i) {
                ((EffectOverlay)EffectOverlay.t.Get(i)).Update();
            }

            for (i = 0; i < EffectOverlay.o.c(); ++i) {
                ((EffectOverlay)EffectOverlay.o.Get(i)).Update();
            }

            WeatherLayer.Update();
            NoticeBox.Update();
            ChatBox.Update();
            UiManager.Log(StringDecoder.DecodeWithExpiry("", 62872), 0);
            // The local player was already updated above, so gd is updated here only when it is a
            // different object.
            if (gd != null && !gd.Equals(PlayerCharacter.k())) {
                gd.Update();
            }

            // runArrow cycles 0, 1, 2, 3.
            ++this.runArrow;
            if (this.runArrow > 3) {
                this.runArrow = 0;
            }

            int step;
            // After an injury the displayed HP holds for 20 frames. It then drops by half the gap
            // each frame, at least 1. Example: dHP 100 with Hp 60 goes 80, 70, 65, 63, 62, 61, 60.
            // If Hp is above dHP, dHP snaps up at once.
            if (this.isInjureHp) {
                ++this.twHp;
                if (this.twHp == 20) {
                    this.twHp = 0;
                    this.isInjureHp = false;
                }
            } else if (this.dHP > PlayerCharacter.k().Hp) {
                step = (this.dHP - PlayerCharacter.k().Hp) >> 1;
                if (step < 1) {
                    step = 1;
                }

                this.dHP -= step;
            } else {
                this.dHP = PlayerCharacter.k().Hp;
            }

            // Same easing for the displayed MP.
            if (this.isInjureMp) {
                ++this.twMp;
                if (this.twMp == 20) {
                    this.twMp = 0;
                    this.isInjureMp = false;
                }
            } else if (this.dMP > PlayerCharacter.k().Mp) {
                step = (this.dMP - PlayerCharacter.k().Mp) >> 1;
                if (step < 1) {
                    step = 1;
                }

                this.dMP -= step;
            } else {
                this.dMP = PlayerCharacter.k().Mp;
            }

            if (this.tMenuDelay > 0) {
                --this.tMenuDelay;
            }

            // While summoning, CameraY is lowered one unit at a time until it is no greater than
            // yR - 100; the loop body is empty.
            if (this.IsSummoningDragon()) {
                int offset = 100;
                for (; this.yR - offset < CameraY; --CameraY) ;
            }

            for (i = 0; i < PlayerCharacter.effectIcons.c(); ++i) {
                ((StatusIcon)PlayerCharacter.effectIcons.Get(i)).Update();
            }
            for (i = 0; i < StatusIcons.c(); ++i) {
                ((StatusIcon)StatusIcons.Get(i)).Update();
            }

            UpdateChatCommands();
        } catch (Exception) {
        }

        // Runs once per 4000 frames, on the frames where frameCount % 4000 is 1000, outside the
        // try block.
        if (UiManager.frameCount % 4000 == 1000) {
            UnloadUnusedAssets();
        }
	}

	public void Cleanup() {
	}

    public bool IsSummoningDragon() {
        return this.isMeCallRongThan;
    }

    /// <summary>
    /// Draws active overlays except DetailPanel instances, then list s unless graphics are low,
    /// then list r. Each later pass draws over the earlier ones.
    /// </summary>
    public void DrawOverlays(Canvas canvas) {
        int i;
        for (i = 0; i < EffectOverlay.active.c(); ++i) {
            EffectOverlay overlay = (EffectOverlay)EffectOverlay.active.Get(i);
            if (!(overlay is DetailPanel)) {
                overlay.Draw(canvas);
            }
        }

        if (!UiManager.isLowGraphics) {
            for (int j = 0; j < EffectOverlay.s.c(); ++j) {
                ((EffectOverlay)EffectOverlay.s.Get(j)).Draw(canvas);
            }
        }

        for (i = 0; i < EffectOverlay.r.c(); ++i) {
            ((EffectOverlay)EffectOverlay.r.Get(i)).Draw(canvas);
        }
    }

    /// <summary>
    /// Draws only background items on the requested layer that have an image (idImage not -1).
    /// </summary>
    public void DrawBackgroundLayer(Canvas canvas, int layer) {
        for (int i = 0; i < GameConfig.backgroundItems.c(); i++) {
            BackgroundItem tile = (BackgroundItem)GameConfig.backgroundItems.Get(i);
            if (tile.idImage != -1 && tile.layer == layer) {
                tile.Draw(canvas);
            }
        }

        // For GameConfig.ba 48 on layer 3, tiles bgImages[0] across the map width, 70 pixels above
        // its bottom. The width check guards the division. Example: map width 1000 and image width
        // 300 give 1000/300 + 1 = 4 copies covering 1200 pixels.
        if (GameConfig.ba == 48 && layer == 3 && !UiManager.isLowGraphics && UiManager.bgImageWidths != null && UiManager.bgImageWidths[0] != 0) {
            for (int x = 0; x < (GameConfig.pixelWidth / UiManager.bgImageWidths[0]) + 1; x++) {
                canvas.DrawImage(UiManager.bgImages[0], x * UiManager.bgImageWidths[0], (GameConfig.pixelHeight - UiManager.bgImageHeights[0]) - 70, 0);
            }
        }
    }

	/// <summary>
	/// Skipped on low graphics; otherwise skyImage is stretched over the whole screen.
	/// </summary>
	public void DrawFullscreenImage(Canvas canvas) {
		if (UiManager.isLowGraphics) {
			return;
		}
		canvas.DrawImageStretched(skyImage, 0, 0, UiManager.screenWidth, UiManager.screenHeight);
    }

    /// <summary>
    /// Draws the captcha image at the player, then resets the canvas translation to the origin so
    /// the keys below use screen coordinates. The keys are skipped while the menu, bny or an NPC
    /// chat is shown, and drawn only on touch screens.
    /// </summary>
    public void DrawCaptcha(Canvas canvas) {
        CaptchaState.DrawImage(canvas, PlayerCharacter.k().ScreenX, PlayerCharacter.k().ScreenY);
        canvas.Translate(-canvas.GetTranslateX(), -canvas.GetTranslateY());
        if (UiManager.menu.showMenu) {
            return;
        }
        if (UiManager.bny.isShow) {
            return;
        }
        if (DetailPanel.npcChat != null) {
            return;
        }
        if (UiManager.isTouchScreen) {
            for (int i = 0; i < strCapcha.Length; i++) {
                // Centres the row of keys. Example: screen width 400, 4 characters and key size 40
                // give (400-160)/2 = 120, so the centres are at 140, 180, 220 and 260.
                int x = (UiManager.screenWidth - (strCapcha.Length * captchaKeySize)) / 2 + (i * captchaKeySize) + (captchaKeySize / 2);
                // A key whose keyCapcha entry is -1 uses keyImage and the default font. Any other
                // value uses keyOnImage and ColorCodes.ab.
                if (keyCapcha[i] == -1) {
                    canvas.DrawImage(keyImage, x, UiManager.screenHeight - 25, AnchorFlags.Center);
                    ColorCodes.defaultFont.DrawString(canvas, string.Concat(strCapcha[i].ToString(), string.Empty), x, UiManager.screenHeight - 30, 2);
                } else {
                    canvas.DrawImage(keyOnImage, x, UiManager.screenHeight - 25, AnchorFlags.Center);
                    ColorCodes.ab.DrawString(canvas, string.Concat(strCapcha[i].ToString(), string.Empty), x, UiManager.screenHeight - 30, 2);
                }
            }
        }
    }
}
