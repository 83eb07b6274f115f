/*
 * Lays out a hole obstacle every frame, in edit mode too. The nozzles sit just outside a gap of
 * height length, the mask stretches between their centers, the collider height matches length and
 * both nozzles take color. A Player-tagged object entering the trigger raises the hole-collided
 * event, on which HeroComponent calls Die.
 */
using UnityEngine;

[ExecuteInEditMode]
public class HoleComponent : MonoBehaviour {
	public float length = 1.0f;
	public float maskWidth = 1.0f;
	public Color color;
	public GameObject upNozzle;
	public GameObject downNozzle;
	public GameObject mask;
	public bool showUpNozzle = true;
	public bool showDownNozzle = true;

	BoxCollider2D mCollider;
	SpriteRenderer mUpNozzleRenderer;
	SpriteRenderer mDownNozzleRenderer;

	Hole mHole;

	public Hole Hole {
		get { return mHole; }
		set {
			mHole = value;
            showUpNozzle = mHole.ShowUpNozzle;
			showDownNozzle = mHole.ShowDownNozzle;
		}
	}

	void Start() {
		mCollider = GetComponent<BoxCollider2D>();
		mUpNozzleRenderer = upNozzle.GetComponent<SpriteRenderer>();
		mDownNozzleRenderer = downNozzle.GetComponent<SpriteRenderer>();
	}
	void Update() {
		// With length 2 and a nozzle 0.5 high the offset is 1.25, so the nozzle's inner edge lies
		// at 1, the gap's boundary.
		float nozzleOffset = (length + mUpNozzleRenderer.bounds.size.y) / 2;
		upNozzle.transform.localPosition = new Vector3(0, nozzleOffset);
		upNozzle.SetActive(showUpNozzle);

		nozzleOffset = (length + mDownNozzleRenderer.bounds.size.y) / 2;
		downNozzle.transform.localPosition = new Vector3(0, -nozzleOffset);
		downNozzle.SetActive(showDownNozzle);


		float maskSize = Vector3.Distance(upNozzle.transform.localPosition, downNozzle.transform.localPosition);
		mask.transform.localScale = new Vector3(maskWidth, Mathf.Abs(maskSize), 1.0f);

		mCollider.size = new Vector2(mCollider.size.x, length);

		if (mUpNozzleRenderer.color != color) {
			mUpNozzleRenderer.color = color;
		}
		if (mDownNozzleRenderer.color != color) {
			mDownNozzleRenderer.color = color;
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.CompareTag("Player")) {
			GameEventManager.TriggerOnHoleCollided(this);
		}
	}
}
