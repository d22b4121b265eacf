/*
 * Renders one frame of the world scene and holds a few click and lookup helpers. Paint either
 * shows a freeze flash over a reduced scene, or draws the world in layers: background and tiles
 * under the camera translation (plus shake and jitter), then NPCs, shadows, mobs, characters and
 * items shifted by an extra UiManager.dj, then overlays, chat bubbles, weather and clouds, and
 * last the HUD in screen coordinates. ResetDrawOffset is called between HUD pieces so each one
 * starts from zero translation and a clip that reaches 200 pixels above the screen.
 * ProcessClickMove counts down clickCooldown and passes a pending click to HandleFocusClick, which
 * sends effect packets. The static Find methods scan the shared NPC, character and mob lists and
 * return the first match or null.
 */
using System;
using UnityEngine;
public partial class WorldScene : SceneBase, IStringSink
{
	public override void Paint(Canvas canvas)
	{
		io = 0;
		// When CanPaint is false nothing is drawn, so the previous frame's canvas content is left
		// as it is.
		if (!CanPaint)
		{
			return;
		}
		UiManager.Log(StringDecoder.DecodeWithExpiry(string.Empty, 58631), 1);
		// Freeze mode runs when isFreez is set, or when isUseFreez is set and no NPC chat panel is
		// open.
		if (isFreez || (isUseFreez && DetailPanel.npcChat == null))
		{
			// freezeTicks goes up before the test below, so the first frozen frame sees 1.
			freezeTicks++;
			// The white flash speeds up over time: ticks 1 to 29 flash on every 4th frame, 30 to
			// 50 on every 3rd frame, and above 50 on every frame. On frames where the test fails,
			// control falls through and the normal scene is painted, which makes the flicker.
			if (freezeTicks < 30 && freezeTicks >= 0 && UiManager.frameCount % 4 == 0 || ((freezeTicks >= 30 && freezeTicks <= 50 && UiManager.frameCount % 3 == 0) || freezeTicks > 50))
			{
				canvas.SetColor(16777215);
				canvas.FillRect(0, 0, UiManager.screenWidth, UiManager.screenHeight);
				// Past 50 ticks a reduced scene is drawn over the white fill and the method
				// returns; while isFreez stays set, freezeTicks keeps climbing and this branch
				// repeats on every frame.
				if (freezeTicks > 50)
				{
					// Only the isUseFreez form ends here: the flag and counter are reset, and
					// activeRongThan decides whether the dragon is shown at xR, yR or hidden.
					if (isUseFreez)
					{
						isUseFreez = false;
						freezeTicks = 0;
						if (activeRongThan)
						{
							this.ShowDragonAt(xR, yR);
						}
						else
						{
							this.HideDragon();
						}
					}
					this.DrawHpMpBars(canvas);
					// The camera translation and then the dj shift are applied before the k()
					// character and damage texts are painted, matching the offsets the full scene
					// uses for characters.
					canvas.Translate(-CameraX, -CameraY);
					canvas.Translate(0, UiManager.dj);
					PlayerCharacter.k().Paint(canvas);
					Clock.PaintDamageTexts(canvas);
					// Returns to screen coordinates so the info boxes are placed by screen
					// position, not world position.
					ResetDrawOffset(canvas);
					this.DrawInfoBoxes(canvas);
					return;
				}
				return;
			}
		}
		UiManager.Log(StringDecoder.DecodeWithExpiry(string.Empty, 58529), 1);
		UiManager.FillScreen(canvas);
		// The fullscreen image goes under everything else, but is skipped when GameConfig.bgType
		// is 3.
		if (isRongThanXuatHien || isFireWorks)
		{
			if (GameConfig.bgType != 3)
			{
				this.DrawFullscreenImage(canvas);
			}
		}
		UiManager.Log(StringDecoder.DecodeWithExpiry(string.Empty, 57636), 1);
		// While ShakeTicks is positive, the camera translation gets an offset from the shake
		// tables picked by ShakeTicks modulo each table's length; for example ShakeTicks 7 with a
		// 4-entry table uses index 3. One tick is spent per painted frame.
		if (ShakeTicks > 0)
		{
			canvas.Translate(-CameraX + WorldScene.ShakeOffsetsX[ShakeTicks % WorldScene.ShakeOffsetsX.Length], -CameraY + WorldScene.ShakeOffsetsY[ShakeTicks % WorldScene.ShakeOffsetsY.Length]);
			ShakeTicks--;
		}
		else
		{
			canvas.Translate(-CameraX, -CameraY);
		}
		// During super power the whole world view jitters sideways: +3 pixels on every 3rd frame
		// and -3 on the others.
		if (isSuperPower)
		{
			int i = ((UiManager.frameCount % 3 == 0) ? 3 : -3);
			canvas.Translate(i, 0);
		}
		WeatherLayer.DrawBack(canvas);
		MapEffects.DrawBack(canvas);
		GameConfig.DrawSolidTiles(canvas);
		GameConfig.DrawNonSolidTiles(canvas);
		// Hold markers are drawn only when GameConfig.ba is 128, and before background layer 2 and
		// all sprites, so they sit underneath them.
		for (int j = 0; j < WorldScene.CharacterList.c(); j++)
		{
			PlayerCharacter character = (PlayerCharacter)WorldScene.CharacterList.Get(j);
			if (character.isMabuHold && GameConfig.ba == 128)
			{
				character.PaintHoldMarker(canvas, character.ScreenX, character.ScreenY, 0);
			}
		}
		if (PlayerCharacter.k().isMabuHold && GameConfig.ba == 128)
		{
			PlayerCharacter.k().PaintHoldMarker(canvas, PlayerCharacter.k().ScreenX, PlayerCharacter.k().ScreenY, 0);
		}
		this.DrawBackgroundLayer(canvas, 2);
		if (PlayerCharacter.k().cmdMenu != null && UiManager.isTouchScreen)
		{
			// The cmdMenu position is in screen space, so CameraX and CameraY are added to cancel
			// the camera translation that is still active; touchedButton 20 picks the pressed
			// image.
			if (SceneBase.touchedButton == 20)
			{
				canvas.DrawImage(WorldScene.MenuOnImage, PlayerCharacter.k().cmdMenu.x + WorldScene.CameraX, PlayerCharacter.k().cmdMenu.y + WorldScene.CameraY, Canvas.anchorHCenter | Canvas.anchorVCenter);
			}
			else
			{
				canvas.DrawImage(WorldScene.MenuImage, PlayerCharacter.k().cmdMenu.x + WorldScene.CameraX, PlayerCharacter.k().cmdMenu.y + WorldScene.CameraY, Canvas.anchorHCenter | Canvas.anchorVCenter);
			}
		}
		UiManager.Log(StringDecoder.DecodeWithExpiry(string.Empty, 62665), 1);
		UiManager.Log(StringDecoder.DecodeWithExpiry(string.Empty, 59531), 1);
		WeatherLayer.DrawMiddle(canvas);
		for (int k = 0; k < EffectOverlay.t.c(); k++)
		{
			((EffectOverlay)EffectOverlay.t.Get(k)).Draw(canvas);
		}
		for (int l = 0; l < Teleporter.Pool.c(); l++)
		{
			((Teleporter)Teleporter.Pool.Get(l)).DrawFlag(canvas);
		}
		// Shadows of NPCs with Hp above 0 are drawn in a separate pass first, so every shadow lies
		// beneath every NPC body painted in the next loop.
		for (int m = 0; m < WorldScene.NpcList.c(); m++)
		{
			Npc npc = (Npc)WorldScene.NpcList.Get(m);
			if (npc.Hp > 0)
			{
				npc.PaintShadow(canvas);
			}
		}
		for (int n = 0; n < WorldScene.NpcList.c(); n++)
		{
			((Npc)WorldScene.NpcList.Get(n)).Paint(canvas);
		}
		// Adds the UiManager.dj shift for shadows, mobs, teleporter bodies, characters and items;
		// it is taken back off after the item loop, so the two translations must stay paired.
		canvas.Translate(0, UiManager.dj);
		UiManager.Log(StringDecoder.DecodeWithExpiry(string.Empty, 60356), 1);
		UiManager.Log(StringDecoder.DecodeWithExpiry(string.Empty, 60199), 1);
		for (int o = 0; o < WorldScene.CharacterList.c(); o++)
		{
			PlayerCharacter character = null;
			// A failed Get or cast is logged and that entry is skipped, so one bad list entry does
			// not stop the frame.
			try
			{
				character = (PlayerCharacter)WorldScene.CharacterList.Get(o);
			}
			catch (Exception exception)
			{
				ErrorLog.LogError(StringDecoder.DecodeWithExpiry(string.Empty, 61306) + exception.ToString());
			}
			if (character != null)
			{
				// Character shadows, bodies and skill frames are all skipped while
				// UiManager.bny.isShow and IsPreviewingItem() both hold.
				if (!UiManager.bny.isShow || !UiManager.bny.IsPreviewingItem())
				{
					if (character.isShadown)
					{
						character.PaintShadow(canvas);
					}
				}
			}
		}
		// The k() character is painted after the list in each pass, so its shadow and body sit on
		// top of the other characters.
		PlayerCharacter.k().PaintShadow(canvas);
		MapEffects.DrawMiddle(canvas);
		for (int p = 0; p < WorldScene.MobList.c(); p++)
		{
			((Mob)WorldScene.MobList.Get(p)).Paint(canvas);
		}
		for (int q = 0; q < Teleporter.Pool.c(); q++)
		{
			((Teleporter)Teleporter.Pool.Get(q)).DrawBody(canvas);
		}
		for (int r = 0; r < WorldScene.CharacterList.c(); r++)
		{
			PlayerCharacter character = null;
			try
			{
				character = (PlayerCharacter)WorldScene.CharacterList.Get(r);
			}
			catch (Exception)
			{
			}
			if (character != null)
			{
				if (!UiManager.bny.isShow || !UiManager.bny.IsPreviewingItem())
				{
					character.Paint(canvas);
				}
			}
		}
		PlayerCharacter.k().Paint(canvas);
		// A skill frame is drawn only while indexSkill is below the number of frames
		// GetSkillFrames returns, so indexing past the end is avoided.
		if (PlayerCharacter.k().skillPaint != null && PlayerCharacter.k().GetSkillFrames() != null && PlayerCharacter.k().indexSkill < PlayerCharacter.k().GetSkillFrames().Length)
		{
			PlayerCharacter.k().PaintSkillFrame(canvas);
			PlayerCharacter.k().PaintSkillBar(canvas);
		}
		for (int s = 0; s < WorldScene.CharacterList.c(); s++)
		{
			PlayerCharacter character = null;
			try
			{
				character = (PlayerCharacter)WorldScene.CharacterList.Get(s);
			}
			catch (Exception exception3)
			{
				ErrorLog.LogError(StringDecoder.DecodeWithExpiry(string.Empty, 58300) + exception3.ToString());
			}
			if (character != null)
			{
				if (!UiManager.bny.isShow || !UiManager.bny.IsPreviewingItem())
				{
					if (character.skillPaint != null && character.GetSkillFrames() != null && character.indexSkill < character.GetSkillFrames().Length)
					{
						character.PaintSkillFrame(canvas);
						character.PaintSkillBar(canvas);
					}
				}
			}
		}
		for (int t = 0; t < WorldScene.ItemList.c(); t++)
		{
			((ItemDrop)WorldScene.ItemList.Get(t)).Paint(canvas);
		}
		// Removes the dj shift added before the character passes; later layers use the camera
		// translation only.
		canvas.Translate(0, -UiManager.dj);
		UiManager.Log(StringDecoder.DecodeWithExpiry(string.Empty, 59526), 1);
		this.DrawTaskArrows(canvas);
		UiManager.Log(StringDecoder.DecodeWithExpiry(string.Empty, 61047), 1);
		UiManager.Log(StringDecoder.DecodeWithExpiry(string.Empty, 61568), 1);
		UiManager.Log(StringDecoder.DecodeWithExpiry(string.Empty, 60885), 1);
		this.DrawOverlays(canvas);
		// Background layer 3 is drawn after the characters, so it covers them.
		this.DrawBackgroundLayer(canvas, 3);
		for (int u = 0; u < WorldScene.NpcList.c(); u++)
		{
			((Npc)WorldScene.NpcList.Get(u)).PaintNameTag(canvas);
		}
		MapEffects.DrawFront(canvas);
		for (int v = 0; v < WorldScene.NpcList.c(); v++)
		{
			Npc npc = (Npc)WorldScene.NpcList.Get(v);
			if (npc.chatInfo != null && npc != null)
			{
				// The dj shift has already been removed, so it is subtracted here by hand to keep
				// NPC chat bubbles lined up with NPCs that were painted with the shift.
				npc.chatInfo.Paint(canvas, npc.ScreenX, npc.ScreenY - npc.HeightOffset - UiManager.dj, npc.cdir);
			}
		}
		for (int w = 0; w < WorldScene.CharacterList.c(); w++)
		{
			PlayerCharacter character = null;
			try
			{
				character = (PlayerCharacter)WorldScene.CharacterList.Get(w);
			}
			catch (Exception)
			{
			}
			if (character != null && character.chatInfo != null)
			{
				character.chatInfo.Paint(canvas, character.ScreenX, character.ScreenY - character.HeightOffset, character.cdir);
			}
		}
		if (PlayerCharacter.k().chatInfo != null)
		{
			PlayerCharacter.k().chatInfo.Paint(canvas, PlayerCharacter.k().ScreenX, PlayerCharacter.k().ScreenY - PlayerCharacter.k().HeightOffset, PlayerCharacter.k().cdir);
		}
		WeatherLayer.DrawFront(canvas);
		// Background items above layer 3 that have an image are drawn over characters, chat
		// bubbles and front weather.
		for (int x = 0; x < GameConfig.backgroundItems.c(); x++)
		{
			BackgroundItem bgItem = (BackgroundItem)GameConfig.backgroundItems.Get(x);
			if (bgItem.idImage != -1 && bgItem.layer > 3)
			{
				bgItem.Draw(canvas);
			}
		}
		MapPopup.DrawAll(canvas);
		// When GameConfig.ba is 120 a progress bar is drawn at y 220, centred on the map width.
		// The fill width scales percentMabu to the bar image width: 40 percent of a 100 pixel
		// image gives a 40 pixel clip, so only that part of the frame image shows. At 100 the bar
		// is hidden.
		if (GameConfig.ba == 120)
		{
			if (percentMabu != 100)
			{
				int lv = percentMabu * Canvas.GetImageWidth(WorldScene.BarImage) / 100;
				canvas.DrawImage(WorldScene.BarImage, GameConfig.pixelWidth / 2 - Canvas.GetImageWidth(WorldScene.BarImage) / 2, 220, 0);
				canvas.SetClip(GameConfig.pixelWidth / 2 - Canvas.GetImageWidth(WorldScene.BarImage) / 2, 220, lv, 10);
				canvas.DrawImage(WorldScene.BarFrameImage, GameConfig.pixelWidth / 2 - Canvas.GetImageWidth(WorldScene.BarImage) / 2, 220, 0);
				canvas.SetClip(0, 0, UiManager.screenWidth, UiManager.screenHeight);
			}
			// tMabuEff counts painted frames: a particle is added on every 3rd frame and a larger
			// one on every 15th, the screen shakes at frame 100, and the sequence ends at 110.
			if (mabuEff)
			{
				tMabuEff++;
				if (UiManager.frameCount % 3 == 0)
				{
					MapEffects.Add(new Effect(19, Logger.RandomRange(GameConfig.pixelWidth / 2 - 50, GameConfig.pixelWidth / 2 + 50), 340, 2, 1, -1));
				}
				if (UiManager.frameCount % 15 == 0)
				{
					MapEffects.Add(new Effect(18, Logger.RandomRange(GameConfig.pixelWidth / 2 - 5, GameConfig.pixelWidth / 2 + 5), Logger.RandomRange(300, 320), 2, 1, -1));
				}
				if (tMabuEff == 100)
				{
					this.ShakeScreen(GameConfig.pixelWidth / 2, 300);
				}
				if (tMabuEff == 110)
				{
					tMabuEff = 0;
					mabuEff = false;
				}
			}
		}
		WeatherLayer.DrawTop(canvas);
		// Clouds are drawn only if no weather layer has typeEff 0, zoomLevel is above 1, and
		// neither Main.abu nor Main.abv is set.
		bool flag = true;
		for (int y = 0; y < WeatherLayer.layers.c(); y++)
		{
			if (((WeatherLayer)WeatherLayer.layers.Get(y)).typeEff == 0)
			{
				flag = false;
				break;
			}
		}
		if (Canvas.zoomLevel <= 1 || Main.abu || Main.abv)
		{
			flag = false;
		}
		if (flag && !isRongThanXuatHien)
		{
			// The count fits one cloud plus a 50 pixel gap per step across the map; for a 1000
			// pixel map and a 150 pixel image that is 1000 / 200 = 5. At least one cloud is kept
			// even if the image is wider than the map.
			int cloudCount = GameConfig.pixelWidth / (Canvas.GetImageWidth(GameConfig.parallaxImage) + 50);
			if (cloudCount <= 0)
			{
				cloudCount = 1;
			}
			if (GameConfig.tilesetId != 28)
			{
				for (int z = 0; z < cloudCount; z++)
				{
					// Subtracting half of CameraX moves clouds at half the camera speed for a
					// parallax effect; a cloud is drawn only if its box overlaps the visible
					// camera rectangle.
					int cloudX = 100 + z * (Canvas.GetImageWidth(GameConfig.parallaxImage) + 50) - WorldScene.CameraX / 2;
					int cloudY = -20;
					int cloudWidth = Canvas.GetImageWidth(GameConfig.parallaxImage);
					if (cloudX + cloudWidth >= WorldScene.CameraX && cloudX <= WorldScene.CameraX + UiManager.screenWidth && cloudY + Canvas.GetImageHeight(GameConfig.parallaxImage) >= WorldScene.CameraY && cloudY <= WorldScene.CameraY + UiManager.screenHeight)
					{
						canvas.DrawImage(GameConfig.parallaxImage, 100 + z * (Canvas.GetImageWidth(GameConfig.parallaxImage) + 50) - WorldScene.CameraX / 2, cloudY, 0);
					}
				}
			}
		}
		Clock.PaintDamageTexts(canvas);
		UiManager.Log(StringDecoder.DecodeWithExpiry(string.Empty, 58662), 1);
		UiManager.Log(StringDecoder.DecodeWithExpiry(string.Empty, 63537), 1);
		UiManager.Log(StringDecoder.DecodeWithExpiry(string.Empty, 59189), 1);
		this.DrawOffscreenArrow(canvas);
		UiManager.Log(StringDecoder.DecodeWithExpiry(string.Empty, 57796), 1);
		// HP and MP bars appear only when the HUD is not hidden, WorldScene.kl is 1 and
		// UiManager.bny is not shown.
		if (!WorldScene.HideHud && WorldScene.kl == 1 && !UiManager.bny.isShow)
		{
			this.DrawHpMpBars(canvas);
		}
		if (mobCapcha != null)
		{
			this.DrawCaptcha(canvas);
		}
		// Everything from here on is HUD content placed in screen coordinates.
		ResetDrawOffset(canvas);
		if (!WorldScene.HideHud)
		{
			AutomationController.DrawInfoOverlay(canvas);
			UiManager.Log(StringDecoder.DecodeWithExpiry(string.Empty, 58016), 1);
			UiManager.Log(StringDecoder.DecodeWithExpiry(string.Empty, 61376), 1);
			canvas.Translate(-canvas.GetTranslateX(), -canvas.GetTranslateY());
			// When GameConfig.ba is 127 or 128 and WorldScene.ow is non-zero, a bar is drawn: a 54
			// by 8 black frame and a red 50 pixel fill clipped to ow pixels, so ow 25 shows half
			// of it. The clip is then widened back to 3000 by 3000.
			if (GameConfig.ba == 128 || GameConfig.ba == 127)
			{
				if (WorldScene.ow != 0)
				{
					int barX = 30;
					int barY = 200;
					canvas.SetColor(0);
					canvas.FillRect(barX - 27, barY - 112, 54, 8);
					canvas.SetColor(16711680);
					canvas.SetClip(barX - 25, barY - 110, WorldScene.ow, 4);
					canvas.FillRect(barX - 25, barY - 110, 50, 4);
					canvas.SetClip(0, 0, 3000, 3000);
					ColorCodes.aej.DrawOutlined(canvas, StringDecoder.DecodeWithExpiry(string.Empty, 63358), barX, barY - 112 + 10, 2, ColorCodes.defaultFont);
				}
			}
			// tFusion rises on every painted frame; the screen flashes white on every 3rd frame
			// and ClearFusion runs once the count reaches 100.
			if (PlayerCharacter.k().isFusion)
			{
				PlayerCharacter.k().tFusion++;
				if (UiManager.frameCount % 3 == 0)
				{
					canvas.SetColor(16777215);
					canvas.FillRect(0, 0, UiManager.screenWidth, UiManager.screenHeight);
				}
				if (PlayerCharacter.k().tFusion >= 100)
				{
					PlayerCharacter.k().ClearFusion();
				}
			}
			for (int aa = 0; aa < WorldScene.CharacterList.c(); aa++)
			{
				PlayerCharacter character = null;
				try
				{
					character = (PlayerCharacter)WorldScene.CharacterList.Get(aa);
				}
				catch (Exception)
				{
				}
				// Other characters advance their fusion timer only while IsOnScreen holds, so
				// off-screen fusions pause.
				if (character != null && character.isFusion && PlayerCharacter.IsOnScreen(character))
				{
					character.tFusion++;
					if (UiManager.frameCount % 3 == 0)
					{
						canvas.SetColor(16777215);
						canvas.FillRect(0, 0, UiManager.screenWidth, UiManager.screenHeight);
					}
					if (character.tFusion >= 100)
					{
						character.ClearFusion();
					}
				}
			}
			UiManager.promptField.PaintWithBackground(canvas);
			UiManager.Log(StringDecoder.DecodeWithExpiry(string.Empty, 61633), 1);
			UiManager.Log(StringDecoder.DecodeWithExpiry(string.Empty, 57597), 1);
			ResetDrawOffset(canvas);
			this.DrawInfoBoxes(canvas);
			UiManager.Log(StringDecoder.DecodeWithExpiry(string.Empty, 63242), 1);
			ResetDrawOffset(canvas);
			if (UiManager.isTouchScreen && UiManager.hasTouchControls)
			{
				this.DrawMenuButton(canvas);
			}
			ResetDrawOffset(canvas);
			this.DrawSkillBar(canvas);
			// The base scene UI is drawn only when no panel, dialog command list, NPC chat or
			// message dialog is open and UiManager.bnw is this scene's Instance.
			if (!UiManager.bny.isShow && UiManager.dialogCommands == null && DetailPanel.npcChat == null && DetailPanel.messageDialog == null && UiManager.bnw.Equals(WorldScene.Instance))
			{
				base.Paint(canvas);
				if (SceneBase.tb == 1 && this.cmdMenu != null)
				{
					canvas.DrawImage(ItemDrop.aku, this.cmdMenu.x + 7, this.cmdMenu.y + 15, AnchorFlags.Center);
				}
			}
			ResetDrawOffset(canvas);
			// The clan list starts at y 100 and moves down 12 pixels per status icon when
			// effectIcons is not empty; 3 icons give 136.
			int start = 100 + ((PlayerCharacter.effectIcons.c() == 0) ? 0 : WorldScene.StatusIcons.c() * 12);
			if (PlayerCharacter.k().clan != null)
			{
				int leftCount = 0;
				int rightCount = 0;
				// maxRows fits 12 pixel rows between 100 pixels from the top and 60 from the
				// bottom; a 400 pixel screen gives 20.
				int maxRows = (UiManager.screenHeight - 100 - 60) / 12;
				for (int i2 = 0; i2 < WorldScene.CharacterList.c(); i2++)
				{
					PlayerCharacter member = (PlayerCharacter)WorldScene.CharacterList.Get(i2);
					// Clan members off screen are listed on the side where they are, left or right
					// of the k() character, each with a name and an HP bar.
					if (member.clanID != -1 && member.clanID == PlayerCharacter.k().clan.ID)
					{
						if (member.IsOffScreen() && member.ScreenX < PlayerCharacter.k().ScreenX)
						{
							int leftRows = maxRows;
							if (PlayerCharacter.effectIcons.c() != 0)
							{
								leftRows -= WorldScene.StatusIcons.c();
							}
							// The test uses <=, so with 20 free rows up to 21 names are listed on
							// the left; the right side follows the same rule with maxRows.
							if (leftCount <= leftRows)
							{
								ColorCodes.clanMemberFont.DrawOutlined(canvas, member.cName, 20, start - 12 + leftCount * 12, ColorCodes.alignLeft, ColorCodes.outlineFont);
								member.PaintHpBar(canvas, 10, start + leftCount * 12 - 5);
								leftCount++;
							}
						}
						else if (member.IsOffScreen() && member.ScreenX > PlayerCharacter.k().ScreenX && rightCount <= maxRows)
						{
							ColorCodes.clanMemberFont.DrawOutlined(canvas, member.cName, UiManager.screenWidth - 25, start - 12 + rightCount * 12, ColorCodes.alignRight, ColorCodes.outlineFont);
							member.PaintHpBar(canvas, UiManager.screenWidth - 15, start + rightCount * 12 - 5);
							rightCount++;
						}
					}
				}
			}
			ChatField.GetInstance().PaintText(canvas);
			// The new chat icon blinks by being drawn only on every 4th frame.
			if (WorldScene.HasNewChat && !UiManager.bny.isShow && UiManager.frameCount % 4 == 0)
			{
				canvas.DrawImage(ItemDrop.aku, this.cmdMenu.x + 15, this.cmdMenu.y + 30, Canvas.anchorBottom | Canvas.anchorHCenter);
			}
			if (this.isSuperPower)
			{
				// dxPower grows by 5 each frame and is added to tPower, so the sweep speeds up: 5,
				// 15, 30, 50 and so on.
				this.dxPower += 5;
				if (this.tPower >= 0)
				{
					this.tPower += this.dxPower;
				}
				Logger.Log(StringDecoder.DecodeWithExpiry(string.Empty, 59176) + this.xPower);
				// A negative tPower is the wind-down phase: once it has been set to -1 it drops by
				// one per frame, and at -20 the effect ends and all three fields are reset.
				if (this.tPower < 0)
				{
					this.tPower--;
					if (this.tPower == -20)
					{
						this.isSuperPower = false;
						this.tPower = 0;
						this.dxPower = 0;
					}
				}
				else
				{
					if ((this.xPower - this.tPower > 0 || this.tPower < GameConfig.pixelWidth) && this.tPower > 0)
					{
						canvas.SetColor(16777215);
						if (!UiManager.isLowGraphics)
						{
							canvas.FillRoundRect(0, 0, UiManager.screenWidth, UiManager.screenHeight, 0, 0);
						}
						else
						{
							canvas.FillRect(0, 0, UiManager.screenWidth, UiManager.screenHeight);
						}
					}
					else
					{
						this.tPower = -1;
					}
				}
			}
			// Effect icons go in a row 24 pixels apart; status icon texts go in a column 12 pixels
			// apart, starting higher and further right when there are no effect icons.
			for (int i3 = 0; i3 < PlayerCharacter.effectIcons.c(); i3++)
			{
				((StatusIcon)PlayerCharacter.effectIcons.Get(i3)).DrawIcon(canvas, this.cmdMenu.x + 32 + i3 * 24, 55);
			}
			for (int i4 = 0; i4 < WorldScene.StatusIcons.c(); i4++)
			{
				((StatusIcon)WorldScene.StatusIcons.Get(i4)).DrawText(canvas, this.cmdMenu.x + ((PlayerCharacter.effectIcons.c() == 0) ? 25 : 5), ((PlayerCharacter.effectIcons.c() == 0) ? 45 : 90) + i4 * 12);
			}
			this.DrawWinNumbers(canvas);
			// In mode 1 a clock is drawn near the bottom left, using Clock.CurrentTimeMillis()
			// plus iy.
			if (AppSettings.CurrentMode == 1)
			{
				long totalSeconds = Clock.CurrentTimeMillis() + iy;
				ColorCodes.aej.DrawOutlined(canvas, Format.FormatTime(totalSeconds), 10, UiManager.screenHeight - 65, 0, ColorCodes.defaultFont);
			}
			// While oy is not empty, each line in bbe is drawn 18 pixels below the last, starting
			// at y 85.
			if (!this.oy.Equals(string.Empty))
			{
				for (int i5 = 0; i5 < this.bbe.Length; i5++)
				{
					ColorCodes.aej.DrawOutlined(canvas, this.bbe[i5], 5, 85 + i5 * 18, 0, ColorCodes.defaultFont);
				}
			}
		}
	}
	/// <summary>
	/// Draws nothing while numberRollTicks is 0; otherwise it joins one randomNumber entry per
	/// winnumber entry, so randomNumber must be at least as long as winnumber.
	/// </summary>
	private void DrawWinNumbers(Canvas canvas)
	{
		if (this.numberRollTicks == 0)
		{
			return;
		}
		string text = string.Empty;
		for (int i = 0; i < this.winnumber.Length; i++)
		{
			text = text + this.randomNumber[i] + StringDecoder.DecodeWithExpiry(string.Empty, 62350);
		}
		MapPopup.DrawBox(canvas, 20, 45, 95, 35, 16777215, false);
		ColorCodes.defaultFont.DrawString(canvas, AppSettings.Text10, 68, 50, 2);
		ColorCodes.defaultFont.DrawString(canvas, text + string.Empty, 68, 65, 2);
	}
	/// <summary>
	/// Sends a click effect for a focused target, no more than once per 10 cooldown ticks; the
	/// cooldown is set even when the target matches no focus, so such clicks still wait out the
	/// cooldown.
	/// </summary>
	private void HandleFocusClick(ICounter target)
	{
		if (target == null)
		{
			return;
		}
		if (this.clickCooldown <= 0)
		{
			this.clickCooldown = 10;
			int targetX = target.GetFirst();
			int distance = Logger.Abs(PlayerCharacter.k().ScreenX - targetX);
			// Distance from the k() character to the target's first value is turned into a band:
			// up to 80 is 1, 81 to 200 is 2, 201 to 400 is 3, above that 4. A target 250 pixels
			// away gives 3.
			int range;
			if (distance <= 80)
			{
				range = 1;
			}
			else if (distance > 80 && distance <= 200)
			{
				range = 2;
			}
			else if (distance > 200 && distance <= 400)
			{
				range = 3;
			}
			else
			{
				range = 4;
			}
			Logger.Log(StringDecoder.DecodeWithExpiry(string.Empty, 59797) + range);
			// Effect 135 plus UseSkillOnFocus is used for the mob focus, or for the character
			// focus when CanAttack allows it; otherwise effect 136 is sent for the NPC, item or
			// character focus.
			if (target.Equals(PlayerCharacter.k().mobFocus) || (target.Equals(PlayerCharacter.k().charFocus) && PlayerCharacter.k().CanAttack(PlayerCharacter.k().charFocus)))
			{
				PacketSender.AddEffect(135, target.GetFirst(), target.GetSecond(), range);
				PlayerCharacter.k().UseSkillOnFocus();
			}
			else if (target.Equals(PlayerCharacter.k().npcFocus) || target.Equals(PlayerCharacter.k().itemFocus) || target.Equals(PlayerCharacter.k().charFocus))
			{
				PacketSender.AddEffect(136, target.GetFirst(), target.GetSecond(), range);
			}
		}
	}
	/// <summary>
	/// Meant to be called once per update: it counts clickCooldown down to 0 and handles at most
	/// one pending click, clearing clickMoving first so the click is not handled twice.
	/// </summary>
	private void ProcessClickMove()
	{
		if (this.clickCooldown > 0)
		{
			this.clickCooldown--;
		}
		if (this.clickMoving)
		{
			this.clickMoving = false;
			ICounter target = this.FindTargetAt(this.clickX, this.clickY);
			// With no target at the click, or when the target is the NPC focus while GameConfig.ba
			// is 51, effect 134 is sent at the click point, lowered by half of dj.
			if (target == null || (target.Equals(PlayerCharacter.k().npcFocus) && GameConfig.ba == 51))
			{
				PacketSender.AddEffect(134, this.clickX, this.clickY + UiManager.dj / 2, 3);
			}
			else
			{
				this.HandleFocusClick(target);
			}
		}
	}
	private void DrawTaskArrows(Canvas canvas)
	{
		TaskData taskMaint = PlayerCharacter.k().taskMaint;
		// Task arrows are left out while taskMaint has taskId 0 and index 0, 2, 3, 4 or 5; they
		// are drawn when there is no task, for other task ids, or for index 1 or 6 and above.
		if (taskMaint != null && taskMaint.taskId == 0 && ((taskMaint.index != 1 && taskMaint.index < 6) || taskMaint.index == 0))
		{
			return;
		}
		for (int i = 0; i < GameConfig.townPortals.c(); i++)
		{
			TownPortal portal = (TownPortal)GameConfig.townPortals.Get(i);
			// Portals touching the top edge, or reaching within 24 pixels of the bottom, get
			// vertical arrows; all others are checked as left edge, right edge or plain portals.
			if (portal.minY == 0 || portal.maxY >= GameConfig.pixelHeight - 24)
			{
				if (portal.maxY <= GameConfig.pixelHeight / 2)
				{
					// A top portal gets an arrow at its centre, animated by runArrow; on touch
					// screens it is placed below the portal by one more portal height plus 10.
					int arrowX = portal.minX + (portal.maxX - portal.minX) / 2;
					int arrowY = portal.minY + (portal.maxY - portal.minY) / 2 + this.runArrow;
					if (UiManager.isTouchScreen)
					{
						arrowY = portal.maxY + (portal.maxY - portal.minY) + this.runArrow + 10;
					}
					canvas.DrawRegion(WorldScene.ArrowImage, 0, 0, 13, 16, 6, arrowX, arrowY, AnchorFlags.Center);
				}
				else
				{
					if (portal.minY >= GameConfig.pixelHeight / 2)
					{
						canvas.DrawRegion(WorldScene.ArrowImage, 0, 0, 13, 16, 4, portal.minX + (portal.maxX - portal.minX) / 2, portal.minY - 12 - this.runArrow, AnchorFlags.Center);
					}
				}
			}
			else
			{
				// A portal starting in the first 24 pixels is on the left edge, so its arrow sits
				// to its right; on touch screens it is raised 20 pixels more.
				if (portal.minX >= 0 && portal.minX < 24)
				{
					if (!UiManager.isTouchScreen)
					{
						canvas.DrawRegion(WorldScene.ArrowImage, 0, 0, 13, 16, 2, portal.maxX + 12 + this.runArrow, portal.maxY - 12, AnchorFlags.Center);
					}
					else
					{
						canvas.DrawRegion(WorldScene.ArrowImage, 0, 0, 13, 16, 2, portal.maxX + 12 + this.runArrow, portal.maxY - 32, AnchorFlags.Center);
					}
				}
				else
				{
					// With 24 pixel tiles, a portal starting in the last 48 pixels of the map
					// width counts as a right edge portal and gets its arrow on its left side.
					if (portal.minX <= GameConfig.widthInTiles * 24 && portal.minX >= GameConfig.widthInTiles * 24 - 48)
					{
						if (!UiManager.isTouchScreen)
						{
							canvas.DrawRegion(WorldScene.ArrowImage, 0, 0, 13, 16, 0, portal.minX - 12 - this.runArrow, portal.maxY - 12, AnchorFlags.Center);
						}
						else
						{
							canvas.DrawRegion(WorldScene.ArrowImage, 0, 0, 13, 16, 0, portal.minX - 12 - this.runArrow, portal.maxY - 32, AnchorFlags.Center);
						}
					}
					else
					{
						// Any other portal gets an arrow 48 pixels above its bottom edge.
						canvas.DrawRegion(WorldScene.ArrowImage, 0, 0, 13, 16, 4, portal.minX + (portal.maxX - portal.minX) / 2, portal.maxY - 48 - this.runArrow, AnchorFlags.Center);
					}
				}
			}
		}
	}
	/// <summary>
	/// Returns the first NPC whose template id matches, or null when none does.
	/// </summary>
	public static Npc FindNpcByTemplate(short templateId)
	{
		for (int i = 0; i < WorldScene.NpcList.c(); i++)
		{
			Npc npc = (Npc)WorldScene.NpcList.Get(i);
			if (npc.template.npcTemplateId == templateId)
			{
				return npc;
			}
		}
		return null;
	}
	/// <summary>
	/// Returns the first character with the given charID, or null when none is found.
	/// </summary>
	public static PlayerCharacter FindCharacterById(int charId)
	{
		for (int i = 0; i < WorldScene.CharacterList.c(); i++)
		{
			PlayerCharacter character = (PlayerCharacter)WorldScene.CharacterList.Get(i);
			if (character.charID == charId)
			{
				return character;
			}
		}
		return null;
	}
	/// <summary>
	/// No search is made: the index goes straight to MobList.Get, so its behaviour out of range is
	/// whatever Get does; sbyte limits the index to -128..127.
	/// </summary>
	public static Mob GetMobByIndex(sbyte index)
	{
		return (Mob)WorldScene.MobList.Get(index);
	}
	public static Mob FindMobById(int mobId)
	{
		for (int i = 0; i < WorldScene.MobList.c(); i++)
		{
			Mob mob = (Mob)WorldScene.MobList.Get(i);
			if (mob.mobId == mobId)
			{
				return mob;
			}
		}
		return null;
	}
	/// <summary>
	/// GetTargetNpcTemplateId is called again on each step; the first NPC matching it is returned,
	/// or null.
	/// </summary>
	public static Npc FindNpcOfCurrentType()
	{
		for (int i = 0; i < WorldScene.NpcList.c(); i++)
		{
			Npc npc = (Npc)WorldScene.NpcList.Get(i);
			if (npc.template.npcTemplateId == WorldScene.GetTargetNpcTemplateId())
			{
				return npc;
			}
		}
		return null;
	}
	/// <summary>
	/// Points toward the nearest NPC of the target template when it is off screen and no NPC chat
	/// is open; any exception is logged and this frame's arrow is skipped.
	/// </summary>
	private void DrawOffscreenArrow(Canvas canvas)
	{
		try
		{
			DetailPanel panel = DetailPanel.npcChat;
			if (panel == null)
			{
				int templateId = WorldScene.GetTargetNpcTemplateId();
				if (templateId != -1)
				{
					Npc closest = null;
					for (int i = 0; i < WorldScene.NpcList.c(); i++)
					{
						Npc npc = (Npc)WorldScene.NpcList.Get(i);
						if (npc.template.npcTemplateId == templateId)
						{
							if (closest == null)
							{
								closest = npc;
							}
							else
							{
								// Only horizontal distance is compared, and a tie keeps the
								// earlier NPC in the list.
								if (Logger.Abs(npc.ScreenX - PlayerCharacter.k().ScreenX) < Logger.Abs(closest.ScreenX - PlayerCharacter.k().ScreenX))
								{
									closest = npc;
								}
							}
						}
					}
					if (closest != null)
					{
						// The NPC counts as off screen when it is on or past any camera edge;
						// statusMe 15 hides the arrow, and frameCount % 10 >= 5 makes it blink 5
						// frames on and 5 off.
						if (closest.statusMe != 15 && (closest.ScreenX <= WorldScene.CameraX || closest.ScreenX >= WorldScene.CameraX + WorldScene.ViewWidth || closest.ScreenY <= WorldScene.CameraY || closest.ScreenY >= WorldScene.CameraY + WorldScene.ViewHeight) && UiManager.frameCount % 10 >= 5)
						{
							int dx = closest.ScreenX - PlayerCharacter.k().ScreenX;
							int dy = closest.ScreenY - PlayerCharacter.k().ScreenY;
							int arrowX = 0;
							int arrowY = 0;
							int transform = 0;
							// When horizontal distance is at least vertical, the arrow goes at the
							// left or right edge at mid-height plus 30 (plus 10 on touch);
							// otherwise it goes at the bottom edge for dy >= 0 or the top edge for
							// dy < 0. For dx 200 and dy -50 it lands on the right edge.
							if (dx > 0 && dy >= 0)
							{
								if (Logger.Abs(dx) >= Logger.Abs(dy))
								{
									arrowX = WorldScene.ViewWidth - 10;
									arrowY = WorldScene.ViewHeight / 2 + 30;
									if (UiManager.isTouchScreen)
									{
										arrowY = WorldScene.ViewHeight / 2 + 10;
									}
									transform = 0;
								}
								else
								{
									arrowX = WorldScene.ViewWidth / 2;
									arrowY = WorldScene.ViewHeight - 10;
									transform = 5;
								}
							}
							else
							{
								if (dx >= 0 && dy < 0)
								{
									if (Logger.Abs(dx) >= Logger.Abs(dy))
									{
										arrowX = WorldScene.ViewWidth - 10;
										arrowY = WorldScene.ViewHeight / 2 + 30;
										if (UiManager.isTouchScreen)
										{
											arrowY = WorldScene.ViewHeight / 2 + 10;
										}
										transform = 0;
									}
									else
									{
										arrowX = WorldScene.ViewWidth / 2;
										arrowY = 10;
										transform = 6;
									}
								}
							}
							if (dx < 0 && dy >= 0)
							{
								if (Logger.Abs(dx) >= Logger.Abs(dy))
								{
									arrowX = 10;
									arrowY = WorldScene.ViewHeight / 2 + 30;
									if (UiManager.isTouchScreen)
									{
										arrowY = WorldScene.ViewHeight / 2 + 10;
									}
									transform = 3;
								}
								else
								{
									arrowX = WorldScene.ViewWidth / 2;
									arrowY = WorldScene.ViewHeight - 10;
									transform = 5;
								}
							}
							else
							{
								if (dx <= 0 && dy < 0)
								{
									if (Logger.Abs(dx) >= Logger.Abs(dy))
									{
										arrowX = 10;
										arrowY = WorldScene.ViewHeight / 2 + 30;
										if (UiManager.isTouchScreen)
										{
											arrowY = WorldScene.ViewHeight / 2 + 10;
										}
										transform = 3;
									}
									else
									{
										arrowX = WorldScene.ViewWidth / 2;
										arrowY = 10;
										transform = 6;
									}
								}
							}
							// The arrow is placed in view coordinates, so the translation is
							// cleared first.
							ResetDrawOffset(canvas);
							canvas.DrawRegion(WorldScene.ArrowImage, 0, 0, 13, 16, transform, arrowX, arrowY, AnchorFlags.Center);
						}
					}
				}
			}
		}
		catch (Exception ex)
		{
			ErrorLog.LogError(StringDecoder.DecodeWithExpiry(string.Empty, 60676) + ex.ToString());
		}
	}
	/// <summary>
	/// Undoes whatever translation has built up by translating by its negative, then clips from 200
	/// pixels above the screen top down to the screen bottom.
	/// </summary>
	public static void ResetDrawOffset(Canvas canvas)
	{
		canvas.Translate(-canvas.GetTranslateX(), -canvas.GetTranslateY());
		canvas.SetClip(0, -200, UiManager.screenWidth, 200 + UiManager.screenHeight);
	}
	private void DrawMenuButton(Canvas canvas)
	{
		// The button is hidden during cinema mode, and also when GameConfig.d() or IsAutoOn() is
		// true.
		if (this.IsCinemaActive())
		{
			return;
		}
		ResetDrawOffset(canvas);
		if (GameConfig.d() || this.IsAutoOn())
		{
			return;
		}
		// The pressed image is used when touchedButton or SceneBase.tb equals 15; Main.isPC
		// chooses the second image set.
		if (SceneBase.touchedButton == 15 || SceneBase.tb == 15)
		{
			canvas.DrawImage((!Main.isPC) ? WorldScene.MenuOnImage : WorldScene.Menu2OnImage, WorldScene.ChatButtonX + 17, WorldScene.ChatButtonY + 17 + Canvas.afq, Canvas.anchorHCenter | Canvas.anchorVCenter);
		}
		else
		{
			canvas.DrawImage((!Main.isPC) ? WorldScene.MenuImage : WorldScene.Menu2Image, WorldScene.ChatButtonX + 17, WorldScene.ChatButtonY + 17 + Canvas.afq, Canvas.anchorHCenter | Canvas.anchorVCenter);
		}
	}
}
