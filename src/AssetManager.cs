using UnityEngine;

/// <summary>
/// The game scene's assets; held by GameController and Boss.
/// </summary>
public class AssetManager : MonoBehaviour
{
}
