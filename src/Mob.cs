/// <summary>
/// A monster on the map with position, health and status flags. The constructor takes width and
/// height from its template and creates the template's data on first use. AttackCharacter and
/// AttackMob set a target and add the mob to the shared attackingMobs list. Update, once a frame,
/// moves the mob toward its target, its owner or its start point, and ends the attack when it is
/// reached or time runs out. StartDying plays a short fall before status 0, which Update, Paint and
/// IsEmpty treat as gone.
/// </summary>
public class Mob : ICounter
{
	public static MobTemplate[] templates;

	public static EffectList loadedTemplateIds = new EffectList();

	public static EffectList attackingMobs = new EffectList();

	public int mobId;

	public int templateId;

	public int sys;

	public int hp;

	public int maxHp;

	public int levelBoss;

	public int typeSuperEff;

	public int status;

	public int dir = 1;

	public bool isDisable;

	public bool isDontMove;

	public bool isFire;

	public bool isIce;

	public bool isWind;

	public bool isBoss;

	public bool isMobMe;

	public bool isFreez;

	public bool isBusyAttackSomeOne;

	public bool injureThenDie;

	public int x;

	public int y;

	public int width;

	public int height;

	public int xFirst;

	public int yFirst;

	public int xSd;

	public int ySd;

	public int seconds;

	public long last;

	public long cur;

	public int dame;

	public int dameMp;

	public int smallID;

	public int cmx;

	public int cmy;

	private PlayerCharacter charTarget;

	private Mob mobTarget;

	private int tick;

	private bool back;

	public Mob()
	{
	}

	public Mob(int mobId, bool isDisable, bool isDontMove, bool isFire, bool isIce, bool isWind, int templateId, int sys, int hp, sbyte level, int maxHp, short x, short y, sbyte status, sbyte levelBoss)
	{
		this.mobId = mobId;
		this.isDisable = isDisable;
		this.isDontMove = isDontMove;
		this.isFire = isFire;
		this.isIce = isIce;
		this.isWind = isWind;
		this.templateId = templateId;
		this.sys = sys;
		this.hp = hp;
		this.maxHp = maxHp;
		// The spawn point is kept in xFirst and yFirst so the mob can walk back to it.
		this.x = this.xFirst = x;
		this.y = this.yFirst = y;
		this.status = status;
		this.levelBoss = levelBoss;
		MobTemplate template = this.Template();
		if (template != null)
		{
			// The first mob of a template creates its data and records the template id as a
			// string, the form IsTemplateOnMap parses.
			if (template.data == null)
			{
				template.data = new EffectData();
				loadedTemplateIds.Add(templateId + string.Empty);
			}
			this.width = template.data.width;
			this.height = template.data.height;
		}
	}

	private MobTemplate Template()
	{
		// A missing array or an id past its end gives null, and callers then skip sizing and
		// painting.
		return (templates != null && this.templateId < templates.Length) ? templates[this.templateId] : null;
	}

	public static bool IsTemplateOnMap(string templateId)
	{
		int id = int.Parse(templateId);
		for (int i = 0; i < WorldScene.MobList.c(); i++)
		{
			if (((Mob)WorldScene.MobList.Get(i)).templateId == id)
			{
				return true;
			}
		}
		return false;
	}

	public void AttackCharacter(PlayerCharacter target)
	{
		this.charTarget = target;
		this.mobTarget = null;
		this.isBusyAttackSomeOne = true;
		this.tick = 0;
		attackingMobs.Add(this);
	}

	public void AttackMob(Mob target)
	{
		this.mobTarget = target;
		this.charTarget = null;
		// With a null target the mob is not marked busy and is not added to attackingMobs.
		this.isBusyAttackSomeOne = target != null;
		this.tick = 0;
		if (target != null)
		{
			attackingMobs.Add(this);
		}
	}

	public void StartDying()
	{
		this.hp = 0;
		this.injureThenDie = true;
		this.tick = 0;
		// EndAttack sets back, but Update checks injureThenDie first, so the fall still runs
		// before any walk home.
		this.EndAttack();
	}

	public void ResetState()
	{
		this.EndAttack();
		this.back = false;
		this.injureThenDie = false;
		this.isFreez = false;
		this.status = 4;
	}

	public void MoveHomeTo(short x)
	{
		this.xFirst = x;
		this.back = true;
	}

	public void ReturnToStart()
	{
		this.EndAttack();
		this.x = this.xFirst;
		this.y = this.yFirst;
	}

	private void EndAttack()
	{
		this.charTarget = null;
		this.mobTarget = null;
		this.isBusyAttackSomeOne = false;
		this.back = true;
		attackingMobs.Remove(this);
	}

	public void Update()
	{
		if (this.status == 0)
		{
			return;
		}
		if (this.injureThenDie)
		{
			this.y += 2;
			// The dying fall moves the mob 2 pixels down per frame for 11 frames, 22 pixels in
			// all, and then sets status to 0.
			if (++this.tick > 10)
			{
				this.injureThenDie = false;
				this.status = 0;
			}
			return;
		}
		if (this.isFreez)
		{
			this.cur = Clock.CurrentTimeMillis();
			// A freeze lasts seconds * 1000 ms after last; until then the mob does nothing.
			if (this.cur - this.last < this.seconds * 1000L)
			{
				return;
			}
			this.isFreez = false;
		}
		int tx;
		int ty;
		if (this.charTarget != null)
		{
			tx = this.charTarget.ScreenX;
			ty = this.charTarget.ScreenY;
		}
		else if (this.mobTarget != null)
		{
			tx = this.mobTarget.x;
			ty = this.mobTarget.y;
		}
		else if (this.isMobMe)
		{
			// For a mob owned by a player, mobId holds the owner's character id, and the mob
			// hovers 40 pixels above that character; with no owner found it stays still.
			PlayerCharacter owner = (this.mobId == PlayerCharacter.k().charID) ? PlayerCharacter.k() : WorldScene.FindCharacterById(this.mobId);
			if (owner == null)
			{
				return;
			}
			tx = owner.ScreenX;
			ty = owner.ScreenY - 40;
		}
		else if (this.back)
		{
			tx = this.xFirst;
			ty = this.yFirst;
		}
		else
		{
			return;
		}
		MobTemplate template = this.Template();
		// A template speed of 0 or less, or no template at all, falls back to 2 pixels per frame.
		int speed = (template != null && template.speed > 0) ? template.speed : 2;
		if (!this.isDontMove && !this.isDisable && !this.isIce)
		{
			// Each axis moves at most speed pixels per frame: with speed 2 and 7 pixels to go, x
			// gains 2.
			this.x += System.Math.Clamp(tx - this.x, -speed, speed);
			this.y += System.Math.Clamp(ty - this.y, -speed, speed);
		}
		if (tx != this.x)
		{
			this.dir = (tx > this.x) ? 1 : -1;
		}
		// The attack lands once the mob is within 24 pixels on both axes, or when tick passes 20
		// while it is still out of range, whichever comes first. Only a character target takes
		// damage.
		if (this.isBusyAttackSomeOne && ((Logger.Abs(tx - this.x) <= 24 && Logger.Abs(ty - this.y) <= 24) || ++this.tick > 20))
		{
			if (this.charTarget != null)
			{
				this.charTarget.TakeDamage(this.dame, this.dameMp, false, true);
			}
			this.EndAttack();
		}
		else if (this.x == tx && this.y == ty)
		{
			// Reaching the target point while not attacking ends a walk home.
			this.back = false;
		}
	}

	public void Paint(Canvas canvas)
	{
		MobTemplate template = this.Template();
		if (this.status != 0 && template != null && template.data != null)
		{
			canvas.DrawImage(template.data.img, this.x, this.y, AnchorFlags.BottomHCenter);
		}
	}

	public int GetFirst()
	{
		return this.x;
	}

	public int GetSecond()
	{
		return this.y;
	}

	public int GetThird()
	{
		return this.width;
	}

	public int GetFourth()
	{
		return this.height;
	}

	public void Increment()
	{
	}

	public bool IsEmpty()
	{
		return this.status == 0;
	}
}
