using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DataManagerTests : TestScene
{
	[Fact]
	public void SavedStateIsReadBackByANewDataManager()
	{
		DataManager data = SceneBuilder.CreateDataManager();
		Assert.Equal(25, data.energyItem.count);
		Assert.Equal(3, data.GetInGameItem("Bomb").count);
		Assert.True(data.isSoundEnabled);
		Assert.Null(data.GetInGameItem("Sword"));

		data.SetHardCoin(7, false);
		data.SetSoftCoin(90, false);
		data.ChangeInGameItemCount(data.GetInGameItem("Bomb"), 8, false);
		data.userData.unlockedLevel = 6;
		data.userData.hasInfiniteEnergy = true;
		data.userData.CollectReward("daily1", false, false);
		data.userData.AddTimedRewardStatus("timed1", 1000, TimedRewardStatusData.TimedRewardStatus.Running, false);
		data.userData.ChangeSpecialStatus("offer1", 2, SpecialOfferData.SpecialOfferStatus.Running, 60, 2000, false);
		data.isSoundEnabled = false;
		Object.Destroy(data.gameObject);

		DataManager loaded = SceneBuilder.CreateDataManager();
		Assert.Same(loaded, DataManager.Instance);
		Assert.Equal(7, loaded.hardCoin);
		Assert.Equal(90, loaded.softCoin);
		Assert.Equal(8, loaded.GetInGameItem("Bomb").count);
		Assert.Equal(25, loaded.energyItem.count);
		Assert.True(loaded.IsUserEnergyInfinite);
		Assert.False(loaded.isSoundEnabled);
		Assert.True(loaded.userData.IsRewardCollected("daily1"));
		Assert.True(loaded.IsBoosterUnlocked(BoosterType.Freeze));
		Assert.False(loaded.IsBoosterUnlocked(BoosterType.Hint));
		TimedRewardStatusData timed = loaded.userData.GetTimedRewardStatus("timed1");
		Assert.Equal(TimedRewardStatusData.TimedRewardStatus.Running, timed.status);
		Assert.Equal(1000, timed.startTime);
		SpecialOfferData offer = loaded.userData.specialOffers[0];
		Assert.Equal(new object[] { "offer1", 2L, 60L, 2000L, SpecialOfferData.SpecialOfferStatus.Running }, new object[] { offer.id, offer.number, offer.duration, offer.endTime, offer.status });
	}

	[Fact]
	public void EnergyRules()
	{
		DataManager data = SceneBuilder.CreateDataManager();
		List<int> changes = new List<int>();
		System.Action<InGameItem> onChanged = item => changes.Add(item.count);
		EventManager.OnInGameItemChanged += onChanged;
		try
		{
			data.ChangeInGameItemCount(data.energyItem, 3, false);
			data.CostEnterGame();
			Assert.Equal(0, data.energyItem.count);

			data.userData.hasInfiniteEnergy = true;
			data.CostEnterGame();
			data.userData.hasInfiniteEnergy = false;

			data.GetEngeryPack(EnergyPack.MediumEnergyPack, 2);
			Assert.Equal(50, data.energyItem.count);
			Assert.Equal(new[] { 3, 0, 50 }, changes);
			Assert.Equal(50, UserData.Load().items["Energy"]);
		}
		finally
		{
			EventManager.OnInGameItemChanged -= onChanged;
		}
	}
}
