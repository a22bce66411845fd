/*
 * Base behaviour for a boss enemy: it keeps hit points, maps the remaining fraction to one of four
 * states and runs a timer that fires DoAction, a hook subclasses override. Awake must run before
 * Init, since Init writes the sound manager into the BossAnimator fetched there. Update counts the
 * timer down only while the game is playing and actions are enabled. Hit and Heal route through
 * SetHitPoint, which raises OnChangeBossHitPoint and, on a state change, OnChangeBossState, which
 * may zero or shorten the timer. Game lifecycle events from EventManager are subscribed in
 * OnEnable and dropped in OnDisable and OnDestroy.
 */
using System;
using UnityEngine;
using Ixtefen;

public class Boss : MonoBehaviour
{
	/// <summary>
	/// Highest state index, so every per-state array needs at least four entries (indices 0 to 3).
	/// </summary>
	protected const int _maxBossState = 3;

	protected GameController gameController;
	protected SliceBar lifeBar;
	protected AssetManager assetManager;
	protected GameSoundManager soundManager;
	protected BossAnimator bossAnimator;

	/// <summary>
	/// Seconds left before the next DoAction; Update counts it down.
	/// </summary>
	protected float actionTime;
	/// <summary>
	/// Reset sets it to zero; OnChangeBossState offers an immediate action only while it is zero.
	/// </summary>
	protected int actionCount;
	protected bool isPlaying;
    /// <summary>
    /// While false, Update and OnChangeBossState do nothing, so the timer neither runs nor changes.
    /// </summary>
    protected bool isActionEnabled;

	protected BossType _type;
	protected int _level;
	protected float _hitPoint;
	protected float _totalHitPoint;
	protected int _bossState;
	
	protected float[] actionTimeMax;
	protected float[] actionTimeMin;
	protected float[] actionOnceRatio;

	public int level { get { return _level; } }
	public float hitPoint { get { return _hitPoint; } }
	public float originalHitPoint { get { return _totalHitPoint; } }
	public int bossState { get { return _bossState; } }
	public int maxBossState { get { return _maxBossState; } }

	protected virtual void Awake()
	{
		bossAnimator = GetComponent<BossAnimator>();
	}

	public virtual void Init(LevelBossData levelBossData, GameController controller, SliceBar bossLifebar)
	{
		_type = levelBossData.type;
		_level = levelBossData.level;
		gameController = controller;
		assetManager = controller.assetManager;
		lifeBar = bossLifebar;
		soundManager = bossAnimator.soundManager = gameController.soundManager;

		lifeBar.gameObject.SetActive(true);
		
		_totalHitPoint = _hitPoint = levelBossData.GetBossHp(gameController.levelMode);
		
		// Runs after the hit points are set, so the per-state timing arrays are ready before any
		// hit can change the state.
		SetSettings(DataManager.Instance.GetBoss(_type).GetBossSettings(_level));
	}

	protected virtual void Start () 
	{
	}
	
	protected virtual void Update()
	{
		if (!isPlaying || !isActionEnabled)
			return;

		float dt = Time.deltaTime;

		// Once the timer is at or below zero, DoAction runs every frame until something sets
		// actionTime above zero again.
		if (actionTime > 0.0f)
		{
			actionTime -= dt;
		}
		else
		{
			DoAction();
		}
	}

	protected virtual void DoAction()
	{
	}

	protected virtual void StartAttack()
	{
		gameController.levelStats.BossAttacked(_type);
	}

	/// <summary>
	/// Uses the float overload of Random.Range, which can return either bound; the range comes from
	/// the current state's entries.
	/// </summary>
	protected virtual float GetActionTime()
	{
		return UnityEngine.Random.Range(actionTimeMin[_bossState], actionTimeMax[_bossState]);
	}

	protected virtual void SetSettings(BossData.BossSettings bossSettings)
	{
		float[] timeSetting = bossSettings.actionTimeMax;
		// Length above _maxBossState means at least one entry per state; on failure the error is
		// logged and the field keeps its previous value.
		if (timeSetting != null && timeSetting.Length > _maxBossState)
			actionTimeMax = Utils.CopyArray(ref timeSetting);
		else
			Debug.LogError("BOSS ERROR: ActionTimeMax ayarlarinda bir sorun var!");
			
		timeSetting = bossSettings.actionTimeMin;
		if (timeSetting != null && timeSetting.Length > _maxBossState)
			actionTimeMin = Utils.CopyArray(ref timeSetting);
		else
			Debug.LogError("BOSS ERROR: ActionTimeMin ayarlarinda bir sorun var!");
			
		timeSetting = bossSettings.actionOnceRatio;
		if (timeSetting != null && timeSetting.Length > _maxBossState)
			actionOnceRatio = Utils.CopyArray(ref timeSetting);
		else
			actionOnceRatio = new float[_maxBossState + 1];
	}

	public void Hit(float damage, float slicePower)
	{
		SetHitPoint(_hitPoint - damage);

		// Example: total 80, hit points 80, damage 30 gives 50 and ratio 0.625; SetHitPoint picks
		// state 1, since 50 is above 40 but not above 60.
		float ratio = _hitPoint / _totalHitPoint;
		lifeBar.SetPercentage(ratio, slicePower);
		bossAnimator.Hit(ratio);
	}

	public void Heal(float amount)
	{
		SetHitPoint(_hitPoint + amount);

		float ratio = _hitPoint / _totalHitPoint;
		lifeBar.SetPercentage(ratio, 0f);
		bossAnimator.Heal(ratio);
	}

	protected void SetHitPoint(float hitPoint)
	{
		hitPoint = Mathf.Clamp(hitPoint, 0f, 100f);

		// Returning here means OnChangeBossHitPoint only ever sees a nonzero change.
		if (hitPoint == _hitPoint)
			return;

		float change = hitPoint - _hitPoint;
		_hitPoint = hitPoint;

		OnChangeBossHitPoint(change);

		int newBossState = 0;

		if (_hitPoint > (_totalHitPoint * 0.75f))
			newBossState = 0;
		else if (_hitPoint > (_totalHitPoint * 0.5f))
			newBossState = 1;
		else if (_hitPoint > (_totalHitPoint * 0.25f))
			newBossState = 2;
		else if (_hitPoint > 0f)
			newBossState = 3;

		if (newBossState != _bossState)
		{
			// Changed state

			_bossState = newBossState;

			OnChangeBossState();
		}
	}

	protected virtual void OnChangeBossHitPoint(float change)
	{

	}

	protected virtual void OnChangeBossState()
	{
		if (!isActionEnabled)
			return;

		// When no action has been counted and the roll is below this state's ratio, zeroing the
		// timer makes Update call DoAction on the next frame.
		if (actionCount == 0 & actionOnceRatio[_bossState] > UnityEngine.Random.Range(0f, 1f))
		{
			actionTime = 0f;
		}
		else
		{
			// The timer is only shortened, never lengthened: with 5 seconds left, a draw of 3
			// gives 3 and a draw of 7 keeps 5.
			float time = GetActionTime();
			if (actionTime > time)
				actionTime = time;
		}
	}

	public static BossType GetType(string type)
	{
		BossType bossType = BossType.None;
		try
		{
			// Enum.Parse matches names case-sensitively; a null, empty or unknown name throws and
			// leaves BossType.None.
			bossType = (BossType)Enum.Parse(typeof(BossType), type);
		}
		catch (Exception)
		{
		}
		return bossType;
	}

	protected virtual void OnGameStart()
	{
		isPlaying = true;
	}

	/// <summary>
	/// Bound to OnGameReset; it restores full hit points and state 0 directly, without calling the
	/// change hooks or updating the life bar.
	/// </summary>
	protected virtual void Reset()
	{
		isPlaying = false;
		_hitPoint = _totalHitPoint;
		_bossState = 0;
		actionCount = 0;
		actionTime = 0f;
		bossAnimator.Reset();
	}

	protected virtual void OnGameOver()
	{
		isPlaying = false;
	}

	protected virtual void OnLevelComplete()
	{
		DataManager.Instance.isUserJustKickAssTheBoss = true;
		isPlaying = false;
	}

	protected virtual void OnShapeSliced(float slicePercentage)
	{
	}

	public static string GetLocalizedName(BossType type)
	{
		if (type == BossType.Smoke)
			return I2.Loc.LocalizationManager.GetTermTranslation("BOSS/SMOKE_BOMBER");
		else if (type == BossType.Iron)
			return I2.Loc.LocalizationManager.GetTermTranslation("BOSS/IRON_KING");
		else if (type == BossType.Time)
			return I2.Loc.LocalizationManager.GetTermTranslation("BOSS/TIME_BENDER");
		else if (type == BossType.General)
			return I2.Loc.LocalizationManager.GetTermTranslation("BOSS/GENERAL");

		// Types other than the four listed have no term and give null.
		return null;
	}

	public static string GetLocalizedInfo(BossType type)
	{
		if (type == BossType.Smoke)
			return I2.Loc.LocalizationManager.GetTermTranslation("BOSS/SMOKE_BOMBER_TEXT");
		else if (type == BossType.Iron)
			return I2.Loc.LocalizationManager.GetTermTranslation("BOSS/IRON_KING_TEXT");
		else if (type == BossType.Time)
			return I2.Loc.LocalizationManager.GetTermTranslation("BOSS/TIME_BENDER_TEXT");
		else if (type == BossType.General)
			return I2.Loc.LocalizationManager.GetTermTranslation("BOSS/GENERAL_TEXT");
	
		return null;
	}

	protected virtual void OnEnable()
	{
		RegisterEvents();
	}

	protected virtual void OnDisable()
	{
		UnregisterEvents();
	}

	protected virtual void OnDestroy()
	{
		// For a plain delegate event, removing a handler that is not present does nothing, so
		// running this after OnDisable is harmless.
		UnregisterEvents();
	}

	protected virtual void RegisterEvents()
	{
		EventManager.OnGameStart += OnGameStart;
		EventManager.OnGameReset += Reset;
		EventManager.OnGameOver += OnGameOver;
		EventManager.OnLevelComplete += OnLevelComplete;
		EventManager.OnShapeSliced += OnShapeSliced;
	}
	
	protected virtual void UnregisterEvents()
	{
		EventManager.OnGameStart -= OnGameStart;
		EventManager.OnGameReset -= Reset;
		EventManager.OnGameOver -= OnGameOver;
		EventManager.OnLevelComplete -= OnLevelComplete;
		EventManager.OnShapeSliced -= OnShapeSliced;
	}
}
