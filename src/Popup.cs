using UnityEngine;

public class Popup : MonoBehaviour
{
	/// <summary>
	/// Shows the popup: its object becomes active.
	/// </summary>
	public void Show(bool animated, bool modal)
	{
		gameObject.SetActive(true);
	}
}
