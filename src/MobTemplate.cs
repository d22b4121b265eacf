/// <summary>
/// Shared data for one mob kind; Mob reads its speed and its data.
/// </summary>
public class MobTemplate
{
	public int mobTemplateId;

	public int type;

	public string name;

	public int hp;

	public int rangeMove;

	public int speed;

	public int dartType;

	public EffectData data;
}
