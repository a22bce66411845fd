/// <summary>
/// Each value is the number of energies its pack holds.
/// </summary>
public enum EnergyPack
{
	SmallEnergyPack = 1,
	MediumEnergyPack = 5,
	LargeEnergyPack = 10
}
