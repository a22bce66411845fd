/// <summary>
/// A level's mode; LevelBossData returns its casual hit points only for Casual.
/// </summary>
public enum LevelMode
{
	Casual,
	Competitive
}
