using System.Collections.Generic;
using System.Xml;
using Ixtefen;
using Xunit;

public class RewardTests : TestScene
{
	readonly DataManager data;
	readonly RewardManager rewards;

	public RewardTests()
	{
		data = SceneBuilder.CreateDataManager();
		rewards = data.rewardManager;
	}

	static XmlNodeList Nodes(string xml)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml("<list>" + xml + "</list>");
		return doc.DocumentElement.ChildNodes;
	}

	[Fact]
	public void CollectGrantsCoinsBoostersAndEnergyPacksOnce()
	{
		RewardData reward = new RewardData("gift7", 3, 40, new Dictionary<string, int> { { "Bomb", 2 }, { "MediumEnergyPack", 1 } }, false);
		Assert.True(rewards.CollectReward(reward, "Test"));
		Assert.Equal(3, data.hardCoin);
		Assert.Equal(40, data.softCoin);
		Assert.Equal(5, data.GetInGameItem("Bomb").count);
		Assert.Equal(25 + 5 * 5, data.energyItem.count);
		Assert.True(UserData.Load().IsRewardCollected("gift7"));

		Assert.False(rewards.CollectReward(reward, "Test"));
		Assert.False(rewards.CollectReward(null, "Test"));
		Assert.False(rewards.CollectReward(new RewardData("123", 1, 0, null, false), "Test"));
		Assert.Equal(3, data.hardCoin);

		Assert.True(rewards.SetLevelRewardPopupHelperButtonShowCount(2));
		Assert.False(rewards.SetLevelRewardPopupHelperButtonShowCount(2));
		Assert.Equal(2, UserData.Load().levelRewardPopupHelperButtonShowCount);
	}

	[Fact]
	public void DefinitionsAndPayouts()
	{
		Assert.Equal(3, rewards.levelRewardPopupSlashCountForSlashTheBox);
		Assert.Equal(4, rewards.levelRewardPopupTouchCountForHelperButton);
		Assert.Equal(5, rewards.friendCountToUnlockFriendReward);

		RewardData daily = rewards.GetReward("daily1");
		Assert.Equal(new[] { 5, 100 }, new[] { daily.hardCoin, daily.softCoin });
		Assert.Equal(new Dictionary<string, int> { { "Bomb", 2 }, { "Energy", 3 } }, rewards.GetReward("gift1").vGoods);

		// Energy is full, Freeze and Hint are locked at level 1: the random reward can only be a Bomb.
		for (int i = 0; i < 10; i++)
			Assert.Equal(new Dictionary<string, int> { { "Bomb", 1 } }, rewards.GetReward("lucky1").vGoods);

		rewards.SetLevelRewards("set1", Nodes("<reward id='l1'><vGoods><Sword>1</Sword></vGoods></reward><reward id='l2'><softCoin>9</softCoin></reward>"));
		Assert.Null(rewards.GetLevelReward("set1", "l1"));
		Assert.Equal(9, rewards.GetLevelReward("set1", "l2").softCoin);
		Assert.Null(rewards.GetReward("missing"));
	}

	[Fact]
	public void TimedLevelRewardsMoveThroughTheirStates()
	{
		rewards.SetTimedLevelRewards("set1", Nodes(
			"<reward id='t1' level='5' triggerLevel='3' levelMode='Casual' dur='3600'><softCoin>10</softCoin></reward>" +
			"<reward id='t2' level='8' triggerLevel='2' levelMode='Casual' dur='60'><softCoin>10</softCoin></reward>" +
			"<reward id='t3' level='6' triggerLevel='1' levelMode='Competitive' dur='60'><softCoin>10</softCoin></reward>"));

		rewards.UpdateTimedLevelRewards("set1", LevelMode.Casual, 3, 4, 10);
		UserData user = data.userData;
		Assert.Equal(TimedRewardStatusData.TimedRewardStatus.NotSetted, user.GetTimedRewardStatus("t1").status);
		Assert.Equal(TimedRewardStatusData.TimedRewardStatus.Running, user.GetTimedRewardStatus("t2").status);
		Assert.Null(user.GetTimedRewardStatus("t3"));

		rewards.UpdateTimedLevelRewards("set1", LevelMode.Casual, 4, 5, 10);
		Assert.Equal(TimedRewardStatusData.TimedRewardStatus.Unlocked, user.GetTimedRewardStatus("t1").status);

		user.GetTimedRewardStatus("t2").startTime = Utils.GetGMTInSeconds() - 61;
		Assert.Equal(TimedRewardStatusData.TimedRewardStatus.Expired, rewards.timedRewardsStatus.Find(s => s.id == "t2").status);
		Assert.Equal(TimedRewardStatusData.TimedRewardStatus.Expired, UserData.Load().GetTimedRewardStatus("t2").status);

		rewards.UpdateTimedLevelRewards("set1", LevelMode.Casual, 6, 7, 10);
		Assert.Equal(TimedRewardStatusData.TimedRewardStatus.Expired, user.GetTimedRewardStatus("t1").status);

		rewards.RemoveTimedLevelRewards("set1");
		Assert.Empty(rewards.timedRewardsStatus);
	}

	[Fact]
	public void SpecialOffersStartAndExpire()
	{
		UserData user = data.userData;
		long now = Utils.GetGMTInSeconds();
		user.ChangeSpecialStatus("timed", 1, SpecialOfferData.SpecialOfferStatus.NotSetted, 600, 0, false);
		user.ChangeSpecialStatus("open", 2, SpecialOfferData.SpecialOfferStatus.NotSetted, 0, 0, false);
		user.ChangeSpecialStatus("late", 3, SpecialOfferData.SpecialOfferStatus.Running, 60, now - 1, false);
		StoreOfferManager store = data.storeOfferManager;

		store.GetSpecialOffers(false);
		Assert.Equal(SpecialOfferData.SpecialOfferStatus.NotSetted, user.specialOffers[0].status);

		List<SpecialOfferData> offers = store.GetSpecialOffers(true);
		Assert.Equal(SpecialOfferData.SpecialOfferStatus.Running, offers[0].status);
		Assert.InRange(offers[0].endTime, now + 600, now + 605);
		Assert.Equal(SpecialOfferData.SpecialOfferStatus.NotSetted, offers[1].status);
		Assert.Equal(SpecialOfferData.SpecialOfferStatus.Expired, offers[2].status);
		Assert.Equal(SpecialOfferData.SpecialOfferStatus.Running, UserData.Load().specialOffers[0].status);

		Assert.True(store.SpecialOfferExpired("timed"));
		Assert.False(store.SpecialOfferExpired("timed"));
		Assert.Equal(SpecialOfferData.SpecialOfferStatus.Bought, SpecialOfferData.GetOfferStatus("Bought"));
		Assert.Equal(SpecialOfferData.SpecialOfferStatus.NotSetted, SpecialOfferData.GetOfferStatus("bought"));

		Assert.Equal("energy_pack", store.GetOfferPack("energy_pack").id);
		Assert.Null(store.GetOfferPack("missing"));
	}

	[Theory]
	[InlineData("level12", "level", 12)]
	[InlineData("a5", "a", 5)]
	[InlineData("bonus", "bonus", 0)]
	[InlineData("123", null, 0)]
	public void RewardPrefixAndParameter(string id, string prefix, int parameter)
	{
		string actualPrefix;
		int actualParameter;
		RewardManager.GetRewardPrefixAndParamater(id, out actualPrefix, out actualParameter);
		Assert.Equal(prefix, actualPrefix);
		Assert.Equal(parameter, actualParameter);
	}
}
