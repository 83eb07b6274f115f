/*
 * Displays one gate and judges the player against it. Setting Gate draws the symbol and shadow,
 * turns on only the collider matching the symbol's shape, and sets the rotation animation. A
 * living hero entering the trigger raises gate passed plus a highlight if CanPassGate allows it,
 * and gate failed otherwise.
 */
using UnityEngine;
using BayatGames.Windy;
using ColorShape;

public class GateComponent : MonoBehaviour
{
	public SymbolRenderer symbolRenderer;
	public SpriteRenderer shadowRenderer;
	public PolygonCollider2D[] colliders;

	public Gate Gate
	{
		get
		{
			return mGate;
		}
		set
		{
			Display(value);
		}
	}

	private Gate mGate;
	private Animator mAnimator;

	private int indexColliders;

	private void Awake()
	{
		mAnimator = GetComponent<Animator>();
	}

	/// <summary>
	/// A null gate is stored but leaves the previous symbol and collider as they were.
	/// </summary>
	private void Display(Gate gate)
	{
		mGate = gate;
		if (mGate == null) return;

		symbolRenderer.Symbol = gate.Symbol;
		shadowRenderer.sprite = AssetLoader.GetShadowSprite(gate.Symbol.Shape);

		// Colliders are indexed by the Shape value. The previous one is turned off before the new
		// one is turned on, so only one collider stays active. The array must be longer than the
		// largest shape value.
		colliders[indexColliders].enabled = false;
		indexColliders = (int) gate.Symbol.Shape;
		colliders[indexColliders].enabled = true;

		mAnimator.SetBool("shouldRotate", gate.IsRotating);
	}

	public void Reset()
	{
		mAnimator.Play("Idle");
		// Updating by epsilon applies the Idle state at once instead of waiting for the next
		// frame.
		mAnimator.Update(float.Epsilon);
	}

	public void DisabledCollision()
	{
		// Requires a gate to have been set; turns off the collider for its shape.
		indexColliders = (int) mGate.Symbol.Shape;
		colliders[indexColliders].enabled = false;
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.CompareTag("Player"))
		{
			Hero hero = other.GetComponent<HeroComponent>().Hero;
			if (hero.IsDead)
				return;

			if (hero.CanPassGate(this.Gate))
			{
				GameEventManager.TriggerOnGatePassed(this);
				mAnimator.SetTrigger("Highlight");
			}
			else
			{
				GameEventManager.TriggerOnGateFailed(this);
			}
		}
	}

}
