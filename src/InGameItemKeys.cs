/// <summary>
/// Item keys are booster names, so Energy's key is "Energy".
/// </summary>
public static class InGameItemKeys
{
	public static string GetEnergyKey()
	{
		return GetBoosterKey(BoosterType.Energy);
	}

	public static string GetBoosterKey(BoosterType type)
	{
		return type.ToString();
	}
}
