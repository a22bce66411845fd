/*
 * Shows an energy count as a badge number plus a ring of bar meshes and opens a purchase popup on
 * tap. Awake builds the ring and sets the starting state without animation, or switches to
 * infinite mode. Later item-change events go through AddEnergyAnim, which holds back new values
 * while an animation runs. Animation chains end in OnEnergyAnimDidFinish, which applies the held
 * value or clears isPlaying. OnChangeMajorValue and OnMajorLoseCount read the badge value stored
 * next to the Win and Lose animator triggers.
 */
using UnityEngine;
using Holoville.HOTween;

using TMPro;

/// <summary>
/// Button that shows the player's energy as a badge and a ring of bars, and opens the energy purchase popup when tapped.
/// </summary>
public class EnergyButton : GameBoardButton
{
	InGameItem energyItem = null;
	Animator animator = null;
	int maxMinor = 0;
	bool isPlaying = false;
	bool isPressed = false;

	DataManager dataManager = null;

	int energy = -1;
	int major = -1;
	int minor = -1;

	/// <summary>
	/// -1 means nothing is waiting; only the latest value is kept, so intermediate counts are
	/// skipped.
	/// </summary>
	int nextEnergyValue = -1;
	/// <summary>
	/// -1 means no badge update is pending.
	/// </summary>
	int majorValueForAnim = -1;

	GameObject[] bars = null;
	Material[] barMaterials = null;

	public GameObject badge = null;
	public TextMeshPro badgeLabel = null;
	public GameObject infinitySymbol = null;

	public GameObject energyBarPrefab = null;
	public GameObject energyLoseCountPrefab = null;

    public Sprite energyIcon = null;
    
	Color barColor = new Color(0.91f, 0.62f, 0.13f, 1f);

	float barSpace = 6f;

	protected override void Awake()
	{
		base.Awake();

		dataManager = DataManager.Instance;
		energyItem = dataManager.energyItem;
		animator = GetComponent<Animator>();
		maxMinor = dataManager.basicSettings.energyUnit;
		InitBars(maxMinor);

		if (!dataManager.userData.hasInfiniteEnergy)
		{
			SetEnegry(energyItem.count, false);
		}
		else
		{
			SetEnergyAsInfinite();
		}
	}

	void InitBars(int count)
	{
		bars = new GameObject[count];
		barMaterials = new Material[count];

		// The arc size uses maxMinor, not count; Awake passes the same value. Example: 5 bars with
		// 6-degree gaps gives (360 - 30) / 5 = 66 degrees each, starting at 0, 72, 144, 216 and
		// 288.
		float barSize = (360f - barSpace * maxMinor) / maxMinor;

		float currentAngle = 0f;

		for (int i = 0; i < count; i++)
		{
			GameObject bar = Instantiate(energyBarPrefab);
			bar.name = "Bar " + (i + 1);
			bars[i] = bar;
			Transform t = bar.transform;
			t.parent = this.transform;
			t.localPosition = new Vector3(0, 0, -0.1f);

			// Renderer.material returns a per-renderer instance, so each bar's color can be
			// tweened on its own.
			Material mat = bar.GetComponent<Renderer>().material;
			mat.color = barColor;
			barMaterials[i] = mat;

			BuildCircleMesh circle = bar.GetComponent<BuildCircleMesh>();
			circle.startAngle = currentAngle;
			circle.endAngle = currentAngle + barSize;
			currentAngle += barSpace + barSize;
		}
	}

	void AddEnergyAnim(int newEnergy)
	{
		if (isPlaying)
		{
			nextEnergyValue = newEnergy;
		}
		else
		{
			SetEnegry(newEnergy);
		}
		
	}

	void SetEnegry(int newEnergy, bool withAnimation = true)
	{
		// An unchanged count starts no animation and leaves isPlaying as it was.
		if (newEnergy == energy)
		{
			return;
		}

		int newMajor;
		int newMinor;

		Energy.GetEnergyCounts(newEnergy, out newMajor, out newMinor);

		if (withAnimation)
		{
			// This is set before dispatch because ShowMinorFillAnim can call OnEnergyAnimDidFinish
			// at once when the counts match, and that call clears it.
			isPlaying = true;
		}

		if (!withAnimation)
		{
			// if one minor remain, major's value should show at least 1.
			if (newMajor == 0)
			{
				newMajor = 1;
				newMinor = 0;
			}
			badgeLabel.text = newMajor.ToString();

			// change bar visbiliies
			for (int i = 0; i < bars.Length; i++)
			{
				bars[i].SetActive(i < newMinor);
			}
		}
		else
		{
			if (newEnergy < energy)
			{
				// If the badge number is unchanged, only the bars between the new and old minor
				// fade out.
				if (newMajor == major)
				{
					ShowMinorLostAnim(newMinor, minor);
				}
				else if (major != newMajor)
				{
					ShowMajorLostAnim(newMajor, major, newMinor, minor);
				}
				else
				{
					ShowMinorLostAnim(0, minor);
				}
                
			}
			else
			{
				if (major < newMajor)
				{
					ShowMajorWinAnim(newMajor, newMinor);
				}
				else
				{
					ShowMinorFillAnim(newMinor, minor, 0f);
				}
			}

		}

		// State moves to the target at once, so a later value is compared with the target, not
		// with what is still animating.
		energy = newEnergy;
		major = newMajor;
		minor = newMinor;
	}

	void SetEnergyAsInfinite()
	{
		infinitySymbol.gameObject.SetActive(true);
		badge.gameObject.SetActive(false);	

		KillAnimations();

		for (int i = 0; i < bars.Length; i++)
		{
			barMaterials[i].color = barColor;
			bars[i].SetActive(true);
		}
	}

	private void ShowMajorWinAnim(int newMajor, int newMinor)
	{
		// When the bar count drops while the badge rises, the extra bars fade; otherwise bars fill
		// after 0.3 seconds.
		if (newMinor < minor)
		{
			ShowMinorLostAnim(newMinor, minor);
		}
		else
		{
			ShowMinorFillAnim(newMinor, minor, 0.3f);
		}
		animator.SetTrigger("Win");
		majorValueForAnim = newMajor;
        
	}

	void ShowMajorLostAnim(int newMajor, int oldMajor, int newMinor, int oldMinor)
	{
		// All old bars fade, then bars refill from empty up to newMinor after a one-second delay.
		ShowMinorLostAnim(0, oldMinor);
		ShowMinorFillAnim(newMinor, 0, 1f);

		animator.SetTrigger("Lose");
		majorValueForAnim = newMajor;
	}

	void ShowMinorLostAnim(int newMinor, int oldMinor)
	{
		// The loop runs from the highest lit bar down; only the bar at index newMinor gets the
		// flag that ends the chain.
		for (int i = oldMinor - 1; i >= newMinor; i--)
		{
			// Each bar flashes white, then fades to transparent after 0.2 seconds over 0.5
			// seconds.
			barMaterials[i].color = Color.white;
			TweenParms parms = new TweenParms();
			parms.Delay(0.2f);
			parms.Prop("color", new Color(1f, 1f, 1f, 0f));
			parms.OnComplete(OnMinorLostAnimDidFinish, bars[i], i == newMinor);
			HOTween.To(barMaterials[i], 0.5f, parms);
		}
	}

	void OnMinorLostAnimDidFinish(TweenEvent e)
	{
		// The order here matches the OnComplete arguments: the bar first, then the last-bar flag.
		GameObject bar = (GameObject)((object[])e.parms)[0];
		bar.SetActive(false);

		if ((bool)((object[])e.parms)[1])
		{
			OnEnergyAnimDidFinish();
		}
	}

	void ShowMinorFillAnim(int newMinor, int oldMinor, float delay)
	{
		if (newMinor == oldMinor)
		{
			OnEnergyAnimDidFinish();
			return;
		}

		for (int i = oldMinor; i < newMinor; i++)
		{
			TweenParms parms = new TweenParms();
			// Bars start one after another. Example: with delay 0.3, bars 2 to 4 start at 0.4,
			// 0.45 and 0.5 seconds.
			parms.Delay(delay + i * 0.05f);
			parms.Prop("color", barColor);
			parms.OnStart(OnMinorFillAnimStart, bars[i], barMaterials[i]);
			// Only the highest bar reports completion, so the chain ends once.
			if (i == newMinor - 1)
			{
				parms.OnComplete(OnEnergyAnimDidFinish);
			}
			HOTween.To(barMaterials[i], 0.35f, parms);
		}
	}

	void OnMinorFillAnimStart(TweenEvent e)
	{
		GameObject bar = (GameObject)((object[])e.parms)[0];
		bar.SetActive(true);

		Material mat = (Material)((object[])e.parms)[1];
		Color color = barColor;
		// The bar fades in from transparent bar color, not from the white it faded out with.
		color.a = 0f;
		mat.color = color;
	}

	void KillAnimations()
	{
		animator.Stop();

		foreach (Material mat in barMaterials)
		{
			HOTween.Kill(mat);
		}
	}

	protected override void OnButtonDown()
	{
		base.OnButtonDown();
		isPressed = true;
	}

	protected override void OnButtonUp(bool byTouch)
	{
		base.OnButtonUp(byTouch);

		// Only a touch release after a press on this button opens the popup; infinite energy opens
		// nothing.
		if (isPressed && byTouch)
		{
			isPressed = false;

            if (dataManager.IsUserEnergyInfinite) return;
            
			Popup popup = PopupManager.CreateEnergyBuyBigPopup("EnergyButton", false);
			popup.Show(true, true);
		}
	}

	void OnChangeMajorValue()
	{
		// A stored value is applied once, then cleared.
		if (majorValueForAnim != -1)
		{
			badgeLabel.text = majorValueForAnim.ToString();
		}
		majorValueForAnim = -1;
        
	}

	void OnMajorLoseCount()
	{
		if (majorValueForAnim != -1)
		{
			badgeLabel.text = majorValueForAnim.ToString();
		}
		majorValueForAnim = -1;

		GameObject go = Instantiate(energyLoseCountPrefab);
		Vector3 pos = this.transform.position;
		// The counter spawns at the button, shifted 0.2 along negative z.
		pos.z -= 0.2f;
		go.transform.position = pos;
	}

	void OnInGameItemChanged(InGameItem item)
	{
		// Other items, and any changes made during infinite mode, are ignored.
		if (item.settings.key == InGameItemKeys.GetEnergyKey() && !dataManager.userData.hasInfiniteEnergy)
		{
			AddEnergyAnim(item.count);
		}
	}

	void OnEnergyAnimDidFinish()
	{
		// Replaying through SetEnegry with animation sets isPlaying again, so the chain goes on.
		if (nextEnergyValue != -1)
		{
			SetEnegry(nextEnergyValue);
			nextEnergyValue = -1;
		}
		else
		{
			isPlaying = false;
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		KillAnimations();
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		EventManager.OnInGameItemChanged += OnInGameItemChanged;
	}

	protected override void UnsubscribeEvent()
	{
		base.UnsubscribeEvent();

		// This undoes the subscription made in OnEnable.
		EventManager.OnInGameItemChanged -= OnInGameItemChanged;
	}
}
