using System;

public static class Booster
{
	/// <summary>
	/// The BoosterType of that name; None for an unknown name or null.
	/// </summary>
	public static BoosterType GetType(string type)
	{
		BoosterType boosterType;
		return Enum.TryParse(type, out boosterType) ? boosterType : BoosterType.None;
	}
}
