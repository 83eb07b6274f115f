using UnityEngine;

/// <summary>
/// The barrier twin of HoleComponent: two nozzles with an electric arc between them.
/// </summary>
[ExecuteInEditMode]
public class ElectricBarrierComponent : MonoBehaviour {
	public Color nozzlesColor;
	public GameObject upNozzle;
	public GameObject downNozzle;
	public ElectricArcRenderer arcRenderer;
	public bool showUpNozzle = true;
	public bool showDownNozzle = true;

	SpriteRenderer mUpNozzleRenderer;
	SpriteRenderer mDownNozzleRenderer;

	/// <summary>
	/// Assigning a Barrier copies its nozzle visibility flags, as HoleComponent does.
	/// </summary>
	public Barrier Barrier {
		set {
			showUpNozzle = value.ShowUpNozzle;
			showDownNozzle = value.ShowDownNozzle;
		}
	}

	void Start() {
		mUpNozzleRenderer = upNozzle.GetComponent<SpriteRenderer>();
		mDownNozzleRenderer = downNozzle.GetComponent<SpriteRenderer>();
		// The arc runs from one nozzle to the other.
		arcRenderer.SetTargets(upNozzle.transform, downNozzle.transform);
	}

	void Update() {
		upNozzle.SetActive(showUpNozzle);
		downNozzle.SetActive(showDownNozzle);

		if (mUpNozzleRenderer.color != nozzlesColor) {
			mUpNozzleRenderer.color = nozzlesColor;
		}
		if (mDownNozzleRenderer.color != nozzlesColor) {
			mDownNozzleRenderer.color = nozzlesColor;
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.CompareTag("Player")) {
			GameEventManager.TriggerOnBarrierCollided(this);
		}
	}
}
