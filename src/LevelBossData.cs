/// <summary>
/// A level's boss: its type, level and hit points for each mode (at most 100, as Boss clamps to 0-100).
/// </summary>
public class LevelBossData
{
	public BossType type;
	public int level;
	private float casualHitPoint;
	private float competitiveHitPoint;

	public LevelBossData(BossType type, int level, float casualHitPoint, float competitiveHitPoint)
	{
		this.type = type;
		this.level = level;
		this.casualHitPoint = casualHitPoint;
		this.competitiveHitPoint = competitiveHitPoint;
	}

	public float GetBossHp(LevelMode levelMode)
	{
		return levelMode == LevelMode.Casual ? casualHitPoint : competitiveHitPoint;
	}
}
