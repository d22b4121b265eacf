public partial class PlayerCharacter : ICounter
{
	public void Revive(short x, short y)
	{
		this.isMonkey = 0;
		this.isWaitMonkey = false;
		// isMonkey and isWaitMonkey are cleared before this check, so they are reset even when a
		// character that is both self and already dead returns early here.
		if (this.IsSelf && this.IsDead)
		{
			return;
		}
		if (this.IsSelf)
		{
			this.isLockMove = true;
			// Every listed character gets killCharId -9999. CanAttack only matches a kill target
			// when killCharId >= 0, so this removes every kill-based hostility at once.
			for (int i = 0; i < WorldScene.CharacterList.c(); i++)
			{
				((PlayerCharacter)WorldScene.CharacterList.Get(i)).killCharId = -9999;
			}
			if (UiManager.bny != null && UiManager.bny.bgh != null)
			{
				UiManager.bny.bgh = null;
			}
			if (UiManager.secondPanel != null && UiManager.secondPanel.bgh != null)
			{
				UiManager.secondPanel.bgh = null;
			}
		}
		// Status 5 is one of the two statuses (5 and 14) that CanAttack refuses as a target. The
		// effect and aura drawing methods only treat statuses 1 and 6 as active.
		this.statusMe = 5;
		this.cvx = x;
		this.cvy = y;
		this.SkillCharge = 0;
		this.Hp = 0;
		this.testCharId = -9999;
		this.killCharId = -9999;
		// A charge is stopped only for the local character, and only when its current skill
		// template id is not 14.
		if (this.IsSelf && this.myskill != null && this.myskill.template.id != 14)
		{
			this.StopCharge();
		}
		this.cTypePk = 0;
	}

	public void SetWalkDestination(short x, short y)
	{
		this.WalkDestX = x;
		this.WalkDestY = y;
	}

	/// <summary>
	/// Respawn refills Mp and Hp from cMPFull and cHPFull and zeroes the velocity. It then sets
	/// status 1, which the drawing methods treat as active, adds effect 109 and re-enables the
	/// skill bar.
	/// </summary>
	public void Respawn()
	{
		this.Mp = this.cMPFull;
		this.cvy = 0;
		this.cvx = 0;
		this.SkillCharge = 0;
		this.Hp = this.cHPFull;
		this.statusMe = 1;
		PacketSender.AddCharacterEffect(109, this, 2);
		WorldScene.GetInstance().center = null;
		WorldScene.IsSkillBarEnabled = true;
	}

	/// <summary>
	/// The bag is scanned from index 0, and only the first item of template type 6 is used. One
	/// UseItem request is sent for it. The result is false when the bag is null or holds no such
	/// item.
	/// </summary>
	public bool UseHealingItem()
	{
		if (this.arrItemBag != null)
		{
			for (int i = 0; i < this.arrItemBag.Length; i++)
			{
				if (this.arrItemBag[i] != null && this.arrItemBag[i].template.type == 6)
				{
					Network.GetInstance().UseItem(0, 1, -1, this.arrItemBag[i].template.id);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The result is true when GameConfig.ba equals any one of ten fixed values. CanAttack uses it
	/// to ignore kill-target matches while it returns true.
	/// </summary>
	public bool IsMovementKey()
	{
		return GameConfig.ba == 1 || GameConfig.ba == 27 || GameConfig.ba == 72 || GameConfig.ba == 10 || GameConfig.ba == 17 || GameConfig.ba == 22 || GameConfig.ba == 32 || GameConfig.ba == 38 || GameConfig.ba == 43 || GameConfig.ba == 48;
	}

	public bool CanAttack(PlayerCharacter target)
	{
		// There is no target when it is null, when k() has no skill, or when the skill template
		// type is 2.
		if (target == null || k().myskill == null || k().myskill.template.type == 2)
		{
			return false;
		}
		if (k().myskill.template.type == 4 && target.statusMe != 14 && target.statusMe != 5)
		{
			return false;
		}
		// Hostility holds in any of these cases: both sides have cTypePk 3, 1 or 4; either side
		// has cTypePk 5; testCharId points at the target; a kill link exists in either direction
		// and IsMovementKey is false; or the flags conflict. For flags: 8 against any nonzero flag
		// is hostile, and two different nonzero flags are hostile. For example, flags 2 and 3 are
		// hostile, and 2 and 2 are not.
		bool hostile = (target.cTypePk == 3 && k().cTypePk == 3) || k().cTypePk == 5 || target.cTypePk == 5 || (k().cTypePk == 1 && target.cTypePk == 1) || (k().cTypePk == 4 && target.cTypePk == 4) || (k().testCharId >= 0 && k().testCharId == target.charID) || (k().killCharId >= 0 && k().killCharId == target.charID && !this.IsMovementKey()) || (target.killCharId >= 0 && target.killCharId == k().charID && !this.IsMovementKey()) || (k().cFlag == 8 && target.cFlag != 0) || (k().cFlag != 0 && target.cFlag == 8) || (k().cFlag != target.cFlag && k().cFlag != 0 && target.cFlag != 0);
		// Even a hostile target is rejected while its status is 14 or 5.
		return hostile && target.statusMe != 14 && target.statusMe != 5;
	}

	/// <summary>
	/// Every bag slot whose template type is 8 is set to null in place, so the array keeps its
	/// length. The task NPCs are then refreshed against the changed bag.
	/// </summary>
	public void DropTaskItems()
	{
		k().taskMaint = null;
		for (int i = 0; i < k().arrItemBag.Length; i++)
		{
			if (k().arrItemBag[i] != null && k().arrItemBag[i].template.type == 8)
			{
				k().arrItemBag[i] = null;
			}
		}
		Npc.RefreshTaskNpc();
	}

	/// <summary>
	/// The ICounter getters give the screen position, then the fixed values 24 (third) and 32
	/// (fourth), whatever the character's state.
	/// </summary>
	public int GetFirst()
	{
		return this.ScreenX;
	}

	public int GetSecond()
	{
		return this.ScreenY;
	}

	public int GetFourth()
	{
		return 32;
	}

	public int GetThird()
	{
		return 24;
	}

	/// <summary>
	/// After this call at most one of mob, NPC, character or item focus is set. The NPC focus is
	/// always cleared through ClearNpcFocus first. An object of any other type leaves focus
	/// unchanged, but ForceRefresh is still set.
	/// </summary>
	public void SetFocus(object target)
	{
		if (target is Mob)
		{
			this.mobFocus = (Mob)target;
			this.ClearNpcFocus();
			this.charFocus = null;
			this.itemFocus = null;
		}
		else if (target is Npc)
		{
			k().mobFocus = null;
			k().ClearNpcFocus();
			k().npcFocus = (Npc)target;
			k().charFocus = null;
			k().itemFocus = null;
		}
		else if (target is PlayerCharacter)
		{
			k().mobFocus = null;
			k().ClearNpcFocus();
			k().charFocus = (PlayerCharacter)target;
			k().itemFocus = null;
		}
		else if (target is ItemDrop)
		{
			k().mobFocus = null;
			k().ClearNpcFocus();
			k().charFocus = null;
			k().itemFocus = (ItemDrop)target;
		}
		PlayerCharacter.ForceRefresh = true;
	}

	/// <summary>
	/// Increment, OnLeaveMap and IsEmpty do nothing beyond meeting ICounter, and IsEmpty always
	/// reports false.
	/// </summary>
	public void Increment()
	{
	}

	public void OnLeaveMap()
	{
	}

	public bool IsEmpty()
	{
		return false;
	}

	public bool HasFocus()
	{
		// Any mob focus counts as focus, but a character focus counts only while CanAttack accepts
		// it.
		return this.mobFocus != null || (this.charFocus != null && this.CanAttack(this.charFocus));
	}

	/// <summary>
	/// Nothing is drawn on low graphics. Kind 1 adds effect 19 at level 9 or above. Kind 2 is
	/// skipped for a self character with isMonkey set to 1; otherwise it adds effect 22 on every
	/// fifth frame while isNhapThe is set. Kind 3 needs level 9 or above and BottomY no more than 5
	/// below ScreenY.
	/// </summary>
	public void DrawOverhead(int kind)
	{
		if (!UiManager.isLowGraphics)
		{
			if (kind == 1)
			{
				if (this.clevel >= 9)
				{
					MapEffects.Add(new Effect(19, this.ScreenX - 5, this.ScreenY + 20, 2, 1, -1));
					return;
				}
			}
			else if (kind == 2)
			{
				if (this.IsSelf && this.isMonkey == 1)
				{
					return;
				}
				if (this.isNhapThe && UiManager.frameCount % 5 == 0)
				{
					MapEffects.Add(new Effect(22, this.ScreenX - 5, this.ScreenY + 35, 2, 1, -1));
					return;
				}
			}
			else if (kind == 3 && this.clevel >= 9)
			{
				if (this.BottomY - this.ScreenY > 5)
				{
					return;
				}
				MapEffects.Add(new Effect(19, this.ScreenX - 5, this.BottomY + 20, 2, 1, -1));
			}
		}
	}

	/// <summary>
	/// The result is true if any zone has the flag. It is false when at least one non-null zone
	/// exists and none match. It is true when the list is empty or holds only nulls. For example,
	/// zones with flags 1 and 2 give false for flag 3.
	/// </summary>
	public bool HasZoneFlag(sbyte flag)
	{
		bool result = true;
		for (int i = 0; i < WorldScene.ZoneInfoList.c(); i++)
		{
			ZoneInfo zone = (ZoneInfo)WorldScene.ZoneInfoList.Get(i);
			if (zone != null)
			{
				if (zone.cflag == flag)
				{
					return true;
				}
				result = false;
			}
		}
		return result;
	}

	/// <summary>
	/// Flags 0 and -1 draw nothing. Facing 1 draws 10 px left with transform 2. The flag bobs only
	/// in the upper half of a 20-frame cycle: at frame 13 the offset is 13%4/2 = 0, and at frame 15
	/// it is 3/2 = 1.
	/// </summary>
	private void DrawFlag(Canvas canvas)
	{
		if (this.cdir == 1)
		{
			if (this.cFlag != 0 && this.cFlag != -1)
			{
				SmallImages.Draw(canvas, this.flagImage, this.ScreenX - 10, this.ScreenY - this.HeightOffset - (this.IsSelf ? 30 : 30) + ((UiManager.frameCount % 20 <= 10) ? 0 : (UiManager.frameCount % 4 / 2)), 2, 0);
			}
		}
		else if (this.cFlag != 0 && this.cFlag != -1)
		{
			SmallImages.Draw(canvas, this.flagImage, this.ScreenX, this.ScreenY - this.HeightOffset - (this.IsSelf ? 30 : 30) + ((UiManager.frameCount % 20 <= 10) ? 0 : (UiManager.frameCount % 4 / 2)), 0, 0);
		}
	}

	public void ReleaseHold()
	{
		// While holder is set, only holder is cleared and holdEffID is kept; otherwise holdEffID
		// is zeroed. Either way avz and awa are cleared.
		if (this.holder)
		{
			this.holder = false;
		}
		else
		{
			this.holdEffID = 0;
		}
		this.avz = null;
		this.awa = null;
	}

	public void ClearProtect()
	{
		this.protectEff = false;
		this.protectEffect = null;
	}

	public void ClearBlind()
	{
		this.blindEff = false;
	}

	/// <summary>
	/// Unlike ReleaseHold, every hold, protect, blind and sleep field is cleared here without
	/// conditions.
	/// </summary>
	public void ClearHoldState()
	{
		this.holdEffID = 0;
		if (this.holder)
		{
			this.holder = false;
		}
		if (this.protectEff)
		{
			this.protectEff = false;
		}
		this.protectEffect = null;
		this.avz = null;
		this.awa = null;
		this.blindEff = false;
		this.sleepEff = false;
	}

	public void SetMoveState(short x, short y, sbyte type)
	{
		this.isMovingToTarget = true;
		this.moveTargetX = x;
		this.moveTargetY = y;
		this.moveType = type;
		// moveTicks restarts at 0 for every new target. For the local character, both panels are
		// refreshed if they exist.
		this.moveTicks = 0;
		if (this.IsSelf)
		{
			if (UiManager.bny != null)
			{
				UiManager.bny.Refresh();
			}
			if (UiManager.secondPanel != null)
			{
				UiManager.secondPanel.Refresh();
			}
		}
	}

	public void ClearSaoEffect()
	{
		this.SaoActive = false;
	}

	public void ClearFusion()
	{
		this.isFusion = false;
		PlayerCharacter.FusionReady = false;
		this.tFusion = 0;
	}

	/// <summary>
	/// Types 4 and 5 send a fusion request, for self only, and show effect 34; type 6 shows effect
	/// 38. Every type sets isFusion, and only type 1 leaves isNhapThe false. DrawOverhead kind 2
	/// reads isNhapThe.
	/// </summary>
	public void StartFusion(sbyte type)
	{
		this.tFusion = 0;
		if (type == 4 || type == 5)
		{
			if (this.IsSelf)
			{
				Network.GetInstance().StartFusion(type);
			}
			MapEffects.Add(new Effect(34, this.ScreenX, this.ScreenY + 12, 2, 1, -1));
		}
		if (type == 6)
		{
			MapEffects.Add(new Effect(38, this.ScreenX, this.ScreenY + 12, 2, 1, -1));
		}
		if (this.IsSelf)
		{
			// For self, bny is closed if shown and the static FusionReady is set; ClearFusion
			// resets that flag.
			UiManager.bny.CloseIfShown();
			PlayerCharacter.FusionReady = true;
		}
		this.isFusion = true;
		if (type == 1)
		{
			this.isNhapThe = false;
			return;
		}
		this.isNhapThe = true;
	}

	public void ClearSleep()
	{
		this.sleepEff = false;
	}

	/// <summary>
	/// The current head, body, leg and bag are saved into the temp fields for RestoreEquipment to
	/// bring back later.
	/// </summary>
	public void HudPanel()
	{
		this.headTemp = this.head;
		this.bodyTemp = this.body;
		this.legTemp = this.LegId;
		this.bagTemp = this.BagId;
	}

	public void SetEquipment(int headId, int bodyId, int legId, int bagId)
	{
		// A value of -1 keeps the current part, so callers can change a single slot.
		if (headId != -1)
		{
			this.head = headId;
		}
		if (bodyId != -1)
		{
			this.body = bodyId;
		}
		if (legId != -1)
		{
			this.LegId = legId;
		}
		if (bagId != -1)
		{
			this.BagId = bagId;
		}
	}

	/// <summary>
	/// Each temp field that is not -1 is copied back and reset to -1, so a second call without a
	/// new snapshot changes nothing.
	/// </summary>
	public void RestoreEquipment()
	{
		if (this.headTemp != -1)
		{
			this.head = this.headTemp;
			this.headTemp = -1;
		}
		if (this.bodyTemp != -1)
		{
			this.body = this.bodyTemp;
			this.bodyTemp = -1;
		}
		if (this.legTemp != -1)
		{
			this.LegId = this.legTemp;
			this.legTemp = -1;
		}
		if (this.bagTemp != -1)
		{
			this.BagId = this.bagTemp;
			this.bagTemp = -1;
		}
	}

	/// <summary>
	/// The search is linear and returns the first effect with that effId, or null if none has it.
	/// </summary>
	public Effect FindEffect(int effId)
	{
		for (int i = 0; i < this.vEffChar.c(); i++)
		{
			Effect effect = (Effect)this.vEffChar.Get(i);
			if (effect.effId == effId)
			{
				return effect;
			}
		}
		return null;
	}

	public void AddEffect(Effect effect)
	{
		// An earlier entry with the same effId is removed first, and the new effect goes to the
		// end of the list.
		this.RemoveEffect(0, effect.effId);
		this.vEffChar.Add(effect);
	}

	/// <summary>
	/// An idBegin of -1 clears all effects. Any other idBegin is ignored, and only the first effect
	/// whose id equals idEnd is removed.
	/// </summary>
	public void RemoveEffect(int idBegin, int idEnd)
	{
		if (idBegin == -1)
		{
			this.vEffChar.Clear();
		}
		else if (this.FindEffect(idEnd) != null)
		{
			this.vEffChar.Remove(this.FindEffect(idEnd));
		}
	}

	public void DrawLayerZero(Canvas canvas)
	{
		for (int i = 0; i < this.vEffChar.c(); i++)
		{
			Effect effect = (Effect)this.vEffChar.Get(i);
			// Standing effects (isStand nonzero) always draw. Other effects draw only while the
			// status is 1 or 6. DrawLayerOne applies the same rule to layer 1.
			if (effect.layer == 0 && (effect.isStand != 0 || this.statusMe == 1 || this.statusMe == 6))
			{
				effect.Draw(canvas);
			}
		}
	}

	public void DrawLayerOne(Canvas canvas)
	{
		for (int i = 0; i < this.vEffChar.c(); i++)
		{
			Effect effect = (Effect)this.vEffChar.Get(i);
			if (effect.layer == 1 && (effect.isStand != 0 || this.statusMe == 1 || this.statusMe == 6))
			{
				effect.Draw(canvas);
			}
		}
	}

	public void UpdateEffects()
	{
		for (int i = 0; i < this.vEffChar.c(); i++)
		{
			Effect effect = (Effect)this.vEffChar.Get(i);
			// Every effect is updated in list order; nothing is removed here.
			effect.Update();
		}
	}

	public int GetTotalGold()
	{
		// Both fields are int, so the total is an int sum of the two.
		return this.luong + this.luongKhoa;
	}

	public void UpdateMonkeyFrames()
	{
		// Only head 934 animates. Once frameTickCount passes monkeyOverlayNextTime, the frame
		// advances on each call. After the last frame it wraps to 0 and waits 2000 to 3500 ticks,
		// then picks blank or play frames depending on whether RandomBelow(2) returns 0. Before
		// that time the frame is held at 0.
		if (this.head == 934)
		{
			if (UiManager.frameTickCount - this.monkeyOverlayNextTime > 0L)
			{
				this.monkeyOverlayFrame++;
				if (this.monkeyOverlayFrame > this.monkeyOverlayFrames.Length - 1)
				{
					this.monkeyOverlayFrame = 0;
					this.monkeyOverlayNextTime = UiManager.frameTickCount + Logger.RandomRange(2000, 3500);
					this.monkeyOverlayFrames = this.blankOverlayFrames;
					if (Logger.RandomBelow(2) == 0)
					{
						this.monkeyOverlayFrames = this.playOverlayFrames;
					}
				}
			}
			else
			{
				this.monkeyOverlayFrame = 0;
			}
		}
	}

	private void DrawMonkeyOverlay(Canvas canvas, int x, int y, int dir, int sp)
	{
		if (this.head != 934)
		{
			return;
		}
		if (this.statusMe != 1 && this.statusMe != 6)
		{
			return;
		}
		// When AuraSprite is not loaded yet, the first call only loads it and returns, so drawing
		// starts on the next call.
		if (PlayerCharacter.AuraSprite == null || PlayerCharacter.AuraSprite.imgFrame == null)
		{
			PlayerCharacter.AuraSprite = new AnimationSprite(Clock.LoadImage(StringDecoder.DecodeWithExpiry("¢G£b¤p¥¤", 60074)), 14, 10);
			return;
		}
		// A frame entry of -1 means nothing is drawn at that step.
		if (this.monkeyOverlayFrames[this.monkeyOverlayFrame] == -1)
		{
			return;
		}
		int offsetX = 8;
		int offsetY = 15;
		if (dir == 2)
		{
			// The overlay sits 8 right and 15 down, and is mirrored to 8 left when dir is 2.
			offsetX = -8;
		}
		PlayerCharacter.AuraSprite.DrawFrame(this.monkeyOverlayFrames[this.monkeyOverlayFrame], x + offsetX, y + offsetY, dir, sp, canvas);
	}

	public bool IsMonkeyForm(int idHead)
	{
		for (int i = 0; i < PlayerCharacter.MonkeyFrames.Length; i++)
		{
			// The first element of each MonkeyFrames row is the head id that selects that row.
			if (PlayerCharacter.MonkeyFrames[i][0] == idHead)
			{
				return true;
			}
		}
		return false;
	}

	private void UpdateMonkeyTick()
	{
		if (this.IsMonkeyForm(this.head))
		{
			this.monkeyTick++;
			// monkeyTick counts up each call while the head is a monkey form, and wraps to 0 after
			// 10000. Any other head resets it.
			if (this.monkeyTick > 10000)
			{
				this.monkeyTick = 0;
			}
		}
		else
		{
			this.monkeyTick = 0;
		}
	}

	private int GetMonkeyFrame(int rid)
	{
		for (int i = 0; i < PlayerCharacter.MonkeyFrames.Length; i++)
		{
			if (PlayerCharacter.MonkeyFrames[i][0] == rid)
			{
				// Each entry is shown for four ticks, and the row's key is its own frame 0. For
				// example, with a row length of 3 and monkeyTick 9, the index is 9/4%3 = 2. An
				// unknown rid is returned unchanged.
				return PlayerCharacter.MonkeyFrames[i][this.monkeyTick / 4 % PlayerCharacter.MonkeyFrames[i].Length];
			}
		}
		return rid;
	}

	public void DrawAuraEffect(Canvas canvas)
	{
		// When AuraEnabled is off, the local character's aura is hidden; other characters are
		// unaffected.
		if (this.IsSelf && !PlayerCharacter.AuraEnabled)
		{
			return;
		}
		if (this.idAuraEff <= -1)
		{
			return;
		}
		if (this.statusMe == 1 || this.statusMe == 6)
		{
			if (!UiManager.bny.isShow)
			{
				// The sprite path is built from auraPathPrefix, idAuraEff and a decoded suffix.
				// The sprite advances one frame every four frames, and is flipped with transform 2
				// unless cdir is 1.
				if (Clock.CurrentTimeMillis() - this.auraShowTime > 0L)
				{
					AnimationSprite sprite = Clock.GetAnimationSprite(string.Concat(new object[]
					{
						this.auraPathPrefix,
						this.idAuraEff,
						StringDecoder.DecodeWithExpiry("GJIENQPDIX", 60918)
					}));
					if (sprite != null)
					{
						sprite.DrawFrame(UiManager.frameCount / 4 % sprite.nFrame, this.ScreenX, this.ScreenY, (this.cdir != 1) ? 2 : 0, Canvas.anchorBottom | Canvas.anchorHCenter, canvas);
					}
				}
			}
		}
	}

	public void DrawAuraPulse(Canvas canvas)
	{
		if (this.IsSelf && !PlayerCharacter.AuraEnabled)
		{
			return;
		}
		if (this.idAuraEff <= -1)
		{
			return;
		}
		if (this.statusMe == 1 || this.statusMe == 6)
		{
			if (!UiManager.bny.isShow && !UiManager.isLowGraphics)
			{
				bool flag = false;
				// auraShowTime is set 1500 ms ahead of the last inactive call. After the character
				// becomes active, the first pulse fires past 500 ms and the second past 1000 ms,
				// each once. The sprite appears past 1500 ms.
				if (Clock.CurrentTimeMillis() - this.auraShowTime > -1000L && this.hasFirstAuraPulse)
				{
					flag = true;
					this.hasFirstAuraPulse = false;
				}
				if (Clock.CurrentTimeMillis() - this.auraShowTime > -500L && this.hasSecondAuraPulse)
				{
					flag = true;
					this.hasSecondAuraPulse = false;
				}
				if (flag)
				{
					// ScreenX - -8 is ScreenX + 8, so bo gets -1 at 8 px right and 1 at 8 px left.
					UiManager.GetEffectPlayer().bo(-1, this.ScreenX - -8, this.ScreenY);
					UiManager.GetEffectPlayer().bo(1, this.ScreenX - 8, this.ScreenY);
					this.DrawOverhead(1);
				}
				if (Clock.CurrentTimeMillis() - this.auraShowTime > 0L)
				{
					AnimationSprite sprite = Clock.GetAnimationSprite(string.Concat(new object[]
					{
						this.auraPathPrefix,
						this.idAuraEff,
						StringDecoder.DecodeWithExpiry("GJIENQPDIX", 61898)
					}));
					if (sprite != null)
					{
						sprite.DrawFrame(UiManager.frameCount / 4 % sprite.nFrame, this.ScreenX, this.ScreenY + 2, (this.cdir != 1) ? 2 : 0, Canvas.anchorBottom | Canvas.anchorHCenter, canvas);
					}
				}
			}
		}
		else
		{
			// While the status is not 1 or 6, both pulses are re-armed and the show time keeps
			// moving ahead, so the sequence restarts on each return to an active status.
			this.auraShowTime = Clock.CurrentTimeMillis() + 1500L;
			this.hasFirstAuraPulse = true;
			this.hasSecondAuraPulse = true;
		}
	}
}
