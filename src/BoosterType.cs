/// <summary>
/// The in-game items; Energy is one of them, so its key is among these names.
/// </summary>
public enum BoosterType
{
	None,
	Energy,
	Bomb,
	Freeze,
	Hint
}
