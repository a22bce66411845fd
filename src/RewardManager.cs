/*
 * Loads reward definitions and settings from XML into in-memory lists, resolves them into concrete
 * rewards, and grants them to the user. General rewards and routines come from SetRewards.
 * Per-level-set rewards and timed rewards are added or dropped one set at a time. Timed rewards
 * also have per-user status records in dataManager.userData, which UpdateTimedLevelRewards and
 * CheckExpiredTimedLevelRewards move between states based on level progress and elapsed GMT
 * seconds. The Get*Reward methods pass a raw definition through GetRewards, which filters goods
 * and may draw one at random. CollectReward credits coins and items, marks the id collected and
 * saves once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using Ixtefen;

public class RewardManager {
	private DataManager dataManager;
	
	/// <summary>
	/// Filled by SetRewards from the "rewards" node and searched linearly by GetReward, so
	/// SetRewards must run before any GetReward call.
	/// </summary>
	private List<RewardData> rewards;
	/// <summary>
	/// Keyed by level-set name and created on the first non-empty SetLevelRewards call.
	/// </summary>
	private Dictionary<string, List<RewardData>> levelRewards;
	/// <summary>
	/// Same shape for timed rewards; while it is null, the update and expiry passes return without
	/// doing anything.
	/// </summary>
	private Dictionary<string, List<TimedRewardData>> timedLevelRewards;
	/// <summary>
	/// Filled from the "routines" node and parsed exactly like rewards.
	/// </summary>
	private List<RewardData> routines;
	
	public static readonly string facebookConnectRewardsKey = "facebook_connect";
	public static readonly string facebookFriendsRewardsKey = "facebook_friends";
	
	/// <summary>
	/// Read from settings/levelRewards; each keeps 0 when its element is absent from the XML.
	/// </summary>
	private int _levelRewardPopupSlashCountForSlashTheBox;
	private int _levelRewardPopupSlashCountForHelperButton;
	private int _levelRewardPopupTouchCountForHelperButton;
	private int _levelRewardPopupHelperButtonShowCountForPermenant;
	private int _friendCountToUnlockFriendReward;
	
	public int levelRewardPopupSlashCountForSlashTheBox
	{
		get { return _levelRewardPopupSlashCountForSlashTheBox; }
	}
	
	public int levelRewardPopupSlashCountForHelperButton
	{
		get { return _levelRewardPopupSlashCountForHelperButton; }
	}
	
	public int levelRewardPopupTouchCountForHelperButton
	{
		get { return _levelRewardPopupTouchCountForHelperButton; }
	}
	
	public int levelRewardPopupHelperButtonShowCountForPermenant
	{
		get { return _levelRewardPopupHelperButtonShowCountForPermenant; }
	}
	
	public int friendCountToUnlockFriendReward
	{
		get { return _friendCountToUnlockFriendReward; }
	}
	
	public RewardManager(DataManager dataManager) {
		this.dataManager = dataManager;
	}
	
	//READING
	
	public void SetRewards(XmlNodeList rewardsNode) {
		// Both lists are rebuilt on each call, so a reload discards earlier definitions. The
		// settings fields are overwritten only for the elements present, and unknown element names
		// at any level are ignored.
		rewards = new List<RewardData>();
		routines = new List<RewardData>();
		
		foreach (XmlNode rootNodes in rewardsNode) {
			
			switch(rootNodes.Name) {
				
			case "rewards":
				
				foreach (XmlNode playingRewardsNode in rootNodes.ChildNodes) {
					// Each child must carry an "id" attribute; the child's own children are handed
					// to RewardData to parse.
					rewards.Add(new RewardData(playingRewardsNode.Attributes.GetNamedItem("id").Value, playingRewardsNode.ChildNodes));
				}
				break;

			case "routines":
				
				foreach (XmlNode playingRewardsNode in rootNodes.ChildNodes) {
					
					string id = playingRewardsNode.Attributes.GetNamedItem("id").Value;
					
					routines.Add(new RewardData(id, playingRewardsNode.ChildNodes));
				}
				break;
				
			case "settings":

				foreach (XmlNode nodes in rootNodes.ChildNodes) {
					switch(nodes.Name) {
						
					case "levelRewards":
						foreach (XmlNode levelRewardNodes in nodes.ChildNodes) {
							switch(levelRewardNodes.Name) {
							case "slashCountForSlashTheBox":
								// int.Parse throws on non-numeric text, which stops the load at
								// that point with the earlier entries already stored.
								_levelRewardPopupSlashCountForSlashTheBox = int.Parse(levelRewardNodes.InnerText);
								break;
							case "slashCountForHelperButton":
								_levelRewardPopupSlashCountForHelperButton = int.Parse(levelRewardNodes.InnerText);
								break;
							case "touchCountWithoutSlashForHelperButton":
								_levelRewardPopupTouchCountForHelperButton = int.Parse(levelRewardNodes.InnerText);
								break;
							case "helperButtonShowCountForPermenant":
								_levelRewardPopupHelperButtonShowCountForPermenant = int.Parse(levelRewardNodes.InnerText);
								break;
							}
						}
						break;
					case "facebookFriends":
						foreach (XmlNode fbFriendsNode in nodes.ChildNodes) {
							switch (fbFriendsNode.Name) {
							case "friendCountToUnlock":
								_friendCountToUnlockFriendReward = int.Parse(fbFriendsNode.InnerText);
								break;
							}
						}
						break;
						
					}
				}
				break;
			}
		}
	}
	
	public void SetLevelRewards(string levelSetName, XmlNodeList rewardsNode) {
		
		// A null or empty name or an empty node list returns early, so an existing entry for that
		// set stays as it was.
		if( string.IsNullOrEmpty(levelSetName) || rewardsNode == null || rewardsNode.Count == 0 ) {
			return;
		}
		
		if( levelRewards == null ) {
			levelRewards = new Dictionary<string, List<RewardData>>();
		}
		
		List<RewardData> rawRewards = new List<RewardData>();
				
		foreach( XmlNode rewardNodes in rewardsNode ) {
			string id = rewardNodes.Attributes.GetNamedItem("id").Value;
			
			rawRewards.Add(new RewardData(id, rewardNodes.ChildNodes));	
		}
		
		// The indexer replaces any previous list for the same set rather than merging. Duplicate
		// ids inside a list are kept, and lookups return the first one.
		levelRewards[ levelSetName ] = rawRewards;
	}
	
	public void RemoveLevelRewards(string levelSetName) {
		if( levelRewards != null && levelRewards.ContainsKey( levelSetName ) ) {
			levelRewards.Remove( levelSetName );
		}
	}
	
	public void SetTimedLevelRewards(string levelSetName, XmlNodeList rewardsNode) {
		
		if( string.IsNullOrEmpty(levelSetName) || rewardsNode == null || rewardsNode.Count == 0 ) {
			return;
		}
		
		if( timedLevelRewards == null ) {
			timedLevelRewards = new Dictionary<string, List<TimedRewardData>>();
		}
		
		List<TimedRewardData> rawRewards = new List<TimedRewardData>();
				
		foreach( XmlNode rewardNodes in rewardsNode ) {
			string id = rewardNodes.Attributes.GetNamedItem("id").Value;
			// The level, triggerLevel, levelMode and dur attributes are all required, and the
			// numeric ones must parse.
			int level = int.Parse(rewardNodes.Attributes.GetNamedItem("level").Value);
			int triggerLevel = int.Parse(rewardNodes.Attributes.GetNamedItem("triggerLevel").Value);
			// Any value other than exactly "Casual" (case-sensitive) becomes Competitive.
			LevelMode levelMode = rewardNodes.Attributes.GetNamedItem("levelMode").Value == "Casual" ? LevelMode.Casual : LevelMode.Competitive;
			// The duration is added to a GMT-seconds start time in CheckExpiredTimedLevelRewards,
			// so it is in seconds.
			long duration = long.Parse(rewardNodes.Attributes.GetNamedItem("dur").Value);
			
			rawRewards.Add(new TimedRewardData(id, level, levelMode, triggerLevel, duration, rewardNodes.ChildNodes));	
		}
		
		timedLevelRewards[ levelSetName ] = rawRewards;
	}
	
	public void RemoveTimedLevelRewards(string levelSetName) {
		if( timedLevelRewards != null && timedLevelRewards.ContainsKey( levelSetName ) ) {
			timedLevelRewards.Remove( levelSetName );
		}
	}
	
	/// <summary>
	/// Only rewards in the named set whose mode matches and which are not yet collected are
	/// considered. Example with level 10 and triggerLevel 7: at lastFinished 7 and unlocked 8, a
	/// NotSetted record with start 0 is added. At unlocked 10, that record becomes Unlocked. At
	/// unlocked 11, the reward is Expired. Had it first been seen at lastFinished 9, the record
	/// would start Running from now.
	/// </summary>
	public void UpdateTimedLevelRewards(string levelSetName, LevelMode levelMode, int lastFinishedLevel, int unlockedLevel, int totalLevelCount) {
		
		if( timedLevelRewards == null ) {
			return;
		}
		
		if( !string.IsNullOrEmpty(levelSetName) &&
			timedLevelRewards.ContainsKey(levelSetName) &&
			lastFinishedLevel > 0 && unlockedLevel > 0 ) {
			
			// Expires overdue Running records, and drops records whose id is in no loaded set,
			// before this pass reads them.
			CheckExpiredTimedLevelRewards();
			
			bool statusChanged = false;
			foreach(TimedRewardData data in timedLevelRewards[levelSetName]) {
				string rewardId = data.id;
				
				if( data.levelMode == levelMode ) {
					int level = data.level;
					int triggerLevel = data.triggerLevel;
					
					// The reward's level is already reachable, so the only outcomes are Unlocked
					// (exact level, with an existing record) or Expired (level passed).
					if( level <= unlockedLevel && !IsRewardCollected( rewardId ) ) {
						TimedRewardStatusData.TimedRewardStatus newStatus = TimedRewardStatusData.TimedRewardStatus.NotSetted;
						bool rewardStatusChanged = false;
						
						if( level == unlockedLevel ) {
							TimedRewardStatusData statusData = GetTimedRewardStatus( rewardId );
							
							if( statusData != null && statusData.status != TimedRewardStatusData.TimedRewardStatus.Unlocked && statusData.status != TimedRewardStatusData.TimedRewardStatus.Collected ) {
								newStatus = TimedRewardStatusData.TimedRewardStatus.Unlocked;
								rewardStatusChanged = true;
							}
						}
						else {
							newStatus = TimedRewardStatusData.TimedRewardStatus.Expired;
							rewardStatusChanged = true;
						}
						
						if( rewardStatusChanged ) {
							// Saving is deferred with false so that the single save below covers
							// every change in the loop.
							ChangeTimedRewardStatus( rewardId, newStatus, false );
							statusChanged = true;
						}
					}
					else if( level <= totalLevelCount && level > unlockedLevel && triggerLevel <= lastFinishedLevel &&
						!IsRewardCollected( rewardId ) && GetTimedRewardStatus( rewardId ) == null ) {
						
						TimedRewardStatusData.TimedRewardStatus status;
						long startTime = 0;
						// A trigger equal to the level just finished gives a NotSetted record with
						// no start time. A trigger passed earlier gives a Running record that
						// starts now.
						if( data.triggerLevel == lastFinishedLevel ) {
							status = TimedRewardStatusData.TimedRewardStatus.NotSetted;
						}
						else {
							status = TimedRewardStatusData.TimedRewardStatus.Running;
							startTime = Utils.GetGMTInSeconds();
						}
						
						AddTimedRewardStatus(rewardId, status, startTime, false);
						statusChanged = true;
					}
				}
			}
			
			if( statusChanged ) {
				dataManager.userData.Save();
			}
		}
	}
	
	/// <summary>
	/// Gathers ids with no matching definition in any loaded set, and marks Running records Expired
	/// once startTime + duration &lt; now. Example: start 1000 and duration 3600 expires at now
	/// 4601 but not at 4600. Any change triggers one save.
	/// </summary>
	private void CheckExpiredTimedLevelRewards() {
		long currentTime = Utils.GetGMTInSeconds();
		
		UserData userData = dataManager.userData;
		
		List<string> invalidIds = null;
		List<TimedRewardStatusData> statuses = userData.timedRewardsStatus;
		// With no timed sets loaded, nothing is checked, so unmatched records are kept.
		if( statuses != null && timedLevelRewards != null ) {
			bool statusChanged = false;
			for(int i = 0; i < statuses.Count; i++) {
			
				TimedRewardStatusData data = statuses[i];
				TimedRewardData rawTimedLevelRewardData = FindRawTimedLevelRewardData(data.id);
				if( rawTimedLevelRewardData == null ) {
					if( invalidIds == null ) {
						invalidIds = new List<string>();
					}
						
					invalidIds.Add( data.id );
					statusChanged = true;
				}
				else if( data.status == TimedRewardStatusData.TimedRewardStatus.Running &&
					data.startTime + rawTimedLevelRewardData.duration < currentTime ) {
					
					ChangeTimedRewardStatus( data.id, TimedRewardStatusData.TimedRewardStatus.Expired, data.startTime, false );
					statusChanged = true;
				}
			}
			
			// Removal is deferred until after the indexed loop so that the list is not shortened
			// while it is being walked.
			if( invalidIds != null ) {
				foreach(string invalidId in invalidIds) {
					dataManager.userData.RemoveTimedLevelRewardStatus(invalidId, false);
				}	
			}
			
			if( statusChanged ) {
				userData.Save();
			}
		}
	}
	
	private TimedRewardStatusData GetTimedRewardStatus(string rewardId) {
		return dataManager.userData.GetTimedRewardStatus( rewardId );
	}
	
	/// <summary>
	/// Reading this property runs the expiry pass first, which can change records and save user
	/// data.
	/// </summary>
	public List<TimedRewardStatusData> timedRewardsStatus {
		get {
			CheckExpiredTimedLevelRewards();
			return dataManager.userData.timedRewardsStatus;
		}
	}
	
	private void AddTimedRewardStatus(string rewardId, TimedRewardStatusData.TimedRewardStatus status, long startTime, bool save = true) {
		dataManager.userData.AddTimedRewardStatus( rewardId, startTime, status, save );
		
		SendTimedRewardStatusToGameSpark(rewardId, status, startTime);
	}
	
	/// <summary>
	/// Reuses the record's existing start time (0 when no record exists), so a status change does
	/// not reset its timing.
	/// </summary>
	public void ChangeTimedRewardStatus(string rewardId, TimedRewardStatusData.TimedRewardStatus status, bool save = true) {
		TimedRewardStatusData data = dataManager.userData.GetTimedRewardStatus( rewardId );
		
		long startTime = data != null ? data.startTime : 0;
		ChangeTimedRewardStatus( rewardId, status, startTime, save );
	}
	
	public void ChangeTimedRewardStatus(string rewardId, TimedRewardStatusData.TimedRewardStatus status, long startTime, bool save = true) {
		dataManager.userData.ChangeTimedRewardStatus( rewardId, status, startTime, save );
		
		SendTimedRewardStatusToGameSpark(rewardId, status, startTime);
	}
	
	private void SendTimedRewardStatusToGameSpark(string rewardId, TimedRewardStatusData.TimedRewardStatus status, long startTime) {
		
		string rewardPrefix;
		int rewardLevelParameter;
		GetRewardPrefixAndParamater(rewardId, out rewardPrefix, out rewardLevelParameter);
	}
	
	/// <summary>
	/// Returns false for null data, an already collected id, or an id with a null prefix (empty or
	/// all digits), all before any balance changes. Coins and items are credited with save false,
	/// then the id is marked collected and saved once. The gift is then passed on with the id's
	/// prefix and trailing number.
	/// </summary>
	public bool CollectReward(RewardData rewardData, string reasonInfo) {
		
		if( rewardData == null ) {
			return false;
		}
		
		string rewardId = rewardData.id;
		
		UserData userData = dataManager.userData;
				
		if( userData.IsRewardCollected( rewardId ) ) {
			return false;
		}
		
		string rewardPrefix;
		int rewardLevelParameter;
		GetRewardPrefixAndParamater(rewardId, out rewardPrefix, out rewardLevelParameter);
		
		// For example, an id of "123" has no text prefix and is rejected here.
		if( rewardPrefix == null ) {
			return false;
		}
		
		int hardCoin = rewardData.hardCoin;
		int softCoin = rewardData.softCoin;
		Dictionary<string, int> vGoods = rewardData.vGoods;		
		
		if( hardCoin > 0 ) {
			Yodo1SDK.EventReward( hardCoin, "Reward", 1 );
			dataManager.SetHardCoin( dataManager.hardCoin + hardCoin, false );
			AnalyticsManager.GainResource( AnalyticsManager.ResourceCurrency.HardCoin, hardCoin, AnalyticsManager.ResourceItemType.Gift, reasonInfo );
		}
		
		if( softCoin > 0 ) {
			dataManager.SetSoftCoin( dataManager.softCoin + softCoin, false );
			AnalyticsManager.GainResource( AnalyticsManager.ResourceCurrency.SoftCoin, softCoin, AnalyticsManager.ResourceItemType.Gift, reasonInfo );
		}
		
		// Booster-named keys add to an existing item only for positive counts and only if the user
		// has that item entry. Energy-pack names go to GetEngeryPack. Any other key is ignored.
		if( vGoods != null ) {
			foreach(KeyValuePair<string, int> item in vGoods) {
				
				string key = item.Key;
				int count = item.Value;
				
				if( DataManager.isEnumHas( key, typeof( BoosterType ) ) ) {
					if( count > 0 ) {
						InGameItem itemInUser = dataManager.GetInGameItem( key );
						if( itemInUser != null ) {
							dataManager.ChangeInGameItemCount( itemInUser, itemInUser.count + count, false );
							if( key == InGameItemKeys.GetEnergyKey() ) {
								AnalyticsManager.GainResource( AnalyticsManager.ResourceCurrency.Energy, count, AnalyticsManager.ResourceItemType.Gift, reasonInfo );
							}
						}
					}
				}
				else if( DataManager.isEnumHas( key, typeof( EnergyPack ) ) ) {
					dataManager.GetEngeryPack( (EnergyPack) DataManager.StringToEnum( key, typeof( EnergyPack ) ), count );
				}
			}
		}
		
		// The id is marked collected after crediting, and one Save persists both the balances and
		// the collected flag.
		userData.CollectReward( rewardId, false, false );
		userData.Save();
		
		GameAPI.Instance.ProcessGift(rewardPrefix, rewardLevelParameter, hardCoin, softCoin, vGoods, null);
				
		return true;
	}
	
	public int levelRewardPopupHelperButtonShowCount {
		get { return dataManager.userData.levelRewardPopupHelperButtonShowCount; }
	}
	
	public bool SetLevelRewardPopupHelperButtonShowCount(int count, bool save = true)
	{
		return dataManager.userData.SetLevelRewardPopupHelperButtonShowCount( count, save );
	}
	
	//CHECKING Reward
	
	public bool IsRewardCollected(string rewardId) {
		return dataManager.userData.IsRewardCollected(rewardId);
	}
	
	//GETTING Reward
	
	private RewardData GetRewardData(string rewardId) {
		
		// Returns a resolved copy in which a random goods list is reduced to one pick. The result
		// is null when the id is unknown or the resolved reward is empty.
		RewardData rawData = GetRawRewardData(rewardId);
		
		if( rawData != null ) {
			int hardCoin;
			int softCoin;
			Dictionary<string, int> vGoods;
			bool success = GetRewards( rawData, out hardCoin, out softCoin, out vGoods );
			
			if( success ) {
				return new RewardData(rawData.id, hardCoin, softCoin, vGoods, false);
			}
		}
		return null;
	}	
	
	/// <summary>
	/// Only the energy key and keys that Booster.GetType maps to a non-None type pass; GetRewards
	/// drops every other key.
	/// </summary>
	private bool isVGoodValid(string key) {
		if( key == InGameItemKeys.GetEnergyKey() || Booster.GetType( key ) != BoosterType.None ) {
			return true;
		}
		else {
			return false;
		}
	}
	
	private RewardData GetRawRewardData(string rewardId) {
		
		return FindRawRewardData(rewardId);
	}
	
	private RewardData FindRawRewardData(string id) {
		// The first matching id wins.
		foreach(RewardData data in rewards) {
			if( data.id == id ) {
				return data;
			}
		}
		return null;
	}
	
	private RewardData FindRawLevelRewardData(string levelSetName, string rewardId) {
		if( levelRewards != null && levelRewards.ContainsKey( levelSetName ) ) {
			foreach(RewardData data in levelRewards[ levelSetName ]) {
				if( data.id == rewardId ) {
					return data;
				}
			}
		}
		
		return null;
	}
	
	public TimedRewardData FindRawTimedLevelRewardData(string levelSetName, string rewardId) {
		if( timedLevelRewards != null && timedLevelRewards.ContainsKey( levelSetName ) ) {
			foreach(TimedRewardData data in timedLevelRewards[ levelSetName ]) {
				if( data.id == rewardId ) {
					return data;
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Searches every loaded set. If the same id appears in two sets, the result comes from
	/// whichever set the dictionary enumerates first.
	/// </summary>
	private TimedRewardData FindRawTimedLevelRewardData(string rewardId) {
		if( timedLevelRewards != null ) {
			foreach(List<TimedRewardData> data in timedLevelRewards.Values) {
				foreach(TimedRewardData reward in data) {
					if( reward.id == rewardId ) {
						return reward;
					}
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Splits an id into a text prefix and its trailing number. "level12" gives prefix "level", 12;
	/// "bonus" gives "bonus", 0; "a5" gives "a", 5; an id that is all digits, or null or empty,
	/// gives a null prefix.
	/// </summary>
	public static void GetRewardPrefixAndParamater(string id, out string prefix, out int parameter) {
		
		if( !string.IsNullOrEmpty( id ) ) {
			int i;
			int codeType;
			int len = id.Length;
			
			// Walks backward until the first non-digit. It leaves i at that character's index, or
			// -1 when every character is a digit.
			for(i = len-1; i >= 0; i--) {
				if( !int.TryParse( id.Substring( i, 1 ), out codeType ) ) {
					break;
				}
			}
			
			// An i of len-1 means the last character is not a digit, so there is no trailing
			// number.
			if( i >= len-1 ) {
				prefix = id;
				parameter = 0;
			}
			else if( i < 0 ) {
				prefix = null;
				parameter = 0;
			}
			else {
				prefix = id.Substring( 0, i + 1 );
				// For "box007", the scan stops at 'x' (i = 2), giving prefix "box" and parameter 7
				// because leading zeros vanish. A digit run too long for int makes int.Parse
				// throw.
				parameter = int.Parse(id.Substring( i + 1, id.Length - i - 1 ) );
			}
		}
		else {
			prefix = null;
			parameter = 0;
		}
	}
	
	private RewardData GetLevelRewardData(string levelSetName, string rewardId) {
		RewardData rawData = FindRawLevelRewardData( levelSetName, rewardId );
		
		if( rawData != null ) {
			int hardCoin;
			int softCoin;
			Dictionary<string, int> vGoods;
			bool success = GetRewards( rawData, out hardCoin, out softCoin, out vGoods );
			
			if( success ) {
				return new RewardData(rawData.id, hardCoin, softCoin, vGoods, false);
			}
		}
		return null;
	}
	
	private RewardData GetTimedLevelRewardData(string levelSetName, string rewardId) {
		// The timed definition is used through its RewardData part, so the returned copy carries
		// only id, coins and goods, without level or duration.
		RewardData rawData = FindRawTimedLevelRewardData( levelSetName, rewardId );
		
		if( rawData != null ) {
			int hardCoin;
			int softCoin;
			Dictionary<string, int> vGoods;
			bool success = GetRewards( rawData, out hardCoin, out softCoin, out vGoods );
			
			if( success ) {
				return new RewardData(rawData.id, hardCoin, softCoin, vGoods, false);
			}
		}
		return null;
	}
	
	/// <summary>
	/// Without randomness, every valid key keeps its own count. With randomness, the candidates are
	/// all non-None booster types if "AllBoosters" is present, otherwise the valid keys. One
	/// candidate is drawn, and coins are copied unchanged. Returns false when no positive coins and
	/// no goods remain, for example zero coins and a draw with no eligible item.
	/// </summary>
	private bool GetRewards(RewardData rawData, out int hardCoin, out int softCoin, out Dictionary<string, int> vGoods) {
		
		hardCoin = 0;
		softCoin = 0;
		vGoods = null;
		
		if( rawData == null ) {
			return false;
		}
		
		Dictionary<string, int> rawVGoods =  rawData.vGoods;
		if( rawVGoods != null && rawVGoods.Count > 0 ) {
			vGoods = new Dictionary<string, int>(rawVGoods.Count);
			
			if( rawData.isVGoodsRandom ) {
				List<string> validVGoods = new List<string>();
				if( rawVGoods.ContainsKey( "AllBoosters" ) ) {
					System.Array values = System.Enum.GetValues( typeof( BoosterType ) );
					foreach(BoosterType value in values) {
						if( value != BoosterType.None ) {
							
							validVGoods.Add( InGameItemKeys.GetBoosterKey(value) );
						}
					}
				}
				else {
					foreach(KeyValuePair<string, int> item in rawVGoods) {
						
						string key = item.Key;
						
						if( isVGoodValid( key ) ) {
							validVGoods.Add( key );
						}
					}
				}
				
				if( validVGoods.Count > 0 ) {
					string key = GetRandomGoodsForUser( validVGoods );
					
					if( !string.IsNullOrEmpty( key ) ) {
						// With "AllBoosters", whichever booster is drawn receives that entry's
						// count.
						int count = rawVGoods.ContainsKey( "AllBoosters" ) ? rawVGoods[ "AllBoosters" ] : rawVGoods[ key ];
						vGoods.Add( key, count );
					}
				}
			}
			else {
				foreach(KeyValuePair<string, int> item in rawVGoods) {
					string key = item.Key;
					
					if( isVGoodValid( key ) ) {
						vGoods.Add( key, item.Value );
					}
				}
			}
		}
		
		hardCoin = rawData.hardCoin;
		softCoin = rawData.softCoin;
		
		// Coin values of zero or below count as nothing.
		if( hardCoin <= 0 && softCoin <= 0 && ( vGoods == null || vGoods.Count == 0 ) ) {
			// Empty reward
			return false;
		}
		
		return true;
	}
	
	public RewardData GetReward(string rewardId) {
		return GetRewardData(rewardId);
	}
	
	public RewardData GetLevelReward(string levelSetName, string rewardId) {
		return GetLevelRewardData(levelSetName, rewardId);
	}
	
	public RewardData GetTimedLevelReward(string levelSetName, string rewardId) {
		return GetTimedLevelRewardData(levelSetName, rewardId);
	}
	
	/// <summary>
	/// Energy gets weight 25 only while below its maximum. An unlocked booster with an item entry
	/// gets 100 - 10*count, floored at 1 (count 3 gives 70, count 12 gives 1). Locked boosters,
	/// missing items and full energy are left out, so the draw can return null.
	/// </summary>
	private string GetRandomGoodsForUser(List<string> vGoods)
	{
		DataManager dataManager = DataManager.Instance;
		
		Dictionary<string, int> weights = new Dictionary<string, int>(5);
		foreach (string rewardName in vGoods) {
			if( rewardName == InGameItemKeys.GetEnergyKey() ) {
				InGameItem energyItem = dataManager.energyItem;
				if( energyItem.count < energyItem.settings.maxAmount ) {
					weights.Add( rewardName, 25 );
				}
			}
			else {
				BoosterType type = Booster.GetType(rewardName);
				if( type != BoosterType.None ) {
					if( dataManager.IsBoosterUnlocked( type ) ) {
						
						InGameItem item = dataManager.GetInGameItem( rewardName );
						if( item != null ) {
							weights.Add( rewardName, Mathf.Max(100 - item.count * 10, 1) );
						}
					}
				}
			}
		}
		
		return GetRandomGoodsByWeight(weights);
	}		
	
	
	/// <summary>
	/// Picks a key with probability weight / total by walking cumulative sums.
	/// </summary>
	private string GetRandomGoodsByWeight(Dictionary<string, int> weights) {
		
		if(weights == null || weights.Count == 0) return null;
		
		int totalWeight = 0;

		foreach(int weight in weights.Values) {
			totalWeight += weight;
		}
		
		// Random.Range with int arguments excludes the upper bound. With weights A=70 and B=25,
		// the total is 95 and a roll of 0..69 picks A while 70..94 picks B, in dictionary
		// enumeration order.
		int randomValue = Random.Range(0, totalWeight);
		
		int weightSum = 0;
			
		foreach(KeyValuePair<string, int> pair in weights) {
			weightSum += pair.Value;
			
			if(weightSum > randomValue) {
				return pair.Key;
			}
		}

		return null;
	}
}
