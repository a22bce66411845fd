using System.Linq;
using UnityEngine;
using Xunit;

public class EnergyButtonTests : TestScene
{
	readonly DataManager data;

	public EnergyButtonTests()
	{
		data = SceneBuilder.CreateDataManager();
	}

	EnergyButton CreateButton(int energy)
	{
		data.ChangeInGameItemCount(data.energyItem, energy, false);
		return SceneBuilder.CreateEnergyButton();
	}

	static bool[] Lit(EnergyButton button)
	{
		return SceneBuilder.EnergyBars(button).Select(b => b.activeSelf).ToArray();
	}

	[Fact]
	public void ShowsTheEnergyAndAnimatesAChangeAcrossALevel()
	{
		EnergyButton button = CreateButton(22);
		Assert.Equal("4", button.badgeLabel.text);
		Assert.Equal(new[] { true, true, false, false, false }, Lit(button));
		BuildCircleMesh third = SceneBuilder.EnergyBars(button)[2].GetComponent<BuildCircleMesh>();
		Assert.Equal(new[] { 144f, 210f }, new[] { third.startAngle, third.endAngle });

		data.CostEnterGame();
		SceneBuilder.Run(0.8f);
		// The Lose clip has set the badge and shown the lost count; the old bars have faded out.
		Assert.Equal("3", button.badgeLabel.text);
		Assert.Contains(Engine.objects, o => o.name == "EnergyLoseCount(Clone)");
		Assert.Equal(new[] { false, false, false, false, false }, Lit(button));

		SceneBuilder.Run(1f);
		Assert.Equal(new[] { true, true, false, false, false }, Lit(button));
		Material material = SceneBuilder.EnergyBars(button)[1].GetComponent<Renderer>().material;
		Assert.Equal(1f, material.color.a);
		Assert.Equal(0.91f, material.color.r, 3);
	}

	[Fact]
	public void AChangeWithinALevelFadesTheLostBarsAndTheLatestQueuedChangeFollows()
	{
		EnergyButton button = CreateButton(14);
		Assert.Equal(new[] { true, true, true, true, false }, Lit(button));

		data.ChangeInGameItemCount(data.energyItem, 12, false);
		SceneBuilder.Run(0.4f);
		data.ChangeInGameItemCount(data.energyItem, 13, false);
		data.ChangeInGameItemCount(data.energyItem, 11, false);
		Material fading = SceneBuilder.EnergyBars(button)[3].GetComponent<Renderer>().material;
		Assert.True(fading.color.a < 1f && fading.color.a > 0f);
		Assert.Equal(new[] { true, true, true, true, false }, Lit(button));

		SceneBuilder.Run(2f);
		Assert.Equal(new[] { true, false, false, false, false }, Lit(button));
		Assert.Equal("2", button.badgeLabel.text);

		data.ChangeInGameItemCount(data.energyItem, 13, false);
		SceneBuilder.Run(1f);
		Assert.Equal(new[] { true, true, true, false, false }, Lit(button));
	}

	[Fact]
	public void AGainIntoANewEnergyFadesTheOldBarsAndLaterChangesFollow()
	{
		EnergyButton button = CreateButton(24);

		data.ChangeInGameItemCount(data.energyItem, 25, false);
		SceneBuilder.Run(2f);
		Assert.Equal("5", button.badgeLabel.text);
		Assert.Equal(new[] { false, false, false, false, false }, Lit(button));

		data.ChangeInGameItemCount(data.energyItem, 28, false);
		SceneBuilder.Run(1f);
		Assert.Equal("5", button.badgeLabel.text);
		Assert.Equal(new[] { true, true, true, false, false }, Lit(button));
	}

	[Fact]
	public void ATapOpensTheEnergyPopupUnlessEnergyIsInfinite()
	{
		EnergyButton button = CreateButton(25);
		button.gameObject.SendMessage("OnMouseUpAsButton");
		Assert.DoesNotContain(Engine.objects, o => o.name == "EnergyBuyBigPopup");
		button.gameObject.SendMessage("OnMouseDown");
		button.gameObject.SendMessage("OnMouseUpAsButton");
		GameObject popup = Engine.objects.Single(o => o.name == "EnergyBuyBigPopup");
		Assert.True(popup.activeSelf);
		Object.Destroy(popup);
		Object.Destroy(button.gameObject);

		data.userData.hasInfiniteEnergy = true;
		button = CreateButton(3);
		Assert.True(button.infinitySymbol.activeSelf);
		Assert.False(button.badge.activeSelf);
		Assert.Equal(new[] { true, true, true, true, true }, Lit(button));
		button.gameObject.SendMessage("OnMouseDown");
		button.gameObject.SendMessage("OnMouseUpAsButton");
		Assert.DoesNotContain(Engine.objects, o => o.name == "EnergyBuyBigPopup");
	}
}
