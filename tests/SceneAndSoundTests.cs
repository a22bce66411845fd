/*
 * Exercises scene loading and sound playback through the static SceneManager, EventManager and
 * SoundManager. Game and map loads first switch to the Loader scene, while SceneManager keeps the
 * name of the next scene and a Hashtable of arguments for it. A scene-change event is expected
 * only when the scene really changes, and plays are dropped while the data manager's sound setting
 * is off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneAndSoundTests : TestScene
{
	[Fact]
	public void LoadGameChargesEnergyAndGoesThroughTheLoader()
	{
		DataManager data = SceneBuilder.CreateDataManager();
		List<int> loads = new List<int>();
		Action<int> onLoad = loads.Add;
		// EventManager is static, so each handler is removed in a finally block to keep it from
		// firing in later tests.
		EventManager.OnLevelLoadStart += onLoad;
		try
		{
			SceneManager.LoadGame(7, 2);
		}
		finally
		{
			EventManager.OnLevelLoadStart -= onLoad;
		}
		Assert.Equal(20, data.energyItem.count);
		Assert.Equal(new[] { 7 }, loads);
		Assert.Equal("Loader", Application.loadedLevelName);
		Assert.Equal("Loader", SceneManager.currentSceneName);
		Assert.Equal("Game", SceneManager.GetSceneNameToLoad());
		Hashtable arguments = SceneManager.GetSceneArguments();
		Assert.Equal(new object[] { 7, 2 }, new[] { arguments["level"], arguments["boss_booster"] });
	}

	[Fact]
	public void SceneChangesAreRaisedOnceAndHashNeedsPairs()
	{
		List<string> scenes = new List<string>();
		Action<string> onChanged = scenes.Add;
		EventManager.OnSceneChanged += onChanged;
		try
		{
			SceneManager.LoadScene("Title");
			// Loading the scene that is already shown must not raise a second event, so only Title
			// and Shop are expected.
			SceneManager.LoadScene("Title");
			SceneManager.LoadSceneAsync("Shop");
		}
		finally
		{
			EventManager.OnSceneChanged -= onChanged;
		}
		Assert.Equal(new[] { "Title", "Shop" }, scenes);
		Assert.Equal("Shop", Application.loadedLevelName);

		SceneManager.LoadMap(4, true, MapMenu.ShowReason.LevelComplete);
		Assert.Equal("Menu", SceneManager.GetSceneNameToLoad());
		Assert.Equal(MapMenu.ShowReason.LevelComplete, SceneManager.GetSceneArguments()["show_reason"]);
		Assert.Equal(4, SceneManager.GetSceneArguments().Count);
		// Three items cannot form key-value pairs, so Hash gives null.
		Assert.Null(SceneManager.Hash("level", 1, "odd"));
	}

	[Fact]
	public void SoundFollowsTheSoundSetting()
	{
		DataManager data = SceneBuilder.CreateDataManager();
		GameSoundManager sound = SceneBuilder.CreateSoundManager("Hit");
		// Each play that passes the checks is recorded here as a clip and volume pair.
		List<KeyValuePair<AudioClip, float>> played = sound.GetComponent<AudioSource>().played;
		Assert.Same(sound, SoundManager.Instance);

		sound.Play("Hit", 0.5f);
		sound.Play("Unknown");
		Assert.Equal("Hit", played.Single().Key.name);
		Assert.Equal(0.5f, played.Single().Value);

		data.isSoundEnabled = false;
		sound.Play("Hit");
		sound.Play(new AudioClip());
		Assert.Single(played);
		Assert.False(UserData.Load().isSoundEnabled);

		data.isSoundEnabled = true;
		sound.Play("Hit");
		Assert.Equal(2, played.Count);
	}
}
