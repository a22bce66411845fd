/// <summary>
/// The game scene's sound manager.
/// </summary>
public class GameSoundManager : SoundManager
{
}
