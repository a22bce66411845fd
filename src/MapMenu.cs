/*
 * Holds only the ShowReason enum: none, level complete, level failed.
 */
using UnityEngine;

public class MapMenu : MonoBehaviour
{
	public enum ShowReason
	{
		None,
		LevelComplete,
		LevelFailed
	}
}
