// Builds the game scene's objects as a scene file would: public fields set on an inactive object,
// then the object activated, so Awake finds them. The example and the tests share it.
using System.Linq;
using TMPro;
using UnityEngine;

public static class SceneBuilder
{
	public const float frameTime = 0.05f;

	/// <summary>
	/// The game's data root; it comes first, since the other objects read it in Awake.
	/// </summary>
	public static DataManager CreateDataManager()
	{
		return new GameObject("DataManager").AddComponent<DataManager>();
	}

	/// <summary>
	/// A GameSoundManager with an AudioSource and a clip for each name.
	/// </summary>
	public static GameSoundManager CreateSoundManager(params string[] clipNames)
	{
		GameObject go = new GameObject("SoundManager");
		go.SetActive(false);
		go.AddComponent<AudioSource>();
		GameSoundManager soundManager = go.AddComponent<GameSoundManager>();
		soundManager.sounds = new SoundManager.SoundItem[clipNames.Length];
		for (int i = 0; i < clipNames.Length; i++)
			soundManager.sounds[i] = new SoundManager.SoundItem { name = clipNames[i], sound = new AudioClip { name = clipNames[i] } };
		go.SetActive(true);
		return soundManager;
	}

	/// <summary>
	/// The energy button with its bar prefab, badge, infinity symbol, lose-count prefab, and an Animator
	/// whose Win and Lose clips call the button's methods.
	/// </summary>
	public static EnergyButton CreateEnergyButton()
	{
		GameObject barPrefab = new GameObject("EnergyBar");
		barPrefab.AddComponent<Renderer>();
		barPrefab.AddComponent<BuildCircleMesh>();
		GameObject loseCountPrefab = new GameObject("EnergyLoseCount");

		GameObject go = new GameObject("EnergyButton");
		go.SetActive(false);
		Animator animator = go.AddComponent<Animator>();
		animator.SetClipEvents("Win", "OnChangeMajorValue");
		animator.SetClipEvents("Lose", "OnMajorLoseCount");
		EnergyButton button = go.AddComponent<EnergyButton>();
		button.badge = new GameObject("Badge");
		button.badge.transform.parent = go.transform;
		button.badgeLabel = button.badge.AddComponent<TextMeshPro>();
		button.infinitySymbol = new GameObject("InfinitySymbol");
		button.infinitySymbol.transform.parent = go.transform;
		button.infinitySymbol.SetActive(false);
		button.energyBarPrefab = barPrefab;
		button.energyLoseCountPrefab = loseCountPrefab;
		go.SetActive(true);
		return button;
	}

	/// <summary>
	/// The energy button's bars, in the order it made them.
	/// </summary>
	public static GameObject[] EnergyBars(EnergyButton button)
	{
		return Engine.objects.Where(o => o.transform.parent == button.transform && o.GetComponent<Renderer>() != null).ToArray();
	}

	/// <summary>
	/// A GameController with the sound manager, a Boss with its BossAnimator and Animator, and its
	/// life bar, inactive until the boss's Init.
	/// </summary>
	public static Boss CreateBoss(GameSoundManager soundManager, out GameController controller, out SliceBar lifeBar)
	{
		controller = new GameObject("GameController").AddComponent<GameController>();
		controller.soundManager = soundManager;
		controller.assetManager = controller.gameObject.AddComponent<AssetManager>();
		lifeBar = new GameObject("BossLifeBar").AddComponent<SliceBar>();
		lifeBar.gameObject.SetActive(false);
		GameObject go = new GameObject("Boss");
		go.AddComponent<Animator>();
		go.AddComponent<BossAnimator>();
		return go.AddComponent<Boss>();
	}

	/// <summary>
	/// Runs the engine's frames for that long.
	/// </summary>
	public static void Run(float seconds)
	{
		for (float t = 0f; t < seconds; t += frameTime)
			Engine.Frame(frameTime);
	}
}
