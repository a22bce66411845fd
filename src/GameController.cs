/*
 * Holds the game scene's asset and sound managers, level mode and level statistics.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	public AssetManager assetManager;
	public GameSoundManager soundManager;
	public LevelMode levelMode;
	public LevelStats levelStats = new LevelStats();
}
