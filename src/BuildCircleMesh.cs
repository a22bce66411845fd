using UnityEngine;

/// <summary>
/// The ring segment, in degrees, that a bar covers. No mesh is built here: nothing renders.
/// </summary>
public class BuildCircleMesh : MonoBehaviour
{
	public float startAngle;
	public float endAngle;
}
