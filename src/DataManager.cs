using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using iSlash;

/// <summary>
/// The game's data root: the game settings, the player's saved data, and the reward and offer managers.
/// </summary>
public class DataManager : MonoBehaviour
{
	private static DataManager _instance;

	public bool isUserJustKickAssTheBoss;
	public BasicSettings basicSettings;
	public UserData userData;
	public RewardManager rewardManager;
	public StoreOfferManager storeOfferManager;

	private Dictionary<string, InGameItem> items = new Dictionary<string, InGameItem>();
	private Dictionary<BossType, BossData> bosses = new Dictionary<BossType, BossData>();

	public static DataManager Instance
	{
		get
		{
			return _instance;
		}
	}

	/// <summary>
	/// Reads the game settings and the saved player data; a new player starts from the settings' item
	/// counts.
	/// </summary>
	private void Awake()
	{
		_instance = this;

		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Resources.Load<TextAsset>(Config.gameSettingsFilename).text);
		XmlNode root = doc.DocumentElement;

		userData = UserData.Load() ?? new UserData();
		basicSettings = new BasicSettings(root["basic"]);

		foreach (XmlNode node in root["items"].ChildNodes)
		{
			InGameItemSettings settings = new InGameItemSettings(node);
			if (!userData.items.ContainsKey(settings.key))
				userData.items[settings.key] = int.Parse(node.Attributes["count"].Value);
			items[settings.key] = new InGameItem(settings, userData.items[settings.key]);
		}

		foreach (XmlNode node in root["bosses"].ChildNodes)
		{
			BossData boss = new BossData(node);
			bosses[boss.type] = boss;
		}

		rewardManager = new RewardManager(this);
		rewardManager.SetRewards(root["rewards"].ChildNodes);
		storeOfferManager = new StoreOfferManager(this);
		storeOfferManager.SetOfferPacks(root["offers"].ChildNodes);
	}

	public InGameItem energyItem
	{
		get { return GetInGameItem(InGameItemKeys.GetEnergyKey()); }
	}

	/// <summary>
	/// The item of that key, or null for a key the settings lack.
	/// </summary>
	public InGameItem GetInGameItem(string key)
	{
		InGameItem item;
		return items.TryGetValue(key, out item) ? item : null;
	}

	public void ChangeInGameItemCount(InGameItem item, int count, bool save)
	{
		item.count = count;
		userData.items[item.settings.key] = count;
		if (save)
			userData.Save();
		EventManager.InGameItemChanged(item);
	}

	public bool IsBoosterUnlocked(BoosterType type)
	{
		InGameItem item = GetInGameItem(InGameItemKeys.GetBoosterKey(type));
		return item != null && item.settings.unlockLevel <= userData.unlockedLevel;
	}

	public int hardCoin
	{
		get { return userData.hardCoin; }
	}

	public int softCoin
	{
		get { return userData.softCoin; }
	}

	public void SetHardCoin(int value, bool save)
	{
		userData.hardCoin = value;
		if (save)
			userData.Save();
	}

	public void SetSoftCoin(int value, bool save)
	{
		userData.softCoin = value;
		if (save)
			userData.Save();
	}

	public bool IsUserEnergyInfinite
	{
		get { return userData.hasInfiniteEnergy; }
	}

	/// <summary>
	/// Setting it saves it and raises SoundStatusChanged.
	/// </summary>
	public bool isSoundEnabled
	{
		get { return userData.isSoundEnabled; }
		set
		{
			userData.isSoundEnabled = value;
			userData.Save();
			EventManager.SoundStatusChanged(value);
		}
	}

	/// <summary>
	/// Takes one energy (energyUnit bars), never going below zero; nothing while energy is infinite.
	/// </summary>
	public void CostEnterGame()
	{
		if (IsUserEnergyInfinite)
			return;
		InGameItem energy = energyItem;
		ChangeInGameItemCount(energy, Mathf.Max(energy.count - basicSettings.energyUnit, 0), true);
	}

	/// <summary>
	/// Adds count packs of that size, each energy energyUnit bars.
	/// </summary>
	public void GetEngeryPack(EnergyPack pack, int count)
	{
		InGameItem energy = energyItem;
		ChangeInGameItemCount(energy, energy.count + count * (int)pack * basicSettings.energyUnit, true);
	}

	public BossData GetBoss(BossType type)
	{
		return bosses[type];
	}

	public static bool isEnumHas(string name, Type enumType)
	{
		return Enum.IsDefined(enumType, name);
	}

	public static object StringToEnum(string name, Type enumType)
	{
		return Enum.Parse(enumType, name);
	}
}
