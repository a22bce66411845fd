using System.Collections.Generic;

public class LevelStats
{
	/// <summary>
	/// Boss attacks in this level, by boss type.
	/// </summary>
	public Dictionary<BossType, int> bossAttacks = new Dictionary<BossType, int>();

	public void BossAttacked(BossType type)
	{
		int count;
		bossAttacks.TryGetValue(type, out count);
		bossAttacks[type] = count + 1;
	}
}
