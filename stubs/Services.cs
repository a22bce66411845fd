// Stand-ins for the services the game reports to: the publisher's SDK (Yodo1SDK), the social SDK
// (KTManager, KTPlay), the game's server (GameAPI) and the analytics service (AnalyticsManager).
// Each logs what it is handed and does nothing else.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Yodo1SDK
{
	public static void EventReward(int amount, string reason, int count)
	{
		Debug.Log("Yodo1SDK.EventReward: " + amount + ", " + reason + ", " + count);
	}
}

public static class KTManager
{
	/// <summary>
	/// False: this is no iOS device.
	/// </summary>
	public static bool IsIOSDeviceRuntime { get { return false; } }
}

public static class KTPlay
{
	public static void SetNotificationEnabled(bool enabled)
	{
		Debug.Log("KTPlay.SetNotificationEnabled: " + enabled);
	}
}

public class GameAPI
{
	static readonly GameAPI instance = new GameAPI();
	public static GameAPI Instance { get { return instance; } }

	public void ProcessGift(string prefix, int level, int hardCoin, int softCoin, Dictionary<string, int> vGoods, Action<bool> callback)
	{
		Debug.Log("GameAPI.ProcessGift: " + prefix + level + ", hard " + hardCoin + ", soft " + softCoin + ", goods " + (vGoods != null ? vGoods.Count : 0));
	}
}

public static class AnalyticsManager
{
	public enum ResourceCurrency { HardCoin, SoftCoin, Energy }
	public enum ResourceItemType { Gift }

	public static void GainResource(ResourceCurrency currency, int amount, ResourceItemType itemType, string reason)
	{
		Debug.Log("AnalyticsManager.GainResource: " + currency + " " + amount + ", " + itemType + ", " + reason);
	}
}
