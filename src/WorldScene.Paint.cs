using System;
using UnityEngine;
public partial class WorldScene : SceneBase, IStringSink
{
	public override void Paint(Canvas canvas)
	{
		io = 0;
		if (!CanPaint)
		{
			return;
		}
		global::UiManager.Log(global::StringDecoder.DecodeWithExpiry(string.Empty, 58631), 1);
		if (isFreez || (isUseFreez && global::DetailPanel.npcChat == null))
		{
			freezeTicks++;
			if (freezeTicks < 30 && freezeTicks >= 0 && global::UiManager.frameCount % 4 == 0 || ((freezeTicks >= 30 && freezeTicks <= 50 && global::UiManager.frameCount % 3 == 0) || freezeTicks > 50))
			{
				canvas.SetColor(16777215);
				canvas.FillRect(0, 0, global::UiManager.screenWidth, global::UiManager.screenHeight);
				if (freezeTicks > 50)
				{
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
					canvas.Translate(-CameraX, -CameraY);
					canvas.Translate(0, global::UiManager.dj);
					global::PlayerCharacter.k().Paint(canvas);
					global::Clock.PaintDamageTexts(canvas);
					ResetDrawOffset(canvas);
					this.DrawInfoBoxes(canvas);
					return;
				}
				return;
			}
		}
		global::UiManager.Log(global::StringDecoder.DecodeWithExpiry(string.Empty, 58529), 1);
		global::UiManager.FillScreen(canvas);
		if (isRongThanXuatHien || isFireWorks)
		{
			if (global::GameConfig.bgType != 3)
			{
				this.DrawFullscreenImage(canvas);
			}
		}
		global::UiManager.Log(global::StringDecoder.DecodeWithExpiry(string.Empty, 57636), 1);
		if (ShakeTicks > 0)
		{
			canvas.Translate(-CameraX + WorldScene.ShakeOffsetsX[ShakeTicks % WorldScene.ShakeOffsetsX.Length], -CameraY + WorldScene.ShakeOffsetsY[ShakeTicks % WorldScene.ShakeOffsetsY.Length]);
			ShakeTicks--;
		}
		else
		{
			canvas.Translate(-CameraX, -CameraY);
		}
		if (isSuperPower)
		{
			int i = ((global::UiManager.frameCount % 3 == 0) ? 3 : -3);
			canvas.Translate(i, 0);
		}
		global::WeatherLayer.DrawBack(canvas);
		global::MapEffects.DrawBack(canvas);
		global::GameConfig.DrawSolidTiles(canvas);
		global::GameConfig.DrawNonSolidTiles(canvas);
		for (int j = 0; j < WorldScene.CharacterList.c(); j++)
		{
			PlayerCharacter character = (PlayerCharacter)WorldScene.CharacterList.Get(j);
			if (character.isMabuHold && global::GameConfig.ba == 128)
			{
				character.PaintHoldMarker(canvas, character.ScreenX, character.ScreenY, 0);
			}
		}
		if (global::PlayerCharacter.k().isMabuHold && global::GameConfig.ba == 128)
		{
			global::PlayerCharacter.k().PaintHoldMarker(canvas, global::PlayerCharacter.k().ScreenX, global::PlayerCharacter.k().ScreenY, 0);
		}
		this.DrawBackgroundLayer(canvas, 2);
		if (global::PlayerCharacter.k().cmdMenu != null && global::UiManager.isTouchScreen)
		{
			if (global::SceneBase.touchedButton == 20)
			{
				canvas.DrawImage(WorldScene.MenuOnImage, global::PlayerCharacter.k().cmdMenu.x + WorldScene.CameraX, global::PlayerCharacter.k().cmdMenu.y + WorldScene.CameraY, global::Canvas.anchorHCenter | global::Canvas.anchorVCenter);
			}
			else
			{
				canvas.DrawImage(WorldScene.MenuImage, global::PlayerCharacter.k().cmdMenu.x + WorldScene.CameraX, global::PlayerCharacter.k().cmdMenu.y + WorldScene.CameraY, global::Canvas.anchorHCenter | global::Canvas.anchorVCenter);
			}
		}
		global::UiManager.Log(global::StringDecoder.DecodeWithExpiry(string.Empty, 62665), 1);
		global::UiManager.Log(global::StringDecoder.DecodeWithExpiry(string.Empty, 59531), 1);
		global::WeatherLayer.DrawMiddle(canvas);
		for (int k = 0; k < global::EffectOverlay.t.c(); k++)
		{
			((EffectOverlay)global::EffectOverlay.t.Get(k)).Draw(canvas);
		}
		for (int l = 0; l < global::Teleporter.Pool.c(); l++)
		{
			((Teleporter)global::Teleporter.Pool.Get(l)).DrawFlag(canvas);
		}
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
		canvas.Translate(0, global::UiManager.dj);
		global::UiManager.Log(global::StringDecoder.DecodeWithExpiry(string.Empty, 60356), 1);
		global::UiManager.Log(global::StringDecoder.DecodeWithExpiry(string.Empty, 60199), 1);
		for (int o = 0; o < WorldScene.CharacterList.c(); o++)
		{
			PlayerCharacter character = null;
			try
			{
				character = (PlayerCharacter)WorldScene.CharacterList.Get(o);
			}
			catch (Exception exception)
			{
				global::ErrorLog.LogError(global::StringDecoder.DecodeWithExpiry(string.Empty, 61306) + exception.ToString());
			}
			if (character != null)
			{
				if (!global::UiManager.bny.isShow || !global::UiManager.bny.IsPreviewingItem())
				{
					if (character.isShadown)
					{
						character.PaintShadow(canvas);
					}
				}
			}
		}
		global::PlayerCharacter.k().PaintShadow(canvas);
		global::MapEffects.DrawMiddle(canvas);
		for (int p = 0; p < WorldScene.MobList.c(); p++)
		{
			((Mob)WorldScene.MobList.Get(p)).Paint(canvas);
		}
		for (int q = 0; q < global::Teleporter.Pool.c(); q++)
		{
			((Teleporter)global::Teleporter.Pool.Get(q)).DrawBody(canvas);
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
				if (!global::UiManager.bny.isShow || !global::UiManager.bny.IsPreviewingItem())
				{
					character.Paint(canvas);
				}
			}
		}
		global::PlayerCharacter.k().Paint(canvas);
		if (global::PlayerCharacter.k().skillPaint != null && global::PlayerCharacter.k().GetSkillFrames() != null && global::PlayerCharacter.k().indexSkill < global::PlayerCharacter.k().GetSkillFrames().Length)
		{
			global::PlayerCharacter.k().PaintSkillFrame(canvas);
			global::PlayerCharacter.k().PaintSkillBar(canvas);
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
				global::ErrorLog.LogError(global::StringDecoder.DecodeWithExpiry(string.Empty, 58300) + exception3.ToString());
			}
			if (character != null)
			{
				if (!global::UiManager.bny.isShow || !global::UiManager.bny.IsPreviewingItem())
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
		canvas.Translate(0, -global::UiManager.dj);
		global::UiManager.Log(global::StringDecoder.DecodeWithExpiry(string.Empty, 59526), 1);
		this.DrawTaskArrows(canvas);
		global::UiManager.Log(global::StringDecoder.DecodeWithExpiry(string.Empty, 61047), 1);
		global::UiManager.Log(global::StringDecoder.DecodeWithExpiry(string.Empty, 61568), 1);
		global::UiManager.Log(global::StringDecoder.DecodeWithExpiry(string.Empty, 60885), 1);
		this.DrawOverlays(canvas);
		this.DrawBackgroundLayer(canvas, 3);
		for (int u = 0; u < WorldScene.NpcList.c(); u++)
		{
			((Npc)WorldScene.NpcList.Get(u)).PaintNameTag(canvas);
		}
		global::MapEffects.DrawFront(canvas);
		for (int v = 0; v < WorldScene.NpcList.c(); v++)
		{
			Npc npc = (Npc)WorldScene.NpcList.Get(v);
			if (npc.chatInfo != null && npc != null)
			{
				npc.chatInfo.Paint(canvas, npc.ScreenX, npc.ScreenY - npc.HeightOffset - global::UiManager.dj, npc.cdir);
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
		if (global::PlayerCharacter.k().chatInfo != null)
		{
			global::PlayerCharacter.k().chatInfo.Paint(canvas, global::PlayerCharacter.k().ScreenX, global::PlayerCharacter.k().ScreenY - global::PlayerCharacter.k().HeightOffset, global::PlayerCharacter.k().cdir);
		}
		global::WeatherLayer.DrawFront(canvas);
		for (int x = 0; x < global::GameConfig.backgroundItems.c(); x++)
		{
			BackgroundItem bgItem = (BackgroundItem)global::GameConfig.backgroundItems.Get(x);
			if (bgItem.idImage != -1 && bgItem.layer > 3)
			{
				bgItem.Draw(canvas);
			}
		}
		global::MapPopup.DrawAll(canvas);
		if (global::GameConfig.ba == 120)
		{
			if (percentMabu != 100)
			{
				int lv = percentMabu * global::Canvas.GetImageWidth(WorldScene.BarImage) / 100;
				canvas.DrawImage(WorldScene.BarImage, global::GameConfig.pixelWidth / 2 - global::Canvas.GetImageWidth(WorldScene.BarImage) / 2, 220, 0);
				canvas.SetClip(global::GameConfig.pixelWidth / 2 - global::Canvas.GetImageWidth(WorldScene.BarImage) / 2, 220, lv, 10);
				canvas.DrawImage(WorldScene.BarFrameImage, global::GameConfig.pixelWidth / 2 - global::Canvas.GetImageWidth(WorldScene.BarImage) / 2, 220, 0);
				canvas.SetClip(0, 0, global::UiManager.screenWidth, global::UiManager.screenHeight);
			}
			if (mabuEff)
			{
				tMabuEff++;
				if (global::UiManager.frameCount % 3 == 0)
				{
					global::MapEffects.Add(new Effect(19, global::Logger.RandomRange(global::GameConfig.pixelWidth / 2 - 50, global::GameConfig.pixelWidth / 2 + 50), 340, 2, 1, -1));
				}
				if (global::UiManager.frameCount % 15 == 0)
				{
					global::MapEffects.Add(new Effect(18, global::Logger.RandomRange(global::GameConfig.pixelWidth / 2 - 5, global::GameConfig.pixelWidth / 2 + 5), global::Logger.RandomRange(300, 320), 2, 1, -1));
				}
				if (tMabuEff == 100)
				{
					this.ShakeScreen(global::GameConfig.pixelWidth / 2, 300);
				}
				if (tMabuEff == 110)
				{
					tMabuEff = 0;
					mabuEff = false;
				}
			}
		}
		global::WeatherLayer.DrawTop(canvas);
		bool flag = true;
		for (int y = 0; y < global::WeatherLayer.layers.c(); y++)
		{
			if (((WeatherLayer)global::WeatherLayer.layers.Get(y)).typeEff == 0)
			{
				flag = false;
				break;
			}
		}
		if (global::Canvas.zoomLevel <= 1 || Main.abu || Main.abv)
		{
			flag = false;
		}
		if (flag && !isRongThanXuatHien)
		{
			int cloudCount = global::GameConfig.pixelWidth / (global::Canvas.GetImageWidth(global::GameConfig.parallaxImage) + 50);
			if (cloudCount <= 0)
			{
				cloudCount = 1;
			}
			if (global::GameConfig.tilesetId != 28)
			{
				for (int z = 0; z < cloudCount; z++)
				{
					int cloudX = 100 + z * (global::Canvas.GetImageWidth(global::GameConfig.parallaxImage) + 50) - WorldScene.CameraX / 2;
					int cloudY = -20;
					int cloudWidth = global::Canvas.GetImageWidth(global::GameConfig.parallaxImage);
					if (cloudX + cloudWidth >= WorldScene.CameraX && cloudX <= WorldScene.CameraX + global::UiManager.screenWidth && cloudY + global::Canvas.GetImageHeight(global::GameConfig.parallaxImage) >= WorldScene.CameraY && cloudY <= WorldScene.CameraY + global::UiManager.screenHeight)
					{
						canvas.DrawImage(global::GameConfig.parallaxImage, 100 + z * (global::Canvas.GetImageWidth(global::GameConfig.parallaxImage) + 50) - WorldScene.CameraX / 2, cloudY, 0);
					}
				}
			}
		}
		global::Clock.PaintDamageTexts(canvas);
		global::UiManager.Log(global::StringDecoder.DecodeWithExpiry(string.Empty, 58662), 1);
		global::UiManager.Log(global::StringDecoder.DecodeWithExpiry(string.Empty, 63537), 1);
		global::UiManager.Log(global::StringDecoder.DecodeWithExpiry(string.Empty, 59189), 1);
		this.DrawOffscreenArrow(canvas);
		global::UiManager.Log(global::StringDecoder.DecodeWithExpiry(string.Empty, 57796), 1);
		if (!WorldScene.HideHud && WorldScene.kl == 1 && !global::UiManager.bny.isShow)
		{
			this.DrawHpMpBars(canvas);
		}
		if (mobCapcha != null)
		{
			this.DrawCaptcha(canvas);
		}
		ResetDrawOffset(canvas);
		if (!WorldScene.HideHud)
		{
			global::AutomationController.DrawInfoOverlay(canvas);
			global::UiManager.Log(global::StringDecoder.DecodeWithExpiry(string.Empty, 58016), 1);
			global::UiManager.Log(global::StringDecoder.DecodeWithExpiry(string.Empty, 61376), 1);
			canvas.Translate(-canvas.GetTranslateX(), -canvas.GetTranslateY());
			if (global::GameConfig.ba == 128 || global::GameConfig.ba == 127)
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
					global::ColorCodes.aej.DrawOutlined(canvas, global::StringDecoder.DecodeWithExpiry(string.Empty, 63358), barX, barY - 112 + 10, 2, global::ColorCodes.defaultFont);
				}
			}
			if (global::PlayerCharacter.k().isFusion)
			{
				global::PlayerCharacter.k().tFusion++;
				if (global::UiManager.frameCount % 3 == 0)
				{
					canvas.SetColor(16777215);
					canvas.FillRect(0, 0, global::UiManager.screenWidth, global::UiManager.screenHeight);
				}
				if (global::PlayerCharacter.k().tFusion >= 100)
				{
					global::PlayerCharacter.k().ClearFusion();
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
				if (character != null && character.isFusion && global::PlayerCharacter.IsOnScreen(character))
				{
					character.tFusion++;
					if (global::UiManager.frameCount % 3 == 0)
					{
						canvas.SetColor(16777215);
						canvas.FillRect(0, 0, global::UiManager.screenWidth, global::UiManager.screenHeight);
					}
					if (character.tFusion >= 100)
					{
						character.ClearFusion();
					}
				}
			}
			global::UiManager.promptField.PaintWithBackground(canvas);
			global::UiManager.Log(global::StringDecoder.DecodeWithExpiry(string.Empty, 61633), 1);
			global::UiManager.Log(global::StringDecoder.DecodeWithExpiry(string.Empty, 57597), 1);
			ResetDrawOffset(canvas);
			this.DrawInfoBoxes(canvas);
			global::UiManager.Log(global::StringDecoder.DecodeWithExpiry(string.Empty, 63242), 1);
			ResetDrawOffset(canvas);
			if (global::UiManager.isTouchScreen && global::UiManager.hasTouchControls)
			{
				this.DrawMenuButton(canvas);
			}
			ResetDrawOffset(canvas);
			this.DrawSkillBar(canvas);
			if (!global::UiManager.bny.isShow && global::UiManager.dialogCommands == null && global::DetailPanel.npcChat == null && global::DetailPanel.messageDialog == null && global::UiManager.bnw.Equals(WorldScene.Instance))
			{
				base.Paint(canvas);
				if (global::SceneBase.tb == 1 && this.cmdMenu != null)
				{
					canvas.DrawImage(global::ItemDrop.aku, this.cmdMenu.x + 7, this.cmdMenu.y + 15, global::AnchorFlags.Center);
				}
			}
			ResetDrawOffset(canvas);
			int start = 100 + ((global::PlayerCharacter.effectIcons.c() == 0) ? 0 : WorldScene.StatusIcons.c() * 12);
			if (global::PlayerCharacter.k().clan != null)
			{
				int leftCount = 0;
				int rightCount = 0;
				int maxRows = (global::UiManager.screenHeight - 100 - 60) / 12;
				for (int i2 = 0; i2 < WorldScene.CharacterList.c(); i2++)
				{
					PlayerCharacter member = (PlayerCharacter)WorldScene.CharacterList.Get(i2);
					if (member.clanID != -1 && member.clanID == global::PlayerCharacter.k().clan.ID)
					{
						if (member.IsOffScreen() && member.ScreenX < global::PlayerCharacter.k().ScreenX)
						{
							int leftRows = maxRows;
							if (global::PlayerCharacter.effectIcons.c() != 0)
							{
								leftRows -= WorldScene.StatusIcons.c();
							}
							if (leftCount <= leftRows)
							{
								global::ColorCodes.clanMemberFont.DrawOutlined(canvas, member.cName, 20, start - 12 + leftCount * 12, global::ColorCodes.alignLeft, global::ColorCodes.outlineFont);
								member.PaintHpBar(canvas, 10, start + leftCount * 12 - 5);
								leftCount++;
							}
						}
						else if (member.IsOffScreen() && member.ScreenX > global::PlayerCharacter.k().ScreenX && rightCount <= maxRows)
						{
							global::ColorCodes.clanMemberFont.DrawOutlined(canvas, member.cName, global::UiManager.screenWidth - 25, start - 12 + rightCount * 12, global::ColorCodes.alignRight, global::ColorCodes.outlineFont);
							member.PaintHpBar(canvas, global::UiManager.screenWidth - 15, start + rightCount * 12 - 5);
							rightCount++;
						}
					}
				}
			}
			global::ChatField.GetInstance().PaintText(canvas);
			if (WorldScene.HasNewChat && !global::UiManager.bny.isShow && global::UiManager.frameCount % 4 == 0)
			{
				canvas.DrawImage(global::ItemDrop.aku, this.cmdMenu.x + 15, this.cmdMenu.y + 30, global::Canvas.anchorBottom | global::Canvas.anchorHCenter);
			}
			if (this.isSuperPower)
			{
				this.dxPower += 5;
				if (this.tPower >= 0)
				{
					this.tPower += this.dxPower;
				}
				global::Logger.Log(global::StringDecoder.DecodeWithExpiry(string.Empty, 59176) + this.xPower);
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
					if ((this.xPower - this.tPower > 0 || this.tPower < global::GameConfig.pixelWidth) && this.tPower > 0)
					{
						canvas.SetColor(16777215);
						if (!global::UiManager.isLowGraphics)
						{
							canvas.FillRoundRect(0, 0, global::UiManager.screenWidth, global::UiManager.screenHeight, 0, 0);
						}
						else
						{
							canvas.FillRect(0, 0, global::UiManager.screenWidth, global::UiManager.screenHeight);
						}
					}
					else
					{
						this.tPower = -1;
					}
				}
			}
			for (int i3 = 0; i3 < global::PlayerCharacter.effectIcons.c(); i3++)
			{
				((StatusIcon)global::PlayerCharacter.effectIcons.Get(i3)).DrawIcon(canvas, this.cmdMenu.x + 32 + i3 * 24, 55);
			}
			for (int i4 = 0; i4 < WorldScene.StatusIcons.c(); i4++)
			{
				((StatusIcon)WorldScene.StatusIcons.Get(i4)).DrawText(canvas, this.cmdMenu.x + ((global::PlayerCharacter.effectIcons.c() == 0) ? 25 : 5), ((global::PlayerCharacter.effectIcons.c() == 0) ? 45 : 90) + i4 * 12);
			}
			this.DrawWinNumbers(canvas);
			if (global::AppSettings.CurrentMode == 1)
			{
				long totalSeconds = global::Clock.CurrentTimeMillis() + iy;
				global::ColorCodes.aej.DrawOutlined(canvas, global::Format.FormatTime(totalSeconds), 10, global::UiManager.screenHeight - 65, 0, global::ColorCodes.defaultFont);
			}
			if (!this.oy.Equals(string.Empty))
			{
				for (int i5 = 0; i5 < this.bbe.Length; i5++)
				{
					global::ColorCodes.aej.DrawOutlined(canvas, this.bbe[i5], 5, 85 + i5 * 18, 0, global::ColorCodes.defaultFont);
				}
			}
		}
	}
	private void DrawWinNumbers(Canvas canvas)
	{
		if (this.numberRollTicks == 0)
		{
			return;
		}
		string text = string.Empty;
		for (int i = 0; i < this.winnumber.Length; i++)
		{
			text = text + this.randomNumber[i] + global::StringDecoder.DecodeWithExpiry(string.Empty, 62350);
		}
		global::MapPopup.DrawBox(canvas, 20, 45, 95, 35, 16777215, false);
		global::ColorCodes.defaultFont.DrawString(canvas, global::AppSettings.Text10, 68, 50, 2);
		global::ColorCodes.defaultFont.DrawString(canvas, text + string.Empty, 68, 65, 2);
	}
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
			int distance = global::Logger.Abs(global::PlayerCharacter.k().ScreenX - targetX);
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
			global::Logger.Log(global::StringDecoder.DecodeWithExpiry(string.Empty, 59797) + range);
			if (target.Equals(global::PlayerCharacter.k().mobFocus) || (target.Equals(global::PlayerCharacter.k().charFocus) && global::PlayerCharacter.k().CanAttack(global::PlayerCharacter.k().charFocus)))
			{
				global::PacketSender.AddEffect(135, target.GetFirst(), target.GetSecond(), range);
				global::PlayerCharacter.k().UseSkillOnFocus();
			}
			else if (target.Equals(global::PlayerCharacter.k().npcFocus) || target.Equals(global::PlayerCharacter.k().itemFocus) || target.Equals(global::PlayerCharacter.k().charFocus))
			{
				global::PacketSender.AddEffect(136, target.GetFirst(), target.GetSecond(), range);
			}
		}
	}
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
			if (target == null || (target.Equals(global::PlayerCharacter.k().npcFocus) && global::GameConfig.ba == 51))
			{
				global::PacketSender.AddEffect(134, this.clickX, this.clickY + global::UiManager.dj / 2, 3);
			}
			else
			{
				this.HandleFocusClick(target);
			}
		}
	}
	private void DrawTaskArrows(Canvas canvas)
	{
		TaskData taskMaint = global::PlayerCharacter.k().taskMaint;
		if (taskMaint != null && taskMaint.taskId == 0 && ((taskMaint.index != 1 && taskMaint.index < 6) || taskMaint.index == 0))
		{
			return;
		}
		for (int i = 0; i < global::GameConfig.townPortals.c(); i++)
		{
			TownPortal portal = (TownPortal)global::GameConfig.townPortals.Get(i);
			if (portal.minY == 0 || portal.maxY >= global::GameConfig.pixelHeight - 24)
			{
				if (portal.maxY <= global::GameConfig.pixelHeight / 2)
				{
					int arrowX = portal.minX + (portal.maxX - portal.minX) / 2;
					int arrowY = portal.minY + (portal.maxY - portal.minY) / 2 + this.runArrow;
					if (global::UiManager.isTouchScreen)
					{
						arrowY = portal.maxY + (portal.maxY - portal.minY) + this.runArrow + 10;
					}
					canvas.DrawRegion(WorldScene.ArrowImage, 0, 0, 13, 16, 6, arrowX, arrowY, global::AnchorFlags.Center);
				}
				else
				{
					if (portal.minY >= global::GameConfig.pixelHeight / 2)
					{
						canvas.DrawRegion(WorldScene.ArrowImage, 0, 0, 13, 16, 4, portal.minX + (portal.maxX - portal.minX) / 2, portal.minY - 12 - this.runArrow, global::AnchorFlags.Center);
					}
				}
			}
			else
			{
				if (portal.minX >= 0 && portal.minX < 24)
				{
					if (!global::UiManager.isTouchScreen)
					{
						canvas.DrawRegion(WorldScene.ArrowImage, 0, 0, 13, 16, 2, portal.maxX + 12 + this.runArrow, portal.maxY - 12, global::AnchorFlags.Center);
					}
					else
					{
						canvas.DrawRegion(WorldScene.ArrowImage, 0, 0, 13, 16, 2, portal.maxX + 12 + this.runArrow, portal.maxY - 32, global::AnchorFlags.Center);
					}
				}
				else
				{
					if (portal.minX <= global::GameConfig.widthInTiles * 24 && portal.minX >= global::GameConfig.widthInTiles * 24 - 48)
					{
						if (!global::UiManager.isTouchScreen)
						{
							canvas.DrawRegion(WorldScene.ArrowImage, 0, 0, 13, 16, 0, portal.minX - 12 - this.runArrow, portal.maxY - 12, global::AnchorFlags.Center);
						}
						else
						{
							canvas.DrawRegion(WorldScene.ArrowImage, 0, 0, 13, 16, 0, portal.minX - 12 - this.runArrow, portal.maxY - 32, global::AnchorFlags.Center);
						}
					}
					else
					{
						canvas.DrawRegion(WorldScene.ArrowImage, 0, 0, 13, 16, 4, portal.minX + (portal.maxX - portal.minX) / 2, portal.maxY - 48 - this.runArrow, global::AnchorFlags.Center);
					}
				}
			}
		}
	}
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
	public static Npc FindNpcOfCurrentType()
	{
		for (int i = 0; i < WorldScene.NpcList.c(); i++)
		{
			Npc npc = (Npc)WorldScene.NpcList.Get(i);
			if (npc.template.npcTemplateId == global::WorldScene.GetTargetNpcTemplateId())
			{
				return npc;
			}
		}
		return null;
	}
	private void DrawOffscreenArrow(Canvas canvas)
	{
		try
		{
			DetailPanel panel = global::DetailPanel.npcChat;
			if (panel == null)
			{
				int templateId = global::WorldScene.GetTargetNpcTemplateId();
				if (templateId != -1)
				{
					Npc closest = null;
					for (int i = 0; i < global::WorldScene.NpcList.c(); i++)
					{
						Npc npc = (Npc)global::WorldScene.NpcList.Get(i);
						if (npc.template.npcTemplateId == templateId)
						{
							if (closest == null)
							{
								closest = npc;
							}
							else
							{
								if (global::Logger.Abs(npc.ScreenX - global::PlayerCharacter.k().ScreenX) < global::Logger.Abs(closest.ScreenX - global::PlayerCharacter.k().ScreenX))
								{
									closest = npc;
								}
							}
						}
					}
					if (closest != null)
					{
						if (closest.statusMe != 15 && (closest.ScreenX <= global::WorldScene.CameraX || closest.ScreenX >= global::WorldScene.CameraX + global::WorldScene.ViewWidth || closest.ScreenY <= global::WorldScene.CameraY || closest.ScreenY >= global::WorldScene.CameraY + global::WorldScene.ViewHeight) && global::UiManager.frameCount % 10 >= 5)
						{
							int dx = closest.ScreenX - global::PlayerCharacter.k().ScreenX;
							int dy = closest.ScreenY - global::PlayerCharacter.k().ScreenY;
							int arrowX = 0;
							int arrowY = 0;
							int transform = 0;
							if (dx > 0 && dy >= 0)
							{
								if (global::Logger.Abs(dx) >= global::Logger.Abs(dy))
								{
									arrowX = global::WorldScene.ViewWidth - 10;
									arrowY = global::WorldScene.ViewHeight / 2 + 30;
									if (global::UiManager.isTouchScreen)
									{
										arrowY = global::WorldScene.ViewHeight / 2 + 10;
									}
									transform = 0;
								}
								else
								{
									arrowX = global::WorldScene.ViewWidth / 2;
									arrowY = global::WorldScene.ViewHeight - 10;
									transform = 5;
								}
							}
							else
							{
								if (dx >= 0 && dy < 0)
								{
									if (global::Logger.Abs(dx) >= global::Logger.Abs(dy))
									{
										arrowX = global::WorldScene.ViewWidth - 10;
										arrowY = global::WorldScene.ViewHeight / 2 + 30;
										if (global::UiManager.isTouchScreen)
										{
											arrowY = global::WorldScene.ViewHeight / 2 + 10;
										}
										transform = 0;
									}
									else
									{
										arrowX = global::WorldScene.ViewWidth / 2;
										arrowY = 10;
										transform = 6;
									}
								}
							}
							if (dx < 0 && dy >= 0)
							{
								if (global::Logger.Abs(dx) >= global::Logger.Abs(dy))
								{
									arrowX = 10;
									arrowY = global::WorldScene.ViewHeight / 2 + 30;
									if (global::UiManager.isTouchScreen)
									{
										arrowY = global::WorldScene.ViewHeight / 2 + 10;
									}
									transform = 3;
								}
								else
								{
									arrowX = global::WorldScene.ViewWidth / 2;
									arrowY = global::WorldScene.ViewHeight - 10;
									transform = 5;
								}
							}
							else
							{
								if (dx <= 0 && dy < 0)
								{
									if (global::Logger.Abs(dx) >= global::Logger.Abs(dy))
									{
										arrowX = 10;
										arrowY = global::WorldScene.ViewHeight / 2 + 30;
										if (global::UiManager.isTouchScreen)
										{
											arrowY = global::WorldScene.ViewHeight / 2 + 10;
										}
										transform = 3;
									}
									else
									{
										arrowX = global::WorldScene.ViewWidth / 2;
										arrowY = 10;
										transform = 6;
									}
								}
							}
							ResetDrawOffset(canvas);
							canvas.DrawRegion(global::WorldScene.ArrowImage, 0, 0, 13, 16, transform, arrowX, arrowY, global::AnchorFlags.Center);
						}
					}
				}
			}
		}
		catch (Exception ex)
		{
			global::ErrorLog.LogError(global::StringDecoder.DecodeWithExpiry(string.Empty, 60676) + ex.ToString());
		}
	}
	public static void ResetDrawOffset(Canvas canvas)
	{
		canvas.Translate(-canvas.GetTranslateX(), -canvas.GetTranslateY());
		canvas.SetClip(0, -200, global::UiManager.screenWidth, 200 + global::UiManager.screenHeight);
	}
	private void DrawMenuButton(Canvas canvas)
	{
		if (this.IsCinemaActive())
		{
			return;
		}
		ResetDrawOffset(canvas);
		if (global::GameConfig.d() || this.IsAutoOn())
		{
			return;
		}
		if (global::SceneBase.touchedButton == 15 || global::SceneBase.tb == 15)
		{
			canvas.DrawImage((!Main.isPC) ? WorldScene.MenuOnImage : WorldScene.Menu2OnImage, WorldScene.ChatButtonX + 17, WorldScene.ChatButtonY + 17 + global::Canvas.afq, global::Canvas.anchorHCenter | global::Canvas.anchorVCenter);
		}
		else
		{
			canvas.DrawImage((!Main.isPC) ? WorldScene.MenuImage : WorldScene.Menu2Image, WorldScene.ChatButtonX + 17, WorldScene.ChatButtonY + 17 + global::Canvas.afq, global::Canvas.anchorHCenter | global::Canvas.anchorVCenter);
		}
	}
}
