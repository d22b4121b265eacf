/*
 * Holds the state of one character, local or not, with static slots for the local character and
 * its pet that k() and GetMyPet create on first use. Update is the per-tick step: it counts down
 * timers, advances skill frames, ends freezes and charges, applies deferred and walking moves,
 * then applies velocity with gravity until the character lands. Paint layers head, body and leg
 * sprites between effect layers, and the smaller Paint methods draw shadow, HP bar and skill
 * visuals from the same fields.
 */
using System;

public partial class PlayerCharacter
{
	public static PlayerCharacter myChar;

	public static PlayerCharacter myPet;

	public static short[] aua;

	public static short[] aub;

	public static EffectList effectIcons = new EffectList();

	public static int auf;

	public static int[][][] auq = new int[][][] { new int[][] { new int[] { 0 } } };

	public static bool AuraEnabled = true;

	public static AnimationSprite AuraSprite;

	public static bool isChangingMap;

	public static bool isLoadingMap;

	public static bool FusionReady;

	public static bool ForceRefresh;

	public static int[][] MonkeyFrames = new int[0][];

	/// <summary>
	/// Frame lists indexed by skillPaintKind: kind 0 plays 5 frames, kind 1 plays 4.
	/// </summary>
	private static readonly int[][] SkillFrames = new int[][] { new int[] { 0, 1, 2, 3, 4 }, new int[] { 5, 6, 7, 8 } };

	/// <summary>
	/// Set by k() for the local character. It decides whether an expired freeze also unlocks
	/// movement and whether an invisible character is still drawn.
	/// </summary>
	public bool IsSelf;

	public int charID;

	public int clanID = -1;

	public string cName;

	public int cgender;

	public int clevel;

	public ClassTemplate nClass;

	public int ctaskId;

	public int role;

	public ClanInfo clan;

	public int ScreenX;

	public int ScreenY;

	public int cvx;

	/// <summary>
	/// Velocity added on each tick while it applies; cvy grows by 1 on each such tick.
	/// </summary>
	public int cvy;

	public int cdir = 1;

	/// <summary>
	/// Update applies velocity in states 3, 4 and 5 and turns 3 into 4 once cvy is no longer
	/// negative. On landing, 5 or 14 becomes 14 and any other state becomes 1.
	/// </summary>
	public int statusMe = 1;

	public int HeightOffset;

	public int xSd;

	/// <summary>
	/// xSd follows ScreenX on every tick, but BottomY only in states 1 and 14, so the shadow keeps
	/// its last such height during other states.
	/// </summary>
	public int BottomY;

	public int cxSend;

	public int cySend;

	public int cxFocus;

	public int cyFocus;

	public int WalkDestX;

	public int WalkDestY;

	/// <summary>
	/// Largest step per axis per tick in MoveToward; values below 1 act as 1.
	/// </summary>
	public int cspeed = 4;

	/// <summary>
	/// Deferred jump: element 0 counts ticks, and on reaching 3 the character snaps to elements 1
	/// and 2 and the array is dropped.
	/// </summary>
	public short[] moveFast;

	public MovePoint currentMovePoint;

	public MenuItem endMovePointCommand;

	public MenuItem cmdMenu;

	public long lastUpdateTime;

	public int delayFall;

	public int Hp;

	public int Mp;

	public int cHPFull;

	public int cMPFull;

	public int cHPGoc;

	public int cMPGoc;

	/// <summary>
	/// When 0 or above, the next TakeDamage sets Hp to this instead of subtracting; -1 means
	/// nothing is pending.
	/// </summary>
	public int cHPNew = -1;

	public int cHPShow;

	public int dHP;

	public int damHP;

	public bool isCrit;

	public bool isMob;

	public bool IsDead;

	public bool meDead;

	public int cDamGoc;

	public int cDamFull;

	public int cDefGoc;

	public int cDefull;

	public int cCriticalGoc;

	public int cCriticalFull;

	public int cStamina;

	public int cMaxStamina;

	public long cPower;

	public long cTiemNang;

	public string currStrLevel;

	public string[] strLevel;

	public int cNangdong;

	public int expForOneAdd;

	public int damFrom1000TiemNang;

	public int hpFrom1000TiemNang;

	public int mpFrom1000TiemNang;

	public int eff5BuffHp;

	public int eff5BuffMp;

	public int xu;

	public int xuInBox;

	public int luong;

	public int luongKhoa;

	public int yen;

	public int cPk;

	public int cTypePk;

	public int cFlag;

	public int flagImage;

	public int killCharId = -9999;

	public int testCharId = -9999;

	public int countKill;

	public int countKillMax;

	public int head = -1;

	public int body = -1;

	public int LegId = -1;

	public int BagId = -1;

	public int headTemp = -1;

	public int bodyTemp = -1;

	public int legTemp = -1;

	public int bagTemp = -1;

	public ItemSlot[] arrItemBag;

	public ItemSlot[] arrItemBody;

	public ItemSlot[] arrItemBox;

	public ItemSlot[][] arrItemShop;

	public Achievement[] arrArchive;

	public Skill[] arrPetSkill;

	public sbyte petStatus;

	public bool havePet;

	public Mob petFollow;

	public TaskData taskMaint;

	public EffectList taskOrders = new EffectList();

	public Skill myskill;

	public EffectList vSkill = new EffectList();

	public EffectList vSkillFight = new EffectList();

	public short skillTemplateId;

	public short[][] imgSpeacialSkill;

	public string[][] infoSpeacialSkill;

	public Skill skillPaint;

	public Skill skillPaintRandomPaint;

	/// <summary>
	/// Index into GetSkillFrames, advanced by Update until it passes the last frame.
	/// </summary>
	public int indexSkill;

	private int skillPaintKind;

	public int SkillCharge;

	public bool isCharge;

	public bool isFlyAndCharge;

	public bool isStandAndCharge;

	public bool isUseSkillAfterCharge;

	/// <summary>
	/// Charge timeout in milliseconds, measured from last; 0 turns the check off, and StopCharge
	/// resets it.
	/// </summary>
	public int seconds;

	public long last;

	public bool isFreez;

	public int freezSeconds;

	public long lastFreez;

	public long currFreez;

	public bool isLockMove;

	public Mob mobFocus;

	public Npc npcFocus;

	public PlayerCharacter charFocus;

	public ItemDrop itemFocus;

	public EffectList focus = new EffectList();

	public short menuSelect;

	public Mob[] attMobs;

	public PlayerCharacter[] attChars;

	public Mob mobMe;

	public int tMobMeBorn;

	public EffectList vEff = new EffectList();

	public EffectList vEffChar = new EffectList();

	public ChatEntry chatInfo;

	private int chatTicks;

	public int isMonkey;

	public bool isWaitMonkey;

	public bool isMask;

	public bool isNhapThe;

	public bool isFusion;

	public int tFusion;

	public bool isMabuHold;

	public bool isShadown;

	public bool isTeleport;

	public bool isUsePlane;

	public bool isInvisiblez;

	public bool isCopy;

	public bool isFlyUp;

	public bool isHaveMount;

	public bool isMountVip;

	public bool isEventMount;

	public bool isSpeacialMount;

	public int idMount;

	public int idAuraEff = -1;

	public string auraPathPrefix;

	public long auraShowTime;

	public bool hasFirstAuraPulse;

	public bool hasSecondAuraPulse;

	public bool holder;

	public int holdEffID;

	public bool protectEff;

	public bool blindEff;

	public bool sleepEff;

	public bool SaoActive;

	public Effect protectEffect;

	public Effect avz;

	public Effect awa;

	public bool isMovingToTarget;

	public int moveTicks;

	public int moveTargetX;

	public int moveTargetY;

	public int moveType;

	public int monkeyOverlayFrame;

	public long monkeyOverlayNextTime;

	public int[] playOverlayFrames = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 };

	public int[] blankOverlayFrames = new int[] { -1 };

	public int[] monkeyOverlayFrames = new int[] { -1 };

	public int monkeyTick;

	public static PlayerCharacter k()
	{
		if (myChar == null)
		{
			myChar = new PlayerCharacter();
			myChar.IsSelf = true;
		}
		return myChar;
	}

	public static PlayerCharacter GetMyPet()
	{
		if (myPet == null)
		{
			myPet = new PlayerCharacter();
		}
		return myPet;
	}

	public static void ShowTaskUpdateEffect(bool next)
	{
		MapEffects.Add(new Effect(next ? 19 : 22, k().ScreenX, k().ScreenY - 50, 2, 1, -1));
	}

	public static bool IsOnScreen(PlayerCharacter character)
	{
		// Horizontal test only, inclusive at both camera edges; ScreenY is not checked.
		return character.ScreenX >= WorldScene.CameraX && character.ScreenX <= WorldScene.CameraX + UiManager.screenWidth;
	}

	public bool IsOffScreen()
	{
		return !IsOnScreen(this);
	}

	public bool IsAttackableByMe()
	{
		return k().CanAttack(this);
	}

	/// <summary>
	/// Level counts the leading thresholds cPower reaches: thresholds 0, 100, 500 with power 250
	/// give 2, and no thresholds give 0. strLevel is then indexed by level, capped at its last
	/// entry.
	/// </summary>
	public void UpdateLevel()
	{
		this.clevel = 0;
		while (WorldScene.LevelPowerThresholds != null && this.clevel < WorldScene.LevelPowerThresholds.Length && this.cPower >= WorldScene.LevelPowerThresholds[this.clevel])
		{
			this.clevel++;
		}
		if (this.strLevel != null && this.strLevel.Length > 0)
		{
			this.currStrLevel = this.strLevel[Math.Min(this.clevel, this.strLevel.Length - 1)];
		}
	}

	public void ResetCharge()
	{
		this.StopCharge();
		this.SkillCharge = 0;
	}

	/// <summary>
	/// Sets both screen and send positions, drops the move point and sets state 4, so Update
	/// applies velocity from here.
	/// </summary>
	public void SetPosition(short x, short y)
	{
		this.ScreenX = this.cxSend = x;
		this.ScreenY = this.cySend = y;
		this.currentMovePoint = null;
		this.statusMe = 4;
	}

	public void BecomeInvisible()
	{
		this.isInvisiblez = true;
		this.currentMovePoint = null;
		this.cvx = 0;
	}

	public void BecomeVisible()
	{
		this.isInvisiblez = false;
		this.statusMe = 4;
	}

	public void ResetMonkeyOverlay()
	{
		this.monkeyOverlayFrame = 0;
		this.monkeyOverlayFrames = this.blankOverlayFrames;
	}

	public void SetDefaultHead()
	{
		this.head = WorldScene.NoticeBox.charId[this.cgender][0];
	}

	public void SetDefaultBody()
	{
		this.body = WorldScene.NoticeBox.charId[this.cgender][1];
	}

	public void SetDefaultLeg()
	{
		this.LegId = WorldScene.NoticeBox.charId[this.cgender][2];
	}

	/// <summary>
	/// Null skills are ignored; kind must be 0 or 1, because it indexes SkillFrames.
	/// </summary>
	public void StartSkillPaint(Skill skill, int kind)
	{
		if (skill == null)
		{
			return;
		}
		this.skillPaint = skill;
		this.skillPaintKind = kind;
		this.indexSkill = 0;
	}

	public void StopCharge()
	{
		this.isCharge = false;
		this.isFlyAndCharge = false;
		this.isStandAndCharge = false;
		this.isUseSkillAfterCharge = false;
		this.seconds = 0;
	}

	public void SetChargeMode(bool fly)
	{
		this.isFlyAndCharge = fly;
		this.isStandAndCharge = !fly;
	}

	public void ReleaseChargedSkill(Skill skill, int kind)
	{
		this.StopCharge();
		this.StartSkillPaint(skill, kind);
	}

	public int[] GetSkillFrames()
	{
		return (this.skillPaint == null) ? null : PlayerCharacter.SkillFrames[this.skillPaintKind];
	}

	public void cb(int x, int y, int n)
	{
		PacketSender.AddEffect(60, x, y, n);
	}

	public void SetCharging(bool charge)
	{
		this.isCharge = charge;
	}

	/// <summary>
	/// Picks the item with the smallest sum of x and y distances. Ties keep the earlier item, and
	/// an empty list leaves the focus unchanged.
	/// </summary>
	public void FocusNearestItem()
	{
		ItemDrop nearest = null;
		int best = int.MaxValue;
		for (int i = 0; i < WorldScene.ItemList.c(); i++)
		{
			ItemDrop item = (ItemDrop)WorldScene.ItemList.Get(i);
			int dist = Math.Abs(item.x - this.ScreenX) + Math.Abs(item.y - this.ScreenY);
			if (dist < best)
			{
				best = dist;
				nearest = item;
			}
		}
		if (nearest != null)
		{
			this.SetFocus(nearest);
		}
	}

	/// <summary>
	/// Fires only with a skill, a focus and coolDown milliseconds passed since the last use.
	/// Animation kind is 0 on a tile with flag 2 and 1 elsewhere, and a mob focus wins over a
	/// character focus.
	/// </summary>
	public void UseSkillOnFocus()
	{
		if (this.myskill != null && this.HasFocus() && Clock.CurrentTimeMillis() - this.myskill.lastTimeUseThisSkill >= this.myskill.coolDown)
		{
			this.myskill.lastTimeUseThisSkill = Clock.CurrentTimeMillis();
			this.StartSkillPaint(this.myskill, ((GameConfig.GetTileTypeAt(this.ScreenX, this.ScreenY) & 2) == 2) ? 0 : 1);
			if (this.mobFocus != null)
			{
				Network.GetInstance().AttackMob(this.myskill, this.mobFocus);
			}
			else
			{
				Network.GetInstance().AttackChar(this.myskill, this.charFocus);
			}
		}
	}

	public void ClearNpcFocus()
	{
		this.npcFocus = null;
	}

	/// <summary>
	/// A pending cHPNew replaces the subtraction and is consumed; otherwise Hp falls by damage,
	/// floored at 0, so 30 HP taking 50 gives 0. Any positive damage cancels skill animation and
	/// movement.
	/// </summary>
	public void TakeDamage(int damage, int mpDamage, bool crit, bool fromMob)
	{
		this.isCrit = crit;
		this.isMob = fromMob;
		this.damHP = damage;
		this.Hp = (this.cHPNew >= 0) ? this.cHPNew : Math.Max(0, this.Hp - damage);
		this.cHPNew = -1;
		this.Mp = Math.Max(0, this.Mp - mpDamage);
		if (damage > 0)
		{
			this.CancelSkillAndMove();
		}
		WorldScene.AddDamageText(string.Empty + (-damage), this.ScreenX, this.ScreenY - this.HeightOffset, 0, -2, crit ? ColorCodes.criticalDamageFont : ColorCodes.adn);
	}

	public void CancelSkillAndMove()
	{
		this.skillPaint = null;
		this.currentMovePoint = null;
	}

	public void ShowChat(string text)
	{
		this.chatInfo = new ChatEntry();
		this.chatInfo.chat = new string[] { text };
		this.chatInfo.playerId = this.charID;
		this.chatTicks = 100;
	}

	public void RemoveAllEffects()
	{
		this.RemoveEffect(-1, 0);
	}

	public TownPortal FindEntrancePortal()
	{
		return this.PortalHere(true);
	}

	public TownPortal FindOfflinePortal()
	{
		return this.PortalHere(false);
	}

	/// <summary>
	/// Returns the first portal of the requested kind whose inclusive box holds the position, or
	/// null.
	/// </summary>
	private TownPortal PortalHere(bool enter)
	{
		for (int i = 0; i < GameConfig.townPortals.c(); i++)
		{
			TownPortal p = (TownPortal)GameConfig.townPortals.Get(i);
			if ((enter ? p.isEnter : p.isOffline) && this.ScreenX >= p.minX && this.ScreenX <= p.maxX && this.ScreenY >= p.minY && this.ScreenY <= p.maxY)
			{
				return p;
			}
		}
		return null;
	}

	/// <summary>
	/// Timers and skill frames come first, then the deferred, target and move-point moves, then
	/// velocity and landing, and last the shadow anchors from the final position.
	/// </summary>
	public virtual void Update()
	{
		this.UpdateMonkeyTick();
		this.UpdateMonkeyFrames();
		this.UpdateEffects();
		if (this.chatInfo != null && --this.chatTicks <= 0)
		{
			this.chatInfo = null;
		}
		if (this.tMobMeBorn > 0)
		{
			this.tMobMeBorn--;
		}
		if (this.delayFall > 0)
		{
			this.delayFall--;
		}
		// For kind 1, indexSkill runs 1, 2, 3, and reaching 4 clears skillPaint.
		if (this.skillPaint != null && ++this.indexSkill >= this.GetSkillFrames().Length)
		{
			this.skillPaint = null;
		}
		this.currFreez = Clock.CurrentTimeMillis();
		// freezSeconds 2 keeps the freeze for 2000 ms; only the local character also unlocks
		// movement and the scene's freeze flag.
		if (this.isFreez && this.currFreez - this.lastFreez >= this.freezSeconds * 1000L)
		{
			this.isFreez = false;
			if (this.IsSelf)
			{
				this.isLockMove = false;
				WorldScene.GetInstance().isFreez = false;
			}
		}
		if (this.seconds > 0 && Clock.CurrentTimeMillis() - this.last >= this.seconds)
		{
			this.StopCharge();
		}
		if (this.moveFast != null && ++this.moveFast[0] >= 3)
		{
			this.ScreenX = this.moveFast[1];
			this.ScreenY = this.moveFast[2];
			this.moveFast = null;
		}
		if (this.isMovingToTarget && this.MoveToward(this.moveTargetX, this.moveTargetY))
		{
			this.isMovingToTarget = false;
		}
		if (this.isMovingToTarget)
		{
			this.moveTicks++;
		}
		// endMovePointCommand is cleared before Perform runs, so a command that sets a new one
		// keeps it.
		if (this.currentMovePoint != null && this.MoveToward(this.currentMovePoint.xEnd, this.currentMovePoint.yEnd))
		{
			this.currentMovePoint = null;
			MenuItem arrived = this.endMovePointCommand;
			this.endMovePointCommand = null;
			arrived?.Perform();
		}
		// Velocity applies unless teleporting, in states 3 to 5 or while either component is
		// nonzero.
		if (!this.isTeleport && (this.statusMe == 3 || this.statusMe == 4 || this.statusMe == 5 || this.cvx != 0 || this.cvy != 0))
		{
			this.ScreenX += this.cvx;
			this.ScreenY += this.cvy;
			this.cvy++;
			if (this.statusMe == 3 && this.cvy >= 0)
			{
				this.statusMe = 4;
			}
			// Landing needs downward speed and either a tile with flag 2 or the map's pixel
			// bottom. ScreenY is then rounded down to a TileSize multiple, so 75 with 24-pixel
			// tiles becomes 72.
			if (this.cvy > 0 && ((GameConfig.GetTileTypeAt(this.ScreenX, this.ScreenY) & 2) == 2 || this.ScreenY >= GameConfig.pixelHeight))
			{
				this.cvx = 0;
				this.cvy = 0;
				this.ScreenY -= this.ScreenY % GameConfig.TileSize;
				this.statusMe = (this.statusMe == 5 || this.statusMe == 14) ? 14 : 1;
			}
		}
		else if (this.statusMe == 1 && (GameConfig.GetTileTypeAt(this.ScreenX, this.ScreenY) & 2) != 2 && this.delayFall == 0 && !this.isMovingToTarget && this.currentMovePoint == null && this.ScreenY < GameConfig.pixelHeight)
		{
			// State 1 with no flag-2 tile here, no fall delay, no walk and a position above the
			// map bottom switches to 4, so the next tick applies gravity.
			this.statusMe = 4;
		}
		this.xSd = this.ScreenX;
		if (this.statusMe == 1 || this.statusMe == 14)
		{
			this.BottomY = this.ScreenY;
		}
	}

	/// <summary>
	/// Steps at most cspeed on each axis, faces the x direction of travel, sets state 1 and reports
	/// arrival: speed 4 from x 0 to 10 gives 4, 8, 10.
	/// </summary>
	private bool MoveToward(int x, int y)
	{
		int step = Math.Max(1, this.cspeed);
		int dx = Math.Max(-step, Math.Min(step, x - this.ScreenX));
		int dy = Math.Max(-step, Math.Min(step, y - this.ScreenY));
		if (dx != 0)
		{
			this.cdir = (dx > 0) ? 1 : -1;
		}
		this.ScreenX += dx;
		this.ScreenY += dy;
		this.statusMe = 1;
		return this.ScreenX == x && this.ScreenY == y;
	}

	/// <summary>
	/// Other characters are skipped while invisible, but the local one is still drawn. Sprites use
	/// transform 0 when cdir is 1 and 2 otherwise, with the head raised by HeightOffset.
	/// </summary>
	public virtual void Paint(Canvas g)
	{
		if (this.isInvisiblez && !this.IsSelf)
		{
			return;
		}
		int dir = (this.cdir == 1) ? 0 : 2;
		this.DrawLayerZero(g);
		this.DrawAuraEffect(g);
		if (this.head >= 0)
		{
			SmallImages.Draw(g, this.GetMonkeyFrame(this.head), this.ScreenX, this.ScreenY - this.HeightOffset, dir, 0);
		}
		if (this.body >= 0)
		{
			SmallImages.Draw(g, this.body, this.ScreenX, this.ScreenY, dir, 0);
		}
		if (this.LegId >= 0)
		{
			SmallImages.Draw(g, this.LegId, this.ScreenX, this.ScreenY, dir, 0);
		}
		this.DrawMonkeyOverlay(g, this.ScreenX, this.ScreenY, dir, 0);
		this.DrawFlag(g);
		this.DrawAuraPulse(g);
		this.DrawLayerOne(g);
	}

	public virtual void PaintShadow(Canvas g)
	{
		g.SetColor(0);
		g.FillRect(this.xSd - 8, this.BottomY - 1, 16, 3);
	}

	/// <summary>
	/// Width is 20 pixels at full HP, computed in long so 20 * Hp can't overflow int: 300 of 1200
	/// HP draws 5, and a zero maximum draws nothing.
	/// </summary>
	public void PaintHpBar(Canvas g, int x, int y)
	{
		g.SetColor(0);
		g.FillRect(x, y, 20, 3);
		g.SetColor(16711680);
		g.FillRect(x, y, (this.cHPFull <= 0) ? 0 : (int)(20L * this.Hp / this.cHPFull), 3);
	}

	public void PaintHoldMarker(Canvas g, int x, int y, int anchor)
	{
		g.SetColor(16711680);
		g.FillRect(x - 12, y - 40 + anchor, 24, 40);
	}

	public void PaintSkillFrame(Canvas g)
	{
		SmallImages.Draw(g, this.GetSkillFrames()[this.indexSkill], this.ScreenX, this.ScreenY, (this.cdir == 1) ? 0 : 2, 0);
	}

	/// <summary>
	/// Grows 2 pixels per frame from a width of 4, placed 10 pixels toward cdir.
	/// </summary>
	public void PaintSkillBar(Canvas g)
	{
		g.SetColor(16777215);
		g.FillRect(this.ScreenX + this.cdir * 10, this.ScreenY - 20, 4 + this.indexSkill * 2, 4);
	}
}
