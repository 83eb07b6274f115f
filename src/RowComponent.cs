/*
 * Lays out one row of a level from fixed pools of child objects: three gates, three loots and
 * three obstacle slots shared by holes and electric barriers. Display resets the pool cursors,
 * places each element of the row in the next slot at its path's x, hides slots left unused, then
 * moves the row above the previous element. The row falls through its Rigidbody2D velocity set by
 * UpdateSpeed; a gate failure, hole or barrier collision freezes it, and color-set changes recolor
 * every hole and barrier.
 */
using UnityEngine;
using ColorShape;

public class RowComponent : MonoBehaviour {
	private const int maxPool = 3;
	/// <summary>
	/// World height of one row; Display multiplies it by the row's Distance to space rows.
	/// </summary>
	private const float heightRow = 1;
	
	public GameObject gatePrefab;		// Hold the gameobject that monitor the collider gate
	public GameObject lootPrefab;
	public GameObject holePrefab;
	public GameObject electricBarrierPrefab;
	/// <summary>
	/// Indexed by each element's PathPosition; only the x of that path's transform is used.
	/// </summary>
	public GameObject[] Paths { get; set;} // Hold the paths wich contain waypoint for position
	
	private GameObject[] mGates;
	private GateComponent[] mGateComponents;
	private GameObject[] mLoots;
	private LootComponent[] mLootComponents;
	private GameObject[] mObstacles;
	private HoleComponent[] mHoleComponents;
	private ElectricBarrierComponent[] mElectricBarrierComponents;
	/// <summary>
	/// Cursors into the pools; a row with more elements of one kind than maxPool wraps back to slot
	/// 0 and reuses slots already filled for this row.
	/// </summary>
	private int mCurrentGate;			// Which gate to enable next during instanciate
	private int mCurrentLoot;
	private int mCurrentObstacle;
	/// <summary>
	/// Null until the first OnColorSetChanged event, and holes and barriers read it when placed, so
	/// that event must arrive before Display shows one.
	/// </summary>
	private ColorShape.RankColorSet mCurrentColorSet;
	
	private Vector2 mVelocity;			// Hold the velocity use by rigibody
	private Rigidbody2D mRb2D;
	/// <summary>
	/// Set by the three failure and collision callbacks; nothing in this class clears it.
	/// </summary>
	private bool mIsGameOver;
	
	void Awake() {
		// Creates the gates in the pool
		mGates = new GameObject[maxPool];
		mGateComponents = new GateComponent[maxPool];
		
		mLoots = new GameObject[maxPool];
		mLootComponents = new LootComponent[maxPool];
		
		// One shared pool for holes and barriers, filled with barriers at start; a slot swaps its
		// object for the other prefab on demand.
		mObstacles = new GameObject[maxPool];
		
		mHoleComponents = new HoleComponent[maxPool];
		mElectricBarrierComponents = new ElectricBarrierComponent[maxPool];
		
		for (int i = 0; i < maxPool; i++) {
			mGates[i] = Instantiate(gatePrefab, Vector3.zero, Quaternion.identity);
			mGates[i].transform.parent = transform;
			mGateComponents[i] = mGates[i].GetComponent<GateComponent>();
			
			mLoots[i] = Instantiate(lootPrefab, Vector3.zero, Quaternion.identity);
			mLoots[i].transform.parent = transform;
			mLootComponents[i] = mLoots[i].GetComponent<LootComponent>();
			
			mObstacles[i] = Instantiate(electricBarrierPrefab, Vector3.zero, Quaternion.identity);
			mObstacles[i].transform.parent = transform;
			mElectricBarrierComponents[i] = mObstacles[i].GetComponent<ElectricBarrierComponent>();
		}
		
		mRb2D = GetComponent<Rigidbody2D>();
	}
	
	private void OnEnable() {
		// Removed in OnDisable with the same handlers, so a disabled row stops reacting to color
		// and collision events.
		GameComponent.OnColorSetChanged += OnColorSetChanged;
		
		GameEventManager.OnGateFailed += OnGateFailed;
		GameEventManager.OnHoleCollided += OnHoleCollided;
		GameEventManager.OnBarrierCollided += OnBarrierCollided;
	}
	
	private void OnDisable() {
		GameComponent.OnColorSetChanged -= OnColorSetChanged;
		
		GameEventManager.OnGateFailed -= OnGateFailed;
		GameEventManager.OnHoleCollided -= OnHoleCollided;
		GameEventManager.OnBarrierCollided -= OnBarrierCollided;
	}
	
	private void FixedUpdate() {
		// Stop moving if game is over
		if (mIsGameOver) {
			// Repeated every physics step, so once the game is over any later UpdateSpeed call is
			// cancelled at the next step.
			UpdateSpeed(0.0f);
			return;
		}
	}
	
	public void Display(Row row, Vector2 positionLevelElementBefore) {
		LevelElement[] levelElements = row.LevelElements;
		
		mCurrentGate = 0;
		mCurrentLoot = 0;
		mCurrentObstacle = 0;
		
		// Children are placed at world y 0 while the row sits at the origin, so moving the row
		// afterwards carries them to its final height.
		transform.position = Vector3.zero;
		
		for (int i = 0; i < levelElements.Length; i++) {
			LevelElement levelElement = levelElements[i];
			if (levelElement == null) {
				continue;
			}
			
			if (levelElement is Gate) {
				InstanciateGate((Gate)levelElement);
				
			} else if (levelElement is Loot) {
				InstanciateLoot((Loot)levelElement);
				
			} else if (levelElement is Hole) {
				InstanciateHole((Hole)levelElement);
				
			} else if (levelElement is Barrier) {
				InstanciateBarrier((Barrier)levelElement);
			}
		}
		
		// Must follow the loop: each cursor now marks the first slot this row did not fill.
		ClearUnusedGates();
		ClearUnusedLoots();
		ClearUnusedObstacles();
		
		// Example: previous element at y 5 and a row Distance of 2 put this row at y 5 + 1 + 2 =
		// 8; z is fixed at 1.
		transform.position = new Vector3(0.0f, positionLevelElementBefore.y + heightRow + row.Distance * heightRow, 1.0f);
	}
	
	public void UpdateSpeed(float speed) {
		// Negative y, so a positive speed moves the row down the screen.
		mVelocity = new Vector2(0, -1.0f * speed);
		mRb2D.velocity = mVelocity;
	}
	
	// Instantiate a gate in our pool and set its position 
	private void InstanciateGate(Gate gate) {
		if (mCurrentGate >= maxPool) {
			// A fourth gate in one row lands back in slot 0, replacing the first.
			mCurrentGate = 0;
		}
		
		mGates[mCurrentGate].SetActive(true);
		mGateComponents[mCurrentGate].Gate = gate;
		mGateComponents[mCurrentGate].Reset();
		
		mGates[mCurrentGate].transform.position = new Vector2(Paths[gate.PathPosition].transform.position.x, 0.0f);
		
		mCurrentGate++;
	}
	
	private void ClearUnusedGates() {
		// Clear unused gates
		if (mCurrentGate >= maxPool) {
			// All slots were used, so there is nothing to hide.
			return;
		}
		
		// Example: two gates in a row leave the cursor at 2, so only slot 2 is checked and
		// disabled if still active.
		for (int i = mCurrentGate; i < maxPool; i++) {
			if (mGates[i] == null) {
				continue;
			}
			
			if (!mGates[i].activeSelf) {
				continue;
			}
			
			mGateComponents[i].Reset();
			mGateComponents[i].Gate = null;
			mGates[i].SetActive(false);
		}
	}
	
	// Instantiate a loot in our pool and set its position 
	private void InstanciateLoot(Loot loot) {
		if (mCurrentLoot >= maxPool) {
			mCurrentLoot = 0;
		}
		
		mLoots[mCurrentLoot].SetActive(true);
		mLootComponents[mCurrentLoot].Loot = loot;
		mLootComponents[mCurrentLoot].Reset();
		mLoots[mCurrentLoot].transform.position = new Vector2(Paths[loot.PathPosition].transform.position.x, 0.0f);
		
		mCurrentLoot++;
	}
	
	private void ClearUnusedLoots() {
		// Clear unused loots
		if (mCurrentLoot >= maxPool) {
			return;
		}
		
		for (int i = mCurrentLoot; i < maxPool; i++) {
			if (mLoots[i] == null) {
				continue;
			}
			
			if (!mLoots[i].activeSelf) {
				continue;
			}
			
			mLootComponents[i].Reset();
			// Same rule as for gates: slots from the cursor onward are reset, emptied and hidden.
			mLootComponents[i].Loot = null;
			mLoots[i].SetActive(false);
		}
	}
	
	// Instantiate a obstacle in our pool and set its position 
	private void InstanciateHole(Hole hole) {
		if (mCurrentObstacle >= maxPool) {
			mCurrentObstacle = 0;
		}
		
		// A slot still holding a barrier is replaced by a new hole instance; the old barrier
		// object is destroyed.
		if (mObstacles[mCurrentObstacle] == null || mObstacles[mCurrentObstacle].GetComponent<HoleComponent>() == null) {
			// Destroy takes effect at the end of the frame; the slot's old entry in
			// mElectricBarrierComponents keeps pointing at the destroyed component, which Unity
			// then compares equal to null.
			Destroy(mObstacles[mCurrentObstacle]);
			mObstacles[mCurrentObstacle] = Instantiate(holePrefab, Vector3.zero, Quaternion.identity);
			mObstacles[mCurrentObstacle].transform.parent = transform;
			mHoleComponents[mCurrentObstacle] = mObstacles[mCurrentObstacle].GetComponent<HoleComponent>();
		}
		
		mObstacles[mCurrentObstacle].SetActive(true);
		mObstacles[mCurrentObstacle].transform.position = new Vector2(Paths[hole.PathPosition].transform.position.x, 0.0f);
		mHoleComponents[mCurrentObstacle].Hole = hole;
		// Uses the current primary color, so holes placed later match the color OnColorSetChanged
		// gave earlier ones.
		mHoleComponents[mCurrentObstacle].color = mCurrentColorSet.GetPrimaryColor();
		
		mCurrentObstacle++;
	}
	
	private void InstanciateBarrier(Barrier barrier) {
		if (mCurrentObstacle >= maxPool) {
			mCurrentObstacle = 0;
		}
		
		// A slot holding a hole is likewise replaced by a new barrier instance.
		if (mObstacles[mCurrentObstacle] == null || mObstacles[mCurrentObstacle].GetComponent<ElectricBarrierComponent>() == null) {
			// Awake fills every slot with a barrier, so the first barriers reuse those objects
			// without instantiating.
			Destroy(mObstacles[mCurrentObstacle]);
			mObstacles[mCurrentObstacle] = Instantiate(electricBarrierPrefab, Vector3.zero, Quaternion.identity);
			mObstacles[mCurrentObstacle].transform.parent = transform;
			mElectricBarrierComponents[mCurrentObstacle] = mObstacles[mCurrentObstacle].GetComponent<ElectricBarrierComponent>();
		}
		
		mObstacles[mCurrentObstacle].SetActive(true);
		mObstacles[mCurrentObstacle].transform.position = new Vector2(Paths[barrier.PathPosition].transform.position.x, 0.0f);
		mElectricBarrierComponents[mCurrentObstacle].Barrier = barrier;
		mElectricBarrierComponents[mCurrentObstacle].nozzlesColor = mCurrentColorSet.GetPrimaryColor();
		
		mCurrentObstacle++;
	}
	
	private void ClearUnusedObstacles() {
		// Clear unused obstacles
		if (mCurrentObstacle >= maxPool) {
			return;
		}
		
		for (int i = mCurrentObstacle; i < maxPool; i++) {
			if (mObstacles[i] == null) {
				continue;
			}
			
			if (!mObstacles[i].activeSelf) {
				continue;
			}
			
			// Only deactivated; the hole or barrier data stays on the component until the slot is
			// filled again.
			mObstacles[i].SetActive(false);
		}
	}

	private void OnColorSetChanged(ColorShape.RankColorSet colorSet) {
		mCurrentColorSet = colorSet;
		
		// Walks both component arrays in full, inactive slots included, so hidden obstacles
		// already carry the new color when reused; null entries are skipped.
		for (int i = 0; i < mHoleComponents.Length; i++) {
			HoleComponent hole = mHoleComponents[i];
			if (hole != null) {
				hole.color = mCurrentColorSet.GetPrimaryColor();
			}
		}
		for (int i = 0; i < mElectricBarrierComponents.Length; i++) {
			ElectricBarrierComponent barrier = mElectricBarrierComponents[i];
			if (barrier != null) {
				barrier.nozzlesColor = mCurrentColorSet.GetPrimaryColor();
			}
		}
	}
	
	public GateComponent GetGateComponentForSymbol(Symbol symbol) {
		int i = 0;
		foreach (GameObject gameObject in mGates) {
			// activeSelf is checked before Gate, because cleared slots have Gate set to null;
			// returns the first active match in slot order, or null when none matches.
			if (gameObject != null && gameObject.activeSelf && mGateComponents[i] != null && mGateComponents[i].Gate.Symbol.Match(symbol)) {
				return mGateComponents[i];
			}
			i++;
		}
		return null;
	}
	
	public GateComponent GetGateComponentWithPathPosition(int pathPosition) {
		int i = 0;
		foreach (GameObject gameObject in mGates) {
			// Same scan as the symbol lookup, matching on path index instead; if two active gates
			// share a path, the lower slot wins.
			if (gameObject != null && gameObject.activeSelf && mGateComponents[i] != null && mGateComponents[i].Gate.PathPosition == pathPosition) {
				return mGateComponents[i];
			}
			i++;
		}
		return null;
	}
	
	// Callbacks
	private void OnGateFailed(GateComponent gateComponent) {
		mIsGameOver = true;
	}
	
	private void OnHoleCollided(HoleComponent holeComponent) {
		mIsGameOver = true;
	}
	
	private void OnBarrierCollided(ElectricBarrierComponent barrierComponent) {
		mIsGameOver = true;
	}
}
