using System;

public partial class WorldScene : SceneBase, IStringSink {

    private void HandleTouch() {
		if (IsCinemaActive()) {
            return;
        }
		global::SceneBase.touchedButton = -1;
		if (global::UiManager.hasTouchControls) {
			if (global::UiManager.IsPointerIn(0, 0, 60, 50) && global::UiManager.isPointerReleased && global::UiManager.isPointerClicked) {
				if (global::PlayerCharacter.k().cmdMenu != null) {
					global::PlayerCharacter.k().cmdMenu.Perform();
				}
				global::PlayerCharacter.k().currentMovePoint = null;
				global::UiManager.ClearInput();
				flareFindFocus = true;
				kd = 5;
				return;
			}
			if (Main.isPC) {
				CentreSkillBar();
			}
			if (!global::GameConfig.d() && global::UiManager.IsPointerIn(ChatButtonX, ChatButtonY, 34, 34)) {
				global::SceneBase.touchedButton = 15;
				global::UiManager.isPointerDown = false;
				isPointerDowning = false;
				if (global::UiManager.isPointerReleased && global::UiManager.isPointerClicked) {
					global::ChatField.GetInstance().strChat = global::StringDecoder.DecodeWithExpiry("", 57560);
					global::ChatField.GetInstance().tfChat.name = global::StringDecoder.DecodeWithExpiry("", 58465);
					global::ChatField.GetInstance().Open(this, string.Empty);
					global::EffectPlayer.GetInstance().af();
					global::PlayerCharacter.k().currentMovePoint = null;
					global::UiManager.ClearInput();
					return;
				}
			}
			if (global::PlayerCharacter.k().cmdMenu != null && global::UiManager.IsPointerIn(global::PlayerCharacter.k().cmdMenu.x - 17, global::PlayerCharacter.k().cmdMenu.y - 17, 34, 34)) {
				global::SceneBase.touchedButton = 20;
				global::UiManager.isPointerDown = false;
				isPointerDowning = false;
				if (global::UiManager.isPointerReleased && global::UiManager.isPointerClicked) {
					global::UiManager.ClearInput();
					global::PlayerCharacter.k().cmdMenu.Perform();
					return;
				}
			}
			LayoutButtons();
			if ((@is != 0 ? global::UiManager.IsPointerIn(lf, lg, 34, 34) : global::UiManager.IsPointerIn(lf, lg, 40, 40)) && global::PlayerCharacter.k().statusMe != 14 && mobCapcha == null) {
				global::SceneBase.touchedButton = 10;
				global::UiManager.isPointerDown = false;
				isPointerDowning = false;
				if (global::UiManager.isPointerReleased && global::UiManager.isPointerClicked) {
					global::UiManager.keyPressed[10] = true;
					global::UiManager.isPointerClicked = false;
					global::UiManager.isPointerDown = false;
					global::UiManager.isPointerReleased = false;
				}
			}
		}
		if (mobCapcha != null) {
			HandleCaptchaTouch();
		} else if (IsSkillBarEnabled) {
			if (IsMenuOrPanelShown()) {
				return;
			}
            keyTouchSkill = -1;
            if (global::UiManager.IsPointerIn(skillBarOffsetX + skillBarX[0] - skillSlotSize / 2 + 12, skillBarY[0] - skillSlotSize / 2 + 12, ShortSkillBar.Length * skillSlotSize, skillSlotSize) || !global::UiManager.hasTouchControls && global::UiManager.IsPointerIn(skillBarOffsetX + skillBarX[0] - skillSlotSize / 2 + 12, skillBarY[0] - skillSlotSize / 2 + 12, skillSlotSize, ShortSkillBar.Length * skillSlotSize)) {
                global::UiManager.isPointerDown = false;
                isPointerDowning = false;
				int slot = (global::UiManager.pointerX - (skillBarOffsetX + skillBarX[0] - skillSlotSize / 2 + 12)) / skillSlotSize;
                keyTouchSkill = slot;
				if (global::UiManager.isPointerReleased && global::UiManager.isPointerClicked) {
					global::UiManager.isPointerClicked = false;
					global::UiManager.isPointerDown = false;
					global::UiManager.isPointerReleased = false;
					selectedSkillSlot = slot;
					if (azv < 0) {
						azv = 0;
					}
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
					if (skill != null) {
						this.SelectSkill(skill, true);
					}
                }
            }
        }
        if (global::UiManager.isPointerClicked) {
            if (global::UiManager.keyHeld[1] || global::UiManager.keyHeld[(!Main.isPC ? 2 : 21)] || global::UiManager.keyHeld[3] || global::UiManager.keyHeld[(!Main.isPC ? 4 : 23)] || global::UiManager.keyHeld[(!Main.isPC ? 6 : 24)]) {
				global::UiManager.isPointerClicked = false;
            }
            global::UiManager.keyHeld[1] = false;
            global::UiManager.keyHeld[(!Main.isPC ? 2 : 21)] = false;
            global::UiManager.keyHeld[3] = false;
            global::UiManager.keyHeld[(!Main.isPC ? 4 : 23)] = false;
			global::UiManager.keyHeld[(!Main.isPC ? 6 : 24)] = false;
		}
    }

	public void Jump() {
        PlayerCharacter player = global::PlayerCharacter.k();
        player.cvy = -10;
        global::PlayerCharacter.k().statusMe = 3;
        global::PlayerCharacter.k().SkillCharge = 0;
    }

    public void JumpSideways(int speedX) {
        if (global::PlayerCharacter.k().ScreenX - global::PlayerCharacter.k().cxSend == 0 && global::PlayerCharacter.k().ScreenY - global::PlayerCharacter.k().cySend == 0) {
            global::PlayerCharacter.k().cvy = -10;
        } else {
            global::Network.GetInstance().SendPosition();
            global::PlayerCharacter.k().cvy = -10;
        }

        global::PlayerCharacter.k().cvx = speedX;
        global::PlayerCharacter.k().statusMe = 3;
        global::PlayerCharacter.k().SkillCharge = 0;
    }

    public void UpdateCinemaBars() {
        if (!this.isCinemaShown) {
            return;
        }
        if (this.cinemaTopY > -3) {
            this.cinemaTopY -= 4;
        } else {
            this.cinemaTopY = -2;
        }

        if (this.cinemaBottomY < global::UiManager.screenHeight + 3) {
            this.cinemaBottomY += 4;
        } else {
            this.cinemaBottomY = global::UiManager.screenHeight + 2;
        }

        if (this.cinemaTopY <= -2 && this.cinemaBottomY >= global::UiManager.screenHeight + 2) {
            this.isCinemaShown = false;
        }
    }

	public void Prepare() {
	}

	public void PreUpdate() {
	}

    public void UpdateNumberRoll() {
        if (numberRollTicks == 0) {
            return;
        }
        rollNowTime = global::Clock.CurrentTimeMillis();
        if (rollNowTime - rollTickTime > 1000L) {
            rollTickTime = global::Clock.CurrentTimeMillis();
            ++rollSeconds;
        }

        int i;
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

        if (this.moveIndex > this.winnumber.Length - 1) {
            --this.numberRollTicks;
            if (this.numberRollTicks == 0) {
                this.oy = string.Empty;
                NoticeBox.AddMessage(this.rollResultText, 0);
            }

            return;
        }

        if (this.moveIndex < this.randomNumber.Length) {
            if (this.tMove[this.moveIndex] == 15) {
                if (this.randomNumber[this.moveIndex] == this.winnumber[this.moveIndex] - 1) {
                    this.delayMove[this.moveIndex] = 10;
                }

                if (this.randomNumber[this.moveIndex] == this.winnumber[this.moveIndex]) {
                    this.tMove[this.moveIndex] = -1;
                    ++this.moveIndex;
                }
            } else if (global::UiManager.frameCount % 5 == 0) {
                ++this.tMove[this.moveIndex];
            }
        }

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

    public override void Update() {
        if (global::UiManager.keyPressed[16]) {
            global::UiManager.keyPressed[16] = false;
            global::PlayerCharacter.k().UseSkillOnFocus();
        }

        if (global::UiManager.keyPressed[13] && !global::UiManager.bny.isShow) {
            global::UiManager.keyPressed[13] = false;
            global::PlayerCharacter.k().UseSkillOnFocus();
        }

        if (global::UiManager.keyPressed[17]) {
            global::UiManager.keyPressed[17] = false;
            global::PlayerCharacter.k().FocusNearestItem();
            if (global::PlayerCharacter.k().itemFocus != null) {
                this.MoveToFocusedItem();
            }
        }


		if (global::UiManager.frameCount % 100 == 0 && global::GameConfig.ba == 137) {
			ShakeTicks = 30;
		}

		UpdateNumberRoll();
		global::Clock.UnloadIfRequested();
		global::SmallImages.LoadNext();

        try {
            if (global::NetworkState.oz) {
                global::NetworkState.oz = false;
            }

            if (baj == 1) {
                timerStartTime = global::Clock.CurrentTimeMillis();
            }

            if (baj == 100) {
                baj = 0;
                timerEndTime = global::Clock.CurrentTimeMillis();
                int seconds = (int)(timerEndTime - timerStartTime) / 1000;
                global::Network.GetInstance().at(seconds);
            }

            if (ReadyCountdown > 0) {
                --ReadyCountdown;
                if (ReadyCountdown == 0) {
                    global::CharacterPacketHandler.IsReady = false;
                }
            }

            this.PreUpdate();
            global::UiManager.Log(global::StringDecoder.DecodeWithExpiry("", 60001), 0);
            this.HandleTouch();
            global::UiManager.Log(global::StringDecoder.DecodeWithExpiry("", 61758), 0);
            global::ChatField.GetInstance().HandleEnter();
            global::UiManager.Log(global::StringDecoder.DecodeWithExpiry("", 59269), 0);

            int i;
            for (i = 0; i < CharacterList.c(); ++i) {
                ((PlayerCharacter)CharacterList.Get(i)).Update();
            }

            for (i = 0; i < global::Teleporter.Pool.c(); ++i) {
                ((Teleporter)global::Teleporter.Pool.Get(i)).Update();
            }

            global::PlayerCharacter.k().Update();
            if (popUpYesNo != null) {
                popUpYesNo.CheckClick();
            }

            global::MapEffects.Update();
            global::UiManager.Log(global::StringDecoder.DecodeWithExpiry("", 63437), 0);

            for (i = 0; i < MobList.c(); ++i) {
                ((Mob)MobList.Get(i)).Update();
            }

            global::UiManager.Log(global::StringDecoder.DecodeWithExpiry("", 62515), 0);

            for (i = 0; i < NpcList.c(); ++i) {
                ((Npc)NpcList.Get(i)).Update();
            }

            this.usedSkillSlots = ShortSkillBar.Length;

            for (i = ShortSkillBar.Length - 1; i >= 0; --i) {
                if (ShortSkillBar[i] != null) {
                    this.usedSkillSlots = i + 1;
                    break;
                }

                --this.usedSkillSlots;
            }

            if (this.usedSkillSlots == 1 && global::UiManager.isTouchScreen) {
                skillBarOffsetX = -200;
            } else if (skillBarOffsetX < 0) {
                SlideSkillBarIn();
            }

            global::UiManager.Log(global::StringDecoder.DecodeWithExpiry("", 58134), 0);
            global::UiManager.GetEffectPlayer().Update();
            global::UiManager.Log(global::StringDecoder.DecodeWithExpiry("", 61629), 0);
            UpdateCamera();
            global::MapPopup.UpdateAll();
            SyncFreeze();
            HandleMapClick();
            global::UiManager.TickTaskTimer();
            global::UiManager.Log(global::StringDecoder.DecodeWithExpiry("", 58566), 0);
            ProcessClickMove();
            global::UiManager.Log(global::StringDecoder.DecodeWithExpiry("", 59735), 0);

            for (i = 0; i < ItemList.c(); ++i) {
                ((ItemDrop)ItemList.Get(i)).Update();
            }

            for (i = DamageTexts.c() - 1; i >= 0; --i) {
                ((DamageText)DamageTexts.Get(i)).Update();
            }

            global::UiManager.Log(global::StringDecoder.DecodeWithExpiry("", 59755), 0);
            global::UiManager.Log(global::StringDecoder.DecodeWithExpiry("", 62977), 0);

            for (i = global::EffectOverlay.finished.c() - 1; i >= 0; --i) {
                global::EffectOverlay.active.Remove(global::EffectOverlay.finished.Get(i));
                global::EffectOverlay.finished.RemoveAt(i);
            }

            for (i = 0; i < global::EffectOverlay.active.c(); ++i) {
                ((global::EffectOverlay)global::EffectOverlay.active.Get(i)).Update();
            }

            for (i = 0; i < global::EffectOverlay.r.c(); ++i) {
                ((global::EffectOverlay)global::EffectOverlay.r.Get(i)).Update();
            }

            for (i = 0; i < global::EffectOverlay.s.c(); ++i) {
                ((global::EffectOverlay)global::EffectOverlay.s.Get(i)).Update();
            }

            for (i = 0; i < global::EffectOverlay.t.c(); ++i) {
                ((global::EffectOverlay)global::EffectOverlay.t.Get(i)).Update();
            }

            for (i = 0; i < global::EffectOverlay.o.c(); ++i) {
                ((global::EffectOverlay)global::EffectOverlay.o.Get(i)).Update();
            }

            global::WeatherLayer.Update();
            NoticeBox.Update();
            ChatBox.Update();
            global::UiManager.Log(global::StringDecoder.DecodeWithExpiry("", 62872), 0);
            if (gd != null && !gd.Equals(global::PlayerCharacter.k())) {
                gd.Update();
            }

            ++this.runArrow;
            if (this.runArrow > 3) {
                this.runArrow = 0;
            }

            int step;
            if (this.isInjureHp) {
                ++this.twHp;
                if (this.twHp == 20) {
                    this.twHp = 0;
                    this.isInjureHp = false;
                }
            } else if (this.dHP > global::PlayerCharacter.k().Hp) {
                step = (this.dHP - global::PlayerCharacter.k().Hp) >> 1;
                if (step < 1) {
                    step = 1;
                }

                this.dHP -= step;
            } else {
                this.dHP = global::PlayerCharacter.k().Hp;
            }

            if (this.isInjureMp) {
                ++this.twMp;
                if (this.twMp == 20) {
                    this.twMp = 0;
                    this.isInjureMp = false;
                }
            } else if (this.dMP > global::PlayerCharacter.k().Mp) {
                step = (this.dMP - global::PlayerCharacter.k().Mp) >> 1;
                if (step < 1) {
                    step = 1;
                }

                this.dMP -= step;
            } else {
                this.dMP = global::PlayerCharacter.k().Mp;
            }

            if (this.tMenuDelay > 0) {
                --this.tMenuDelay;
            }

            if (this.IsSummoningDragon()) {
                int offset = 100;
                for (; this.yR - offset < CameraY; --CameraY) ;
            }

            for (i = 0; i < global::PlayerCharacter.effectIcons.c(); ++i) {
                ((StatusIcon)global::PlayerCharacter.effectIcons.Get(i)).Update();
            }
            for (i = 0; i < StatusIcons.c(); ++i) {
                ((StatusIcon)StatusIcons.Get(i)).Update();
            }

            UpdateChatCommands();
        } catch (Exception) {
        }

        if (global::UiManager.frameCount % 4000 == 1000) {
            UnloadUnusedAssets();
        }
	}

	public void Cleanup() {
	}

    public bool IsSummoningDragon() {
        return this.isMeCallRongThan;
    }

    public void DrawOverlays(Canvas canvas) {
        int i;
        for (i = 0; i < global::EffectOverlay.active.c(); ++i) {
            EffectOverlay overlay = (EffectOverlay)global::EffectOverlay.active.Get(i);
            if (!(overlay is global::DetailPanel)) {
                overlay.Draw(canvas);
            }
        }

        if (!global::UiManager.isLowGraphics) {
            for (int j = 0; j < global::EffectOverlay.s.c(); ++j) {
                ((global::EffectOverlay)global::EffectOverlay.s.Get(j)).Draw(canvas);
            }
        }

        for (i = 0; i < global::EffectOverlay.r.c(); ++i) {
            ((global::EffectOverlay)global::EffectOverlay.r.Get(i)).Draw(canvas);
        }
    }

    public void DrawBackgroundLayer(Canvas canvas, int layer) {
        for (int i = 0; i < global::GameConfig.backgroundItems.c(); i++) {
            BackgroundItem tile = (BackgroundItem)global::GameConfig.backgroundItems.Get(i);
            if (tile.idImage != -1 && tile.layer == layer) {
                tile.Draw(canvas);
            }
        }

        if (global::GameConfig.ba == 48 && layer == 3 && !global::UiManager.isLowGraphics && global::UiManager.bgImageWidths != null && global::UiManager.bgImageWidths[0] != 0) {
            for (int x = 0; x < (global::GameConfig.pixelWidth / global::UiManager.bgImageWidths[0]) + 1; x++) {
                canvas.DrawImage(global::UiManager.bgImages[0], x * global::UiManager.bgImageWidths[0], (global::GameConfig.pixelHeight - global::UiManager.bgImageHeights[0]) - 70, 0);
            }
        }
    }

	public void DrawFullscreenImage(Canvas canvas) {
		if (global::UiManager.isLowGraphics) {
			return;
		}
		canvas.DrawImageStretched(skyImage, 0, 0, global::UiManager.screenWidth, global::UiManager.screenHeight);
    }

    public void DrawCaptcha(Canvas canvas) {
        global::CaptchaState.DrawImage(canvas, global::PlayerCharacter.k().ScreenX, global::PlayerCharacter.k().ScreenY);
        canvas.Translate(-canvas.GetTranslateX(), -canvas.GetTranslateY());
        if (global::UiManager.menu.showMenu) {
            return;
        }
        if (global::UiManager.bny.isShow) {
            return;
        }
        if (global::DetailPanel.npcChat != null) {
            return;
        }
        if (global::UiManager.isTouchScreen) {
            for (int i = 0; i < strCapcha.Length; i++) {
                int x = (global::UiManager.screenWidth - (strCapcha.Length * captchaKeySize)) / 2 + (i * captchaKeySize) + (captchaKeySize / 2);
                if (keyCapcha[i] == -1) {
                    canvas.DrawImage(keyImage, x, global::UiManager.screenHeight - 25, global::AnchorFlags.Center);
                    global::ColorCodes.defaultFont.DrawString(canvas, string.Concat(strCapcha[i].ToString(), string.Empty), x, global::UiManager.screenHeight - 30, 2);
                } else {
                    canvas.DrawImage(keyOnImage, x, global::UiManager.screenHeight - 25, global::AnchorFlags.Center);
                    global::ColorCodes.ab.DrawString(canvas, string.Concat(strCapcha[i].ToString(), string.Empty), x, global::UiManager.screenHeight - 30, 2);
                }
            }
        }
    }
}
