/*
 * Static events tie the game's parts together: code subscribes to an On event, and the matching
 * method raises it for every handler. Each raiser checks for null first, so raising with no
 * handlers does nothing. DataManager raises InGameItemChanged on each item count change and
 * SoundStatusChanged when sound is set.
 */
using System;

/// <summary>
/// The game's events; each is raised by the static method of the same name less "On".
/// </summary>
public static class EventManager
{
	/// <summary>
	/// Static, so handlers stay until removed, even after their objects are gone.
	/// </summary>
	public static event Action OnGameStart;
	public static event Action OnGameReset;
	public static event Action OnGameOver;
	public static event Action OnLevelComplete;
	public static event Action<float> OnShapeSliced;
	public static event Action<InGameItem> OnInGameItemChanged;
	public static event Action<bool> OnSoundStatusChanged;
	public static event Action<int> OnLevelLoadStart;
	public static event Action<string> OnSceneChanged;

	public static void GameStart() { if (OnGameStart != null) OnGameStart(); }
	public static void GameReset() { if (OnGameReset != null) OnGameReset(); }
	public static void GameOver() { if (OnGameOver != null) OnGameOver(); }
	public static void LevelComplete() { if (OnLevelComplete != null) OnLevelComplete(); }
	public static void ShapeSliced(float slicePercentage) { if (OnShapeSliced != null) OnShapeSliced(slicePercentage); }
	public static void InGameItemChanged(InGameItem item) { if (OnInGameItemChanged != null) OnInGameItemChanged(item); }
	public static void SoundStatusChanged(bool enabled) { if (OnSoundStatusChanged != null) OnSoundStatusChanged(enabled); }
	public static void LevelLoadStart(int level) { if (OnLevelLoadStart != null) OnLevelLoadStart(level); }
	public static void SceneChanged(string sceneName) { if (OnSceneChanged != null) OnSceneChanged(sceneName); }
}
