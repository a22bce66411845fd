using UnityEngine;

public static class PopupManager
{
	/// <summary>
	/// A popup on a new object, inactive until Show.
	/// </summary>
	public static Popup CreateEnergyBuyBigPopup(string source, bool fromGame)
	{
		GameObject go = new GameObject("EnergyBuyBigPopup");
		go.SetActive(false);
		return go.AddComponent<Popup>();
	}
}
