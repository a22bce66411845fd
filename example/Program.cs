// The start: plays the engine's part for one game scene and prints what the scene shows.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// ShowEnergy reads DataManager.Instance, set in this component's Awake.
/// </summary>
static class Program
{
	static EnergyButton button;
	static AudioSource audio;

	static void Main()
	{
		// A new player each run.
		Application.persistentDataPath = Directory.CreateTempSubdirectory("scene").FullName;

		DataManager dataManager = SceneBuilder.CreateDataManager();
		GameSoundManager soundManager = SceneBuilder.CreateSoundManager("Hit", "Heal");
		// ShowBoss reads the last entry this source played, its clip and volume.
		audio = soundManager.GetComponent<AudioSource>();
		button = SceneBuilder.CreateEnergyButton();
		GameController controller;
		SliceBar lifeBar;
		// The controller and life bar come back as out values for the boss's Init below.
		Boss boss = SceneBuilder.CreateBoss(soundManager, out controller, out lifeBar);

		ShowEnergy("The scene starts");

		SceneManager.LoadGame(1);
		// Runs frames of 0.05 s for two seconds before the energy is printed.
		SceneBuilder.Run(2f);
		ShowEnergy("LoadGame(1) spends one energy; the engine is asked for " + Application.loadedLevelName + ", which loads " + SceneManager.GetSceneNameToLoad());

		// The two messages act as one tap, down then up.
		button.gameObject.SendMessage("OnMouseDown");
		button.gameObject.SendMessage("OnMouseUpAsButton");
		// Names each active object that has a Popup, which is how opened popups show here.
		Console.WriteLine("== A tap on the energy button opens: " + string.Join(", ", Engine.objects.Where(o => o.activeSelf && o.GetComponent<Popup>() != null).Select(o => o.name)));

		RewardData gift = dataManager.rewardManager.GetReward("gift1");
		dataManager.rewardManager.CollectReward(gift, "Example");
		SceneBuilder.Run(2f);
		ShowEnergy("Reward gift1 collected: soft coins " + dataManager.softCoin + ", bombs " + dataManager.GetInGameItem("Bomb").count);

		// Iron boss at level 1 with 100 hit points in each mode.
		boss.Init(new LevelBossData(BossType.Iron, 1, 100f, 100f), controller, lifeBar);
		Console.WriteLine("== The boss: " + Boss.GetLocalizedName(BossType.Iron) + ". " + Boss.GetLocalizedInfo(BossType.Iron));
		EventManager.GameStart();
		Console.WriteLine("   GameStart: hit points " + boss.hitPoint + ", stage " + boss.bossState + ", life bar " + lifeBar.fill.ToString("0.00"));
		// Four hits total 85 of the 100 hit points; each is followed by 0.1 s of frames before
		// printing.
		foreach (float damage in new[] { 20f, 20f, 20f, 25f })
		{
			boss.Hit(damage, 1f);
			SceneBuilder.Run(0.1f);
			ShowBoss(boss, lifeBar, "Hit for " + damage);
		}
		boss.Heal(10f);
		SceneBuilder.Run(0.1f);
		ShowBoss(boss, lifeBar, "Heal for 10");
		EventManager.LevelComplete();
		Console.WriteLine("== Level complete; the boss was beaten: " + dataManager.isUserJustKickAssTheBoss);
	}

	/// <summary>
	/// Prints the energy count in bars beside the badge text and how many bars are active.
	/// </summary>
	static void ShowEnergy(string title)
	{
		GameObject[] bars = SceneBuilder.EnergyBars(button);
		Console.WriteLine("== " + title);
		Console.WriteLine("   energy " + DataManager.Instance.energyItem.count + " bars: badge " + button.badgeLabel.text + ", lit bars " + bars.Count(b => b.activeSelf) + " of " + bars.Length);
	}

	/// <summary>
	/// Uses the last sound the AudioSource recorded; Last throws if none was played yet.
	/// </summary>
	static void ShowBoss(Boss boss, SliceBar lifeBar, string title)
	{
		var last = audio.played.Last();
		Console.WriteLine("== " + title);
		Console.WriteLine("   hit points " + boss.hitPoint + " of " + boss.originalHitPoint + ", stage " + boss.bossState + ", life bar " + lifeBar.fill.ToString("0.00") + ", sound " + last.Key.name + " at volume " + last.Value);
	}
}
