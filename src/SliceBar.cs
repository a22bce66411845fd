using UnityEngine;

public class SliceBar : MonoBehaviour
{
	/// <summary>
	/// The bar's fill, 0 to 1.
	/// </summary>
	public float fill = 1f;

	public void SetPercentage(float ratio, float slicePower)
	{
		fill = ratio;
	}
}
