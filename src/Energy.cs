public static class Energy
{
	/// <summary>
	/// Splits an energy count in bars into whole energies (major) and the bars left over (minor).
	/// </summary>
	public static void GetEnergyCounts(int energy, out int major, out int minor)
	{
		int energyUnit = DataManager.Instance.basicSettings.energyUnit;
		major = energy / energyUnit;
		minor = energy % energyUnit;
	}
}
