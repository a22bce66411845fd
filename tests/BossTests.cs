using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : TestScene
{
	[Fact]
	public void FightFollowsHitsHealsAndTheGameEvents()
	{
		DataManager data = SceneBuilder.CreateDataManager();
		GameSoundManager soundManager = SceneBuilder.CreateSoundManager("Hit", "Heal");
		GameController controller;
		SliceBar lifeBar;
		Boss boss = SceneBuilder.CreateBoss(soundManager, out controller, out lifeBar);
		controller.levelMode = LevelMode.Competitive;
		boss.Init(new LevelBossData(BossType.Iron, 3, 100f, 80f), controller, lifeBar);
		Assert.True(lifeBar.gameObject.activeSelf);
		Assert.Equal(80f, boss.hitPoint);
		EventManager.GameStart();

		boss.Hit(25f, 1f);
		Assert.Equal(1, boss.bossState);
		boss.Hit(20f, 1f);
		Assert.Equal(35f, boss.hitPoint);
		Assert.Equal(2, boss.bossState);
		Assert.Equal(35f / 80f, lifeBar.fill);
		boss.Heal(10f);
		Assert.Equal(1, boss.bossState);
		Assert.Equal(45f / 80f, lifeBar.fill);
		Assert.Equal(new[] { "Hit", "Hit", "Heal" }, boss.GetComponent<Animator>().triggers);
		Assert.Equal(new[] { "Hit", "Hit", "Heal" }, soundManager.GetComponent<AudioSource>().played.Select(p => p.Key.name));

		boss.Hit(100f, 1f);
		Assert.Equal(0f, boss.hitPoint);

		EventManager.GameReset();
		Assert.Equal(80f, boss.hitPoint);
		Assert.Equal(0, boss.bossState);
		EventManager.LevelComplete();
		Assert.True(data.isUserJustKickAssTheBoss);

		// The settings of a level are those of the highest level at or below it.
		Assert.Equal(9f, data.GetBoss(BossType.Iron).GetBossSettings(39).actionTimeMax[0]);
		Assert.Equal(8f, data.GetBoss(BossType.Iron).GetBossSettings(40).actionTimeMax[0]);
	}

	[Fact]
	public void Names()
	{
		Assert.Equal(BossType.Iron, Boss.GetType("Iron"));
		Assert.Equal(BossType.None, Boss.GetType("Dragon"));
		Assert.Equal(BossType.None, Boss.GetType(null));
		Assert.Equal("Smoke Bomber", Boss.GetLocalizedName(BossType.Smoke));
		Assert.Equal("He bends time and speeds up the shapes.", Boss.GetLocalizedInfo(BossType.Time));
		Assert.Null(Boss.GetLocalizedName(BossType.None));
		Assert.Null(Boss.GetLocalizedInfo(BossType.None));
	}
}
