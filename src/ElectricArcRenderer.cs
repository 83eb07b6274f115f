/*
 * Draws a jagged line between two transforms. Rebuild spaces the renderer's points evenly downward
 * from the origin's y, and on a timer RandomizeMovingPoints pins the ends to origin and
 * destination and gives each inner point a new random x while keeping its y and z. Update reruns
 * Rebuild whenever numberOfMovingPoints no longer matches the renderer's point count.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
[ExecuteInEditMode]
public class ElectricArcRenderer : MonoBehaviour {
	public float minXAmplitude;		// Minimum amplitude on X Axis
	public float maxXAmplitude;		// Maximum amplitude on X Axis
	public Transform origin;
	public Transform destination;
	public int numberOfMovingPoints;//number of points between origin and destination
	public float updatesPerSecond = 1f;
	
	private LineRenderer mLineRenderer;
	private float mDurationSinceLastUpdate;
	private float NextUpdateThreshold {
		get {
			// Seconds between randomizations: 2 updates per second gives 0.5, and 0 gives
			// infinity, so the points never move.
			return 1f / updatesPerSecond;
		}
	}
	private float mUpdatesThreshold;
	
	private Vector3[] mCachedPositions;
	
	private void Awake() {
		mLineRenderer = GetComponent<LineRenderer>();
		mCachedPositions = new Vector3[2 + numberOfMovingPoints];
		Rebuild();
	}
	
	// Update is called once per frame
	private void Update () {
		// Also runs in edit mode, so a changed point count is picked up without entering play
		// mode.
		if (numberOfMovingPoints != mLineRenderer.positionCount - 2) {
			Rebuild();
		}
		
		if (mDurationSinceLastUpdate >= NextUpdateThreshold) {
			RandomizeMovingPoints();
			mDurationSinceLastUpdate = 0.0f;
		}
		mDurationSinceLastUpdate += Time.deltaTime;
	}
	
	public void SetTargets(Transform newOrigin, Transform newDestination) {
		origin.position = newOrigin.position;
		destination.position = newDestination.position;
	}
	
	private void RandomizeMovingPoints() {
		// With no moving points there is nothing to randomize.
		if (mLineRenderer.positionCount <= 2) {
			return;
		}
		
		mCachedPositions[0] = origin.transform.localPosition;
		// The last index follows the renderer's count, which Rebuild keeps equal to the cached
		// array's length.
		mCachedPositions[mLineRenderer.positionCount - 1] = destination.transform.localPosition;
		for (int i = 1; i < mLineRenderer.positionCount - 1; i++) {
			// Random.Range with floats can return either bound, so x lies in [minXAmplitude,
			// maxXAmplitude].
			float rndX = UnityEngine.Random.Range(minXAmplitude, maxXAmplitude);
			Vector3 currentPosition = mCachedPositions[i];
			mCachedPositions[i] = new Vector3(rndX, currentPosition.y, currentPosition.z);
			
		}
		mLineRenderer.SetPositions(mCachedPositions);
	}
	
	private void Rebuild() {
		mLineRenderer.positionCount = 2 + numberOfMovingPoints;
		int sections = mLineRenderer.positionCount - 1;

		// Full 3D distance between the endpoints, used as the line's vertical length.
		float distanceY = Mathf.Abs(Vector3.Distance(origin.localPosition, destination.localPosition));
		float yInterval = distanceY / sections;// y between each sections
		float yCurrent = origin.localPosition.y;
		
		Vector3[] positionsInLocalCoordinates = new Vector3[mLineRenderer.positionCount];
		for (int i = 0; i < mLineRenderer.positionCount; i++) {
			// Example: 3 moving points give 5 positions and 4 sections; origin y 1 and distance 2
			// give an interval of 0.5, so y runs 1, 0.5, 0, -0.5, -1 with x and z at 0.
			positionsInLocalCoordinates[i] = new Vector3(0, yCurrent - (i * yInterval), 0);//compute all position en local coordinates between destination and origin
		}
		
		mLineRenderer.SetPositions(positionsInLocalCoordinates);
		
		// Later randomizations reuse these y values for the inner points, so their spacing changes
		// only on the next Rebuild.
		mCachedPositions = positionsInLocalCoordinates;
	}
}
