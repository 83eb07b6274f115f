/*
 * Runs one play session on three lanes. It keeps a pool of seven row objects that are recycled in
 * a ring as rows enter this object's trigger, moves the hero one lane left or right from swipe or
 * touch input, and counts gates passed to pick the hero's symbol and the scroll speed from Level.
 * Gate, hole and barrier events from GameEventManager end the run, and pause events stop input. On
 * a first play it also drives a tutorial: four guided swipes, then three rows that freeze
 * scrolling when they arrive, until the hero is on the matching lane.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class LevelComponent: MonoBehaviour
{
  public GameObject[] paths;
  public GameObject hero;
  public GameObject rowPrefab;
  public GameObject tutorialPrefab;
  public Canvas canvas;
  public GameObject tutoSwipePrefab;
  public float maximumAllowedTouchTime = 0.3f;

  /// <summary>
  /// Size of the row ring; mRows and mRowComponents are indexed 0 to 6, and mCurrentRow wraps back
  /// to 0 after 6.
  /// </summary>
  const int maxRowPool = 7;
  private Level mLevel;
  private bool mIsGameOver;
  private GameObject[] mRows;
  private RowComponent[] mRowComponents;
  /// <summary>
  /// Ring slot that the next row is drawn into. After the initial fill it is back at 0, so the
  /// first recycled row reuses slot 0.
  /// </summary>
  private int mCurrentRow;
  private int mIndexRowForTuto;
  private HeroComponent mHeroComponent;
  /// <summary>
  /// Gates passed this run. It picks the hero symbol, selects which tutorial row is due (0, 2 or 4
  /// gates), and ends the tutorial at 5.
  /// </summary>
  private int mCountGatePassed;
  private bool mIsInTutoMode = false;
  private bool mTutoSwipeDone = false;
  /// <summary>
  /// Swipe tutorial progress: steps 0 and 1 expect a left swipe, steps 2 and 3 a right swipe, and 4
  /// means the swipe part is over (Awake sets 4 directly when the tutorial was already seen).
  /// </summary>
  private int mTutoSwipeStep;
  /// <summary>
  /// Set while the hero stands on the lane a tutorial row asks for, so no lane change is accepted;
  /// cleared by the next gate passed.
  /// </summary>
  private bool mBlockHeroMovement = false;
  private GameObject mTutoSwipe;
  private GameObject mFirstTutoGameObject;
  private TutorialFeedback mFirstTutorialFeedback;
  private Rigidbody2D mFirstTutoRigibody2D;
  private GameObject mSecondTutoGameObject;
  private TutorialFeedback mSecondTutorialFeedback;
  private GameObject mThirdTutoGameObject;
  private TutorialFeedback mThirdTutorialFeedback;
  private Rigidbody2D mSecondTutoRigibody2D;
  private PlayerManager.GameplayType mCachedGameplayMode;
  /// <summary>
  /// False between the pause and resume events; DetectTouchPosition reads no input while it is
  /// false.
  /// </summary>
  private bool mInteractable = true;

  /// <summary>
  /// Last speed pushed to the rows. It starts at 0, so the first non-zero UpdateSpeed call always
  /// reaches them.
  /// </summary>
  private float mCurrentSpeed;

  void Awake()
  {
    // Tutorial mode is used only when PlayerManager reports it not yet shown. Skipping it starts
    // the swipe step at 4, so every swipe-step gate in LeftTouched and RightTouched is already
    // passed.
    if(Singleton<PlayerManager>.Instance.IsTutoDisplayed())
    {
      mIsInTutoMode = false;
      mTutoSwipeStep = 4;
    }
    else
    {
      mIsInTutoMode = true;
      mTutoSwipeStep = 0;
    }
    mLevel = new Level(mIsInTutoMode);
    mCountGatePassed = 0;
    mCachedGameplayMode = Singleton<PlayerManager>.Instance.GetSelectedGameplay();
  }

  void Start()
  {
    mRows = new GameObject[maxRowPool];
    mRowComponents = new RowComponent[maxRowPool];
    // Rows are instantiated once here and reused for the whole run; each one is given the lane
    // transforms.
    for (int i = 0; i < maxRowPool; i++)
    {
      mRows[i] = Instantiate(rowPrefab, Vector3.zero, Quaternion.identity);
      mRowComponents[i] = mRows[i].GetComponent<RowComponent>();
      mRowComponents[i].Paths = paths;
    }
    mHeroComponent = hero.GetComponent<HeroComponent>();
    DisplayInitialRows();
  }

  void Update()
  {
    // After a game over, no input is read and no tutorial freeze can start.
    if (mIsGameOver)
      return;
    DetectTouchPosition();

    if(!mIsInTutoMode)
      return;

    // Each tutorial row is tied to a fixed ring slot (0, 2, 4). When that slot's row drops below y
    // 3.5 and its message is not yet shown, scrolling stops and the message appears; the reset
    // call then resumes at once if the hero already stands on the asked-for lane.
    if(mFirstTutoGameObject != null)
    {
      if (mRows[0].transform.position.y < 3.5f && !mFirstTutorialFeedback.IsDisplayed) // testing position to display tutorial
      {
        TimeScaleTutoMode(true);
        mFirstTutorialFeedback.DisplayIntro();
        ResetTimeScaleIfGoodPathPosition(mHeroComponent.Hero.PathPosition);
        // At most one tutorial row starts per frame.
        return;
      }
    }
    if(mSecondTutoGameObject != null)
    {
      if (mRows[2].transform.position.y < 3.5f && !mSecondTutorialFeedback.IsDisplayed) // testing position to display tutorial
      {
        TimeScaleTutoMode(true);
        mSecondTutorialFeedback.DisplayIntro();
        ResetTimeScaleIfGoodPathPosition(mHeroComponent.Hero.PathPosition);
        return;
      }
    }
    if(mThirdTutoGameObject != null)
    {
      if (mRows[4].transform.position.y < 3.5f && !mThirdTutorialFeedback.IsDisplayed) // testing position to display tutorial
      {
        TimeScaleTutoMode(true);
        mThirdTutorialFeedback.DisplayIntro();
        ResetTimeScaleIfGoodPathPosition(mHeroComponent.Hero.PathPosition);
      }
    }
  }


  private void OnEnable()
  {
    GameEventManager.OnGatePassed += OnGatePassed;
    GameEventManager.OnGateFailed += OnGateFailed;
    GameEventManager.OnHoleCollided += OnHoleCollided;
    GameEventManager.OnBarrierCollided += OnBarrierCollided;

    GameEventManager.OnGamePause += OnGamePause;
    GameEventManager.OnGameResume += OnGameResume;
  }
  private void OnDisable()
  {
    GameEventManager.OnGatePassed -= OnGatePassed;
    GameEventManager.OnGateFailed -= OnGateFailed;
    GameEventManager.OnHoleCollided -= OnHoleCollided;
    GameEventManager.OnBarrierCollided -= OnBarrierCollided;

    GameEventManager.OnGamePause -= OnGamePause;
    GameEventManager.OnGameResume -= OnGameResume;
  }

  private void OnTriggerEnter2D(Collider2D other)
  {
    // Each row entering the trigger causes the ring slot at mCurrentRow to be redrawn with the
    // next Level row, placed from the slot before it.
    if (other.GetComponent<RowComponent>() != null)
    {
      DisplayOneRow();
    }
  }

  private void DisplayInitialRows()
  {
    for (int i = 0; i < maxRowPool; i++)
    {
      var row = mLevel.GetRow();
      // Slot 0 goes to the fixed start height and sets the hero's first symbol; each later slot is
      // placed from the slot just before it.
      if (mCurrentRow == 0)
      {
        mRowComponents[mCurrentRow].Display(row, new Vector2(0.0f, 4.67f));
        UpdateHeroSymbol();
      }
      else
      {
        mRowComponents[mCurrentRow].Display(row, mRows[mCurrentRow - 1].transform.position);
      }
      // Called after Display so InitTutoRow reads the row's new position.
      InitTutoRow(mRowComponents[mCurrentRow]);
      mCurrentRow++;
      // After seven passes mCurrentRow wraps back to 0.
      if (mCurrentRow >= maxRowPool)
      {
        mCurrentRow = 0;
      }
    }
    StartGame();
  }

  private void DisplayOneRow()
  {
    var row = mLevel.GetRow();
    // Example: with mCurrentRow 0 the new row is placed from slot 6, which closes the ring.
    var idxRow = mCurrentRow == 0 ? maxRowPool - 1 : mCurrentRow - 1; // Find the previous row to position the new row right after
    mRowComponents[mCurrentRow].Display(row, mRows[idxRow].transform.position);
    mCurrentRow++; // Increase the current row 
    if (mCurrentRow >= maxRowPool)
    {
      mCurrentRow = 0; // checking Cycle
    }
  }

  private void StartGame()
  {
    // Outside the tutorial the rows get their speed now. In the tutorial no speed is pushed until
    // the fourth swipe reaches ResetTimeScaleIfGoodPathPosition.
    if (!mIsInTutoMode)
    {
      UpdateSpeed(mLevel.Speed);
    }
    else
    {
      StartCoroutine(DisplaySwipeTuto());
    }

  }

  private IEnumerator DisplaySwipeTuto()
  {
    // Raises the canvas that holds the swipe hint.
    canvas.sortingOrder = 1;
    // Step 0 creates the hint. Steps 1 to 3 hide it for 0.5 s and then show the next requested
    // swipe: left for step 1, right for steps 2 and 3.
    if (mTutoSwipeStep == 0)
    {
      mTutoSwipe = Instantiate(tutoSwipePrefab, canvas.transform);
      mTutoSwipe.GetComponent<TutorialSwipeComponent>().DisplayLeft();
    }
    else if (mTutoSwipeStep == 1)
    {
      mTutoSwipe.SetActive(false);
      yield return new WaitForSeconds(0.5f);
      // The fourth swipe can destroy the hint during the wait, so it is checked again after the
      // yield.
      if (mTutoSwipe != null)
      {
        mTutoSwipe.SetActive(true);
        mTutoSwipe.GetComponent<TutorialSwipeComponent>().DisplayLeft();
      }
    }
    else if (mTutoSwipeStep == 2)
    {
      mTutoSwipe.SetActive(false);
      yield return new WaitForSeconds(0.5f);
      if (mTutoSwipe != null)
      {
        mTutoSwipe.SetActive(true);
        mTutoSwipe.GetComponent<TutorialSwipeComponent>().DisplayRight();
      }
    }
    else if (mTutoSwipeStep == 3)
    {
      mTutoSwipe.SetActive(false);
      yield return new WaitForSeconds(0.5f);
      if (mTutoSwipe != null)
      {
        mTutoSwipe.SetActive(true);
        mTutoSwipe.GetComponent<TutorialSwipeComponent>().DisplayRight();
      }
    }
    yield return null;
  }


  private void InitTutoRow(RowComponent rowComponent)
  {
    if (!mIsInTutoMode)
    {
      return;
    }
    // Reads the slot's position after Display. The hint sits on the tutorial lane (0, 2 and 0 for
    // slots 0, 2 and 4), one unit below the row.
    var generatedRowPosition = mRows[mCurrentRow].transform.position;
    if (mCurrentRow == 0)
    {
      mFirstTutoGameObject = Instantiate(tutorialPrefab, Vector3.zero, Quaternion.identity);
      mFirstTutorialFeedback = mFirstTutoGameObject.GetComponent<TutorialFeedback>();
      // The gate on the hint's lane is stored so ResetTimeScaleIfGoodPathPosition can compare its
      // lane with the lane the hero moves to.
      GateComponent gateComponent = rowComponent.GetGateComponentWithPathPosition(0);
      mFirstTutoGameObject.transform.position = new Vector3(paths[0].transform.position.x,
                                                        generatedRowPosition.y - 1.0f,
                                                         generatedRowPosition.z);

      mFirstTutorialFeedback.message = Localizer.Shared.Localize("game.label.matchcolor");
      mFirstTutorialFeedback.AssociatedGateComponent = gateComponent;
    }
    else if(mCurrentRow == 2)
    {
      mSecondTutoGameObject = Instantiate(tutorialPrefab, Vector3.zero, Quaternion.identity);
      mSecondTutorialFeedback = mSecondTutoGameObject.GetComponent<TutorialFeedback>();
      GateComponent gateComponent = rowComponent.GetGateComponentWithPathPosition(2);
      mSecondTutoGameObject.transform.position = new Vector3(paths[2].transform.position.x,
                                                        generatedRowPosition.y - 1.0f,
                                                         generatedRowPosition.z);

      mSecondTutorialFeedback.message = Localizer.Shared.Localize("game.label.matchshape");
      mSecondTutorialFeedback.AssociatedGateComponent = gateComponent;
    }
    else if(mCurrentRow == 4)
    {
      mThirdTutoGameObject = Instantiate(tutorialPrefab, Vector3.zero, Quaternion.identity);
      mThirdTutorialFeedback = mThirdTutoGameObject.GetComponent<TutorialFeedback>();
      GateComponent gateComponent = rowComponent.GetGateComponentWithPathPosition(0);
      mThirdTutoGameObject.transform.position = new Vector3(paths[0].transform.position.x,
                                                        generatedRowPosition.y - 1.0f,
                                                         generatedRowPosition.z);

      mThirdTutorialFeedback.message = Localizer.Shared.Localize("game.label.matchboth");
      mThirdTutorialFeedback.AssociatedGateComponent = gateComponent;
    }
    
  }

  private void DisableGatesRow(GateComponent gateComponent)
  {
    // Disables collision on every GateComponent sharing the passed gate's parent, so none of that
    // row's gates collide any more.
    Transform parentNode = gateComponent.gameObject.transform.parent;
    for (int i = 0; i < parentNode.childCount; ++i)
    {
      GateComponent gate = parentNode.GetChild(i).GetComponent<GateComponent>();
      if (gate != null)
      {
        gate.DisabledCollision();
      }
    }
  }

  private void UpdateHeroSymbol()
  {
    // The symbol depends on the count of gates passed, so this runs after each gate and once for
    // the first row.
    Symbol symbol = mLevel.SelectSymbolForHero(mCountGatePassed);
    mHeroComponent.UpdateHeroSymbol(symbol);
  }

  private void DetectTouchPosition()
  {
    if(!mInteractable)
      return;

    // Swipe mode reads at most one direction per frame, and left is checked first.
    if(mCachedGameplayMode == PlayerManager.GameplayType.Swipe)
    {
      GestureDetector.sharedInstance.DetectSwipeUsingTouchInputOptimize();
      if(GestureDetector.sharedInstance.IsSwiping(SwipeDirection.Left))
      {
        LeftTouched();
      }
      else if(GestureDetector.sharedInstance.IsSwiping(SwipeDirection.Right))
      {
        RightTouched();
      }
      return;
    }

    if(mCachedGameplayMode == PlayerManager.GameplayType.Touch)
    {
      // Touch mode acts only on a single finger that has just gone down outside any UI element,
      // and the screen half chooses the direction. Screen.width / 2 is integer division, so with
      // width 1081 the split is at 540, and a touch at exactly x 540 does nothing.
      if (Input.touchCount == 1)
      {
        Touch e = Input.touches[0];

        if (EventSystem.current.IsPointerOverGameObject(e.fingerId))
        {
          return;
        }

        if (e.phase != TouchPhase.Began)
          return;

        if (e.position.x < Screen.width / 2)
        {
          LeftTouched();
        }
        else if (e.position.x > Screen.width / 2)
        {
          RightTouched();
        }
      }
      return;
    }
  }

  private void LeftTouched()
  {
    // During swipe steps 2 and 3 the tutorial expects right swipes, so left input is ignored.
    if(mIsInTutoMode && mTutoSwipeStep >= 2 && mTutoSwipeStep < 4)
      return;

    if(mBlockHeroMovement)
      return;
    // A tutorial swipe advances the step and shows the next hint; the hero still moves.
    if(mIsInTutoMode && mTutoSwipeStep < 4)
    {
      mTutoSwipeStep++;
      StartCoroutine(DisplaySwipeTuto());
    }
    int heroPathPosition = mHeroComponent.Hero.PathPosition;
    int movePosition = 0;
    // Lanes wrap: left from lane 0 goes to lane 2, and only this wrap passes true as the last
    // argument.
    if (heroPathPosition == 0)
    {
      movePosition = 2;
      mHeroComponent.MoveToPath(HeroComponent.MoveDirection.Left, movePosition, paths[movePosition].transform.position, true);
      ResetTimeScaleIfGoodPathPosition(movePosition);
    }
    else
    {
      movePosition = heroPathPosition - 1;
      mHeroComponent.MoveToPath(HeroComponent.MoveDirection.Left, movePosition, paths[movePosition].transform.position, false);
      ResetTimeScaleIfGoodPathPosition(movePosition);
    }
  }

  private void RightTouched()
  {
    // Steps 0 and 1 want left swipes, so right input is ignored until step 2.
    if(mIsInTutoMode && mTutoSwipeStep < 2)
      return;
    if(mBlockHeroMovement)
      return;
    if(mIsInTutoMode && mTutoSwipeStep < 4)
    {
      mTutoSwipeStep++;
      // The fourth swipe removes the hint instead of showing another.
      if(mTutoSwipeStep == 4)
      {
        Destroy(mTutoSwipe);
      }
      else
      {
        StartCoroutine(DisplaySwipeTuto());
      }
    }

    int heroPathPosition = mHeroComponent.Hero.PathPosition;
    int movePosition = 0;

    // Right from lane 2 wraps to lane 0, again passing true.
    if (heroPathPosition == 2)
    {
      movePosition = 0;
      mHeroComponent.MoveToPath(HeroComponent.MoveDirection.Right, movePosition, paths[movePosition].transform.position, true);
      ResetTimeScaleIfGoodPathPosition(movePosition);
    }
    else
    {
      movePosition = heroPathPosition + 1;
      mHeroComponent.MoveToPath(HeroComponent.MoveDirection.Right, movePosition, paths[movePosition].transform.position, false);
      ResetTimeScaleIfGoodPathPosition(movePosition);
    }
  }

  /// <summary>
  /// Resumes scrolling during the tutorial. The first call after the swipe steps finish starts the
  /// rows moving. After that, it resumes only when targetPathPosition is the lane of the due
  /// tutorial gate: gate count 0, 2 or 4 selects the first, second or third row. Example: after two
  /// gates, moving to lane 2 while the second row's gate is on lane 2 locks the hero and restores
  /// speed.
  /// </summary>
  private void ResetTimeScaleIfGoodPathPosition(int targetPathPosition)
  {
    if(!mIsInTutoMode)
      return;

    if(mTutoSwipeStep < 4)
      return;
      
    if (mTutoSwipeStep == 4 && !mTutoSwipeDone)
    {
      TimeScaleTutoMode(false);
      mTutoSwipeDone = true;
      return;
    }
    if((mFirstTutoGameObject != null && mCountGatePassed == 0 && mFirstTutorialFeedback.AssociatedGateComponent.Gate.PathPosition == targetPathPosition) || 
        (mSecondTutoGameObject != null && mCountGatePassed == 2 && mSecondTutorialFeedback.AssociatedGateComponent.Gate.PathPosition == targetPathPosition) ||
        (mThirdTutoGameObject != null && mCountGatePassed == 4 && mThirdTutorialFeedback.AssociatedGateComponent.Gate.PathPosition == targetPathPosition) )
    {
      // Keeps the hero on the right lane until the gate is passed.
      mBlockHeroMovement = true;
      TimeScaleTutoMode(false);
    }
  }

  private void OnGatePassed(GateComponent gateComponent)
  {
    // The count is raised before Level is told, so Level receives the new total (1 for the first
    // gate).
    mCountGatePassed++;
    mLevel.OnGatePassed(mCountGatePassed);
    // Five gates end the tutorial. The flag is cleared before TimeScaleTutoMode so UpdateSpeed
    // takes the Level speed instead of 2.75, and the tutorial is recorded in PlayerManager, which
    // Awake checks.
    if (mCountGatePassed == 5 && mIsInTutoMode)
    {
      mIsInTutoMode = false;
      TimeScaleTutoMode(false);
      Singleton<PlayerManager>.Instance.TutoDisplayed();
    }
    mBlockHeroMovement = false;
    DisableGatesRow(gateComponent);
    UpdateHeroSymbol();
    UpdateSpeed(mLevel.Speed);
  }

  private void UpdateSpeed(float speed)
  {
    // In the tutorial any positive speed becomes a fixed 2.75, while 0 passes through so the rows
    // can be frozen.
    if (mIsInTutoMode && speed > 0.0f)
    {
      speed = 2.75f;
    }
    float previousSpeed = mCurrentSpeed;
    mCurrentSpeed = speed;
    // An unchanged speed is not pushed again.
    if (previousSpeed == mCurrentSpeed)
    {
      return;
    }
    for (int i = 0; i < maxRowPool; ++i)
    {
      mRowComponents[i].UpdateSpeed(mCurrentSpeed);
    }
    if (!mIsInTutoMode)
    {
      return;
    }

    // Tutorial hints are given the same speed as the rows.
    if (mFirstTutorialFeedback != null)
    {
      mFirstTutorialFeedback.SetSpeed(mCurrentSpeed);
    }
    if (mSecondTutorialFeedback != null)
    {
      mSecondTutorialFeedback.SetSpeed(mCurrentSpeed);
    }
    if (mThirdTutorialFeedback != null)
    {
      mThirdTutorialFeedback.SetSpeed(mCurrentSpeed);
    }
  }

  private void OnGateFailed(GateComponent gateComponent)
  {
    // A failure stops input and tutorial handling in Update. The freeze is lifted, so the speed
    // and the canvas order return to normal.
    mIsGameOver = true;
    TimeScaleTutoMode(false);
  }

  private void OnHoleCollided(HoleComponent holeComponent)
  {
    mIsGameOver = true;
    TimeScaleTutoMode(false);
  }

  private void OnBarrierCollided(ElectricBarrierComponent barrierComponent)
  {
    mIsGameOver = true;
    TimeScaleTutoMode(false);
  }

  private void OnGamePause()
  {
    mInteractable = false;
  }

  private void OnGameResume()
  {
    mInteractable = true;
  }

  /// <summary>
  /// True freezes every row at speed 0 and raises the canvas; false restores the Level speed (2.75
  /// while still in the tutorial) and lowers the canvas.
  /// </summary>
  private void TimeScaleTutoMode(bool activate)
  {
    if(activate)
    {
      UpdateSpeed(0);
      canvas.sortingOrder = 1;
    }
    else
    {
      UpdateSpeed(mLevel.Speed);
      canvas.sortingOrder = 0;
    }
  }
}
