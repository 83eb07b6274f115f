/*
 * Moves the hero sideways between lanes and ends its run on a fatal collision. MoveToPath stores
 * the direction, lane, end position and wrap flag, and SetTargetHeroPosition picks the first leg's
 * target. On each Update, MoveHero lerps toward that target over mFinishTime. A wrapping move runs
 * past the screen edge in the travel direction, jumps to the opposite edge, then runs to the end
 * position. Game events swap the symbol or call Die.
 */
using UnityEngine;

using ColorShape;

[RequireComponent(typeof(HeroRenderer))]
public class HeroComponent : MonoBehaviour {
	public float horizontalSpeedHero;
	public AudioClip moveFX1;
	public AudioClip moveFX2;
	public PolygonCollider2D[] colliders;
	public AudioClip dieFX;

	public enum MoveDirection {
		Right = 0,
		Left = 1
	}

	Hero mHero;
	HeroRenderer mHeroRenderer;

	Vector3 mTargetHeroPosition;
	Vector3 mStartHeroPosition;
	Vector3 mEndHeroPosition;
	bool mMoveWithLoop;
	MoveDirection mMoveDirection;
	float mHeroWidthSize;

	Animator mAnimator;
	float mFinishTime = 0.070f;
	int indexColliders = 0;
	ParticleSystem mParticleSystem;
	float mElapsedTime;

	public Hero Hero {
		get { return mHero; }
	}

	void Awake()
	{
		mHeroRenderer = GetComponent<HeroRenderer>();
		mHeroRenderer.Skin = Singleton<PlayerManager>.Instance.SelectedTailSkin;
		mParticleSystem = GetComponent<ParticleSystem>();
	}

	void Start() {
		mAnimator = GetComponent<Animator>();
		// This is the full symbol width; half of it is added beyond a screen edge so a wrapping
		// hero is placed entirely off screen.
		mHeroWidthSize = mHeroRenderer.SymbolSize.x;
		mTargetHeroPosition = transform.position;

		// MoveToPath and UpdateHeroSymbol use mHero without a null check, so they need Start to
		// have run; MoveHero skips a null hero.
		mHero = new Hero();
	}

	void Update() {
		MoveHero();
	}

	void OnEnable() {
		GameEventManager.OnHeroSymbolChange += OnHeroSymbolChange;
		GameEventManager.OnHoleCollided += OnHoleCollided;
		GameEventManager.OnBarrierCollided += OnBarrierCollided;
		GameEventManager.OnGateFailed += OnGateFailed;
	}

	void OnDisable() {
		GameEventManager.OnHeroSymbolChange -= OnHeroSymbolChange;
		GameEventManager.OnHoleCollided -= OnHoleCollided;
		GameEventManager.OnBarrierCollided -= OnBarrierCollided;
		GameEventManager.OnGateFailed -= OnGateFailed;
	}

	/// <summary>
	/// A new call during a move restarts the lerp from wherever the hero currently is.
	/// </summary>
	public void MoveToPath(MoveDirection moveDirection, int pathPosition, Vector3 endHeroPosition, bool isLoop) {
		mMoveDirection = moveDirection;
		mHero.PathPosition = pathPosition;
		mEndHeroPosition = endHeroPosition;
		mMoveWithLoop = isLoop;
		SetTargetHeroPosition();

		if (mMoveDirection == MoveDirection.Left) {
			Singleton<SoundManager>.Instance.Play(moveFX1, 0.50f);
		} else {
			Singleton<SoundManager>.Instance.Play(moveFX2, 0.50f);
		}
	}

	void MoveHero()
	{
		if (mHero == null || mHero.IsDead)
			return;

		// Lerp clamps t to 1 once the jump time has elapsed, but a + (b - a) may differ from b by
		// float rounding, so the target is compared approximately.
		if (Mathf.Approximately(transform.position.x, mTargetHeroPosition.x))
		{
			// At a target, a pending wrap starts its second leg; otherwise the hero rests until
			// the next MoveToPath.
			if (mMoveWithLoop)
			{
				Camera camera = Camera.main;

				if (mMoveDirection == MoveDirection.Right)
				{
					// Screen x 0 is the left edge and z 1 is the distance from the camera. A
					// rightward wrap re-enters half a width past the left edge, and a leftward one
					// half a width past the right edge.
					Vector3 toScreenPoint = new Vector3(0, 0, 1);
					Vector3 toWorldPoint = camera.ScreenToWorldPoint(toScreenPoint);
					transform.position = new Vector3(toWorldPoint.x - mHeroWidthSize / 2, transform.position.y, transform.position.z);
				}
				else if (mMoveDirection == MoveDirection.Left)
				{
					Vector3 toScreenPoint = new Vector3(Screen.width, 0, 1);
					Vector3 toWorldPoint = camera.ScreenToWorldPoint(toScreenPoint);
					transform.position = new Vector3(toWorldPoint.x + mHeroWidthSize / 2, transform.position.y, transform.position.z);
				}

				// Clearing the flag before SetTargetHeroPosition makes it take the else branch, so
				// the second leg runs from the new edge position to the end lane.
				mMoveWithLoop = false;
				SetTargetHeroPosition();
			}
			else
			{
				return;
			}
		}

		// With mFinishTime 0.07, after 0.035 s t is 0.5 and the hero is halfway; from 0.07 s on it
		// sits on the target.
		mElapsedTime += Time.deltaTime;
        transform.position = Vector3.Lerp(mStartHeroPosition, mTargetHeroPosition, mElapsedTime / mFinishTime);
	}

	/// <summary>
	/// Resets the timer and the lerp start. With the wrap flag set, the target lies half a width
	/// outside the edge the hero moves toward; otherwise it is the end lane.
	/// </summary>
	void SetTargetHeroPosition() {
		mElapsedTime = 0;
		mStartHeroPosition = transform.position;
		if (mMoveWithLoop) {
			if (mMoveDirection == MoveDirection.Left) {
				Vector3 toScreenPoint = new Vector3(0, 0, 1);
				Vector3 toWorldPoint = Camera.main.ScreenToWorldPoint(toScreenPoint);
				mTargetHeroPosition = new Vector3(toWorldPoint.x - mHeroWidthSize / 2, transform.position.y, transform.position.z);
			} else if (mMoveDirection == MoveDirection.Right) {
				Vector3 toScreenPoint = new Vector3(Screen.width, 0, 1);
				Vector3 toWorldPoint = Camera.main.ScreenToWorldPoint(toScreenPoint);
				mTargetHeroPosition = new Vector3(toWorldPoint.x + mHeroWidthSize / 2, transform.position.y, transform.position.z);
			}
		}  else {
			mTargetHeroPosition = mEndHeroPosition;
		}
	}

	void OnHeroSymbolChange(Symbol symbol) {
		UpdateHeroSymbol(symbol);
	}

	/// <summary>
	/// The renderer and collider follow later, in DisplaySymbol.
	/// </summary>
	public void UpdateHeroSymbol(Symbol symbol) {
		mHero.Symbol = symbol;
		mAnimator.SetTrigger("Change Symbol");
	}


	public Symbol GetHeroSymbol()
	{
		return mHero.Symbol;
	}

	/// <summary>
	/// Called from the animation event of "Change Symbol"; the Shape enum value
	/// indexes colliders, so the array needs one entry per shape in enum order.
	/// </summary>
	void DisplaySymbol() {
		mHeroRenderer.Symbol = mHero.Symbol;
		// Only the current shape's collider stays enabled; indexColliders, starting at 0, holds
		// the one to switch off next.
		colliders[indexColliders].enabled = false;
		indexColliders = (int)mHero.Symbol.Shape;
		colliders[indexColliders].enabled = true;
	}

	void OnHoleCollided(HoleComponent holeComponent) {
		Die();
	}

	void OnBarrierCollided(ElectricBarrierComponent barrierComponent) {
		Die();
	}

	void OnGateFailed(GateComponent gateComponent) {
		Die();
	}

	void Die() {
		mHero.IsDead = true;
		mAnimator.SetTrigger("Die");
		// The death burst takes the symbol's main color.
		var mainModule = mParticleSystem.main;
		mainModule.startColor = mHero.Symbol.Color.GetMainColor();
		mParticleSystem.Play();
		mHeroRenderer.StopTrail();
		Singleton<SoundManager>.Instance.Play(dieFX);
	}

	void HasDied() {
		GameEventManager.TriggerGameOver();
	}
}
