using UnityEngine;

/// <summary>
/// Base of the game board's buttons: the engine's mouse messages become OnButtonDown and OnButtonUp.
/// </summary>
public class GameBoardButton : MonoBehaviour
{
	protected virtual void Awake()
	{
	}

	protected virtual void OnEnable()
	{
	}

	void OnDisable()
	{
		UnsubscribeEvent();
	}

	protected virtual void OnDestroy()
	{
		UnsubscribeEvent();
	}

	protected virtual void UnsubscribeEvent()
	{
	}

	protected virtual void OnButtonDown()
	{
	}

	protected virtual void OnButtonUp(bool byTouch)
	{
	}

	void OnMouseDown()
	{
		OnButtonDown();
	}

	void OnMouseUpAsButton()
	{
		OnButtonUp(true);
	}
}
