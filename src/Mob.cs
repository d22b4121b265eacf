public class Mob : ICounter
{
	public static MobTemplate[] bco;

	public static EffectList ao = new EffectList();

	public static EffectList ap = new EffectList();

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

	public int bcr;

	public int bcs;

	public int bct;

	public int bcu;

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
		this.bcr = this.xFirst = x;
		this.bcs = this.yFirst = y;
		this.status = status;
		this.levelBoss = levelBoss;
		MobTemplate template = this.Template();
		if (template != null)
		{
			if (template.data == null)
			{
				template.data = new ba();
				ao.Add(templateId + string.Empty);
			}
			this.bct = template.data.width;
			this.bcu = template.data.height;
		}
	}

	private MobTemplate Template()
	{
		return (bco != null && this.templateId < bco.Length) ? bco[this.templateId] : null;
	}

	public static bool e(string templateId)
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

	public void q(PlayerCharacter target)
	{
		this.charTarget = target;
		this.mobTarget = null;
		this.isBusyAttackSomeOne = true;
		this.tick = 0;
		ap.Add(this);
	}

	public void ae(Mob target)
	{
		this.mobTarget = target;
		this.charTarget = null;
		this.isBusyAttackSomeOne = target != null;
		this.tick = 0;
		if (target != null)
		{
			ap.Add(this);
		}
	}

	public void ad()
	{
		this.hp = 0;
		this.injureThenDie = true;
		this.tick = 0;
		this.EndAttack();
	}

	public void b()
	{
		this.EndAttack();
		this.back = false;
		this.injureThenDie = false;
		this.isFreez = false;
		this.status = 4;
	}

	public void c(short x)
	{
		this.xFirst = x;
		this.back = true;
	}

	public void d()
	{
		this.EndAttack();
		this.bcr = this.xFirst;
		this.bcs = this.yFirst;
	}

	private void EndAttack()
	{
		this.charTarget = null;
		this.mobTarget = null;
		this.isBusyAttackSomeOne = false;
		this.back = true;
		ap.Remove(this);
	}

	public void fe()
	{
		if (this.status == 0)
		{
			return;
		}
		if (this.injureThenDie)
		{
			this.bcs += 2;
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
			tx = this.mobTarget.bcr;
			ty = this.mobTarget.bcs;
		}
		else if (this.isMobMe)
		{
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
		int speed = (template != null && template.speed > 0) ? template.speed : 2;
		if (!this.isDontMove && !this.isDisable && !this.isIce)
		{
			this.bcr += System.Math.Clamp(tx - this.bcr, -speed, speed);
			this.bcs += System.Math.Clamp(ty - this.bcs, -speed, speed);
		}
		if (tx != this.bcr)
		{
			this.dir = (tx > this.bcr) ? 1 : -1;
		}
		if (this.isBusyAttackSomeOne && ((Logger.Abs(tx - this.bcr) <= 24 && Logger.Abs(ty - this.bcs) <= 24) || ++this.tick > 20))
		{
			if (this.charTarget != null)
			{
				this.charTarget.dl(this.dame, this.dameMp, false, true);
			}
			this.EndAttack();
		}
		else if (this.bcr == tx && this.bcs == ty)
		{
			this.back = false;
		}
	}

	public void ff(Canvas a)
	{
		MobTemplate template = this.Template();
		if (this.status != 0 && template != null && template.data != null)
		{
			a.DrawImage(template.data.img, this.bcr, this.bcs, fx.d);
		}
	}

	public int GetFirst()
	{
		return this.bcr;
	}

	public int GetSecond()
	{
		return this.bcs;
	}

	public int GetThird()
	{
		return this.bct;
	}

	public int GetFourth()
	{
		return this.bcu;
	}

	public void Increment()
	{
	}

	public bool IsEmpty()
	{
		return this.status == 0;
	}
}
