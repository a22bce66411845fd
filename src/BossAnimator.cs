using UnityEngine;

/// <summary>
/// Plays the boss's hit and heal animations and sounds; it sits beside Boss and its Animator.
/// </summary>
public class BossAnimator : MonoBehaviour
{
	public GameSoundManager soundManager;

	private Animator animator;

	void Awake()
	{
		animator = GetComponent<Animator>();
	}

	public void Hit(float ratio)
	{
		animator.SetTrigger("Hit");
		soundManager.Play("Hit");
	}

	public void Heal(float ratio)
	{
		animator.SetTrigger("Heal");
		soundManager.Play("Heal");
	}

	public void Reset()
	{
		animator.Stop();
	}
}
