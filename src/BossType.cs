/// <summary>
/// Boss kinds; DataManager keys each boss's BossData by this value.
/// </summary>
public enum BossType
{
	None,
	Smoke,
	Iron,
	Time,
	General
}
