using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The player's saved state, kept as JSON in a file under Application.persistentDataPath. Lists are
/// changed in place, since RewardManager and StoreOfferManager walk them while calling these methods.
/// </summary>
public class UserData
{
	private const string FILE_NAME = "userData.json";
	private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

	public int hardCoin;
	public int softCoin;
	public Dictionary<string, int> items = new Dictionary<string, int>();
	public int unlockedLevel = 1;
	public bool hasInfiniteEnergy;
	public bool isSoundEnabled = true;
	public List<string> collectedRewards = new List<string>();
	public List<TimedRewardStatusData> timedRewardsStatus = new List<TimedRewardStatusData>();
	public List<SpecialOfferData> specialOffers = new List<SpecialOfferData>();
	public int levelRewardPopupHelperButtonShowCount;

	private static string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, FILE_NAME); }
	}

	/// <summary>
	/// The saved state, or null when nothing was saved yet.
	/// </summary>
	public static UserData Load()
	{
		if (!File.Exists(FilePath))
			return null;
		return JsonSerializer.Deserialize<UserData>(File.ReadAllText(FilePath), options);
	}

	public void Save()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(FilePath, JsonSerializer.Serialize(this, options));
	}

	public bool IsRewardCollected(string id)
	{
		return collectedRewards.Contains(id);
	}

	/// <summary>
	/// Records the reward as collected; with markTimedCollected its timed status becomes Collected too.
	/// </summary>
	public void CollectReward(string id, bool markTimedCollected, bool save)
	{
		if (!collectedRewards.Contains(id))
			collectedRewards.Add(id);
		if (markTimedCollected)
		{
			TimedRewardStatusData data = GetTimedRewardStatus(id);
			ChangeTimedRewardStatus(id, TimedRewardStatusData.TimedRewardStatus.Collected, data != null ? data.startTime : 0, false);
		}
		if (save)
			Save();
	}

	public TimedRewardStatusData GetTimedRewardStatus(string id)
	{
		return timedRewardsStatus.Find(data => data.id == id);
	}

	public void AddTimedRewardStatus(string id, long startTime, TimedRewardStatusData.TimedRewardStatus status, bool save)
	{
		timedRewardsStatus.Add(new TimedRewardStatusData(id, status, startTime));
		if (save)
			Save();
	}

	/// <summary>
	/// Changes the reward's entry, adding one when there is none.
	/// </summary>
	public void ChangeTimedRewardStatus(string id, TimedRewardStatusData.TimedRewardStatus status, long startTime, bool save)
	{
		TimedRewardStatusData data = GetTimedRewardStatus(id);
		if (data == null)
		{
			AddTimedRewardStatus(id, startTime, status, save);
			return;
		}
		data.status = status;
		data.startTime = startTime;
		if (save)
			Save();
	}

	public void RemoveTimedLevelRewardStatus(string id, bool save)
	{
		timedRewardsStatus.RemoveAll(data => data.id == id);
		if (save)
			Save();
	}

	/// <summary>
	/// Changes the offer, adding it when absent; true when anything changed.
	/// </summary>
	public bool ChangeSpecialStatus(string id, long number, SpecialOfferData.SpecialOfferStatus status, long duration, long endTime, bool save)
	{
		SpecialOfferData offer = specialOffers.Find(data => data.id == id);
		if (offer == null)
		{
			specialOffers.Add(new SpecialOfferData(id, number, duration, endTime, status));
		}
		else if (offer.number != number || offer.status != status || offer.duration != duration || offer.endTime != endTime)
		{
			offer.number = number;
			offer.status = status;
			offer.duration = duration;
			offer.endTime = endTime;
		}
		else
		{
			return false;
		}
		if (save)
			Save();
		return true;
	}

	/// <summary>
	/// Changes an existing offer's status only; true when it changed.
	/// </summary>
	public bool ChangeSpecialStatus(string id, SpecialOfferData.SpecialOfferStatus status, bool save)
	{
		SpecialOfferData offer = specialOffers.Find(data => data.id == id);
		if (offer == null || offer.status == status)
			return false;
		offer.status = status;
		if (save)
			Save();
		return true;
	}

	public bool SetLevelRewardPopupHelperButtonShowCount(int count, bool save)
	{
		if (levelRewardPopupHelperButtonShowCount == count)
			return false;
		levelRewardPopupHelperButtonShowCount = count;
		if (save)
			Save();
		return true;
	}
}
