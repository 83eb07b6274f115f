/*
 * Tutorial hint tied to one gate: it slides down at a set speed, plays its intro when displayed
 * and its outro once the player passes that gate. It listens to gameplay events only while
 * enabled, and gate failures and collisions just set a game-over flag. Each frame the message is
 * copied into the label, in the editor as well because of ExecuteInEditMode.
 */
using TMPro;
using UnityEngine;

[ExecuteInEditMode]
public class TutorialFeedback : MonoBehaviour
{
    public string            message;
    public TextMeshPro       label;

    #region Instance methods

    #region MonoBehaviour

    void Awake()
    {
        mAnimator   = GetComponent<Animator>();
        mRb2D       = GetComponent<Rigidbody2D>();
        mIsDisplayed= false;
    }

    void Start()
    {
    }

    void Update()
    {
        // Comparing first means the label is reassigned only when the message changes.
        if(message != label.text)
        {
            label.text = message;
        }
    }

    void FixedUpdate()
    {
        if(mIsGameOver)
            return;
    }

    void OnEnable()
    {
        GameEventManager.OnGatePassed       += OnGatePassed;
        GameEventManager.OnGateFailed       += OnGateFailed;
        GameEventManager.OnHoleCollided     += OnHoleCollided;
        GameEventManager.OnBarrierCollided  += OnBarrierCollided;
    }

    void OnDisable()
    {
        GameEventManager.OnGatePassed       -= OnGatePassed;
        GameEventManager.OnGateFailed       -= OnGateFailed;
        GameEventManager.OnHoleCollided     -= OnHoleCollided;
        GameEventManager.OnBarrierCollided  -= OnBarrierCollided;
    }

    #endregion

    #region Display
    
    public void DisplayIntro()
    {
        mAnimator.SetTrigger("DisplayIntro");
        mIsDisplayed = true;
    }

    public void DisplayOutro()
    {
        mAnimator.SetTrigger("DisplayOutro");
    }

    #endregion

    #region Property

    public GateComponent AssociatedGateComponent
    {
        get { return mAssociatedGateComponent; }
        set { mAssociatedGateComponent = value; }
    }

    public bool IsDisplayed
    {
        get { return mIsDisplayed; }
    }

    #endregion

    #region Speed

    /// <summary>
    /// The velocity points straight down, so speed 3 gives (0, -3). This relies on Awake having
    /// fetched the Rigidbody2D.
    /// </summary>
    public void SetSpeed(float speed)
    {
        mVelocity = new Vector2(0f, -1f * speed);
        mRb2D.velocity = mVelocity;
    }

    #endregion

    #region Animator events

    /// <summary>
    /// Destroys the whole game object, not just this component.
    /// </summary>
    private void DestroyGameObject()
    {
        Destroy(gameObject);
    }

    #endregion

    #region GameEventManager callbacks

    /// <summary>
    /// Uses a reference comparison, so only the gate stored in AssociatedGateComponent triggers the
    /// outro.
    /// </summary>
    private void OnGatePassed(GateComponent gateComponent)
    {
        if(gateComponent == AssociatedGateComponent)
        {
            DisplayOutro();
        }
    }

    private void OnGateFailed(GateComponent gateComponent)
    {
        mIsGameOver = true;
    }

    private void OnHoleCollided(HoleComponent holeComponent)
    {
        mIsGameOver = true;
    }

    private void OnBarrierCollided(ElectricBarrierComponent barrierComponent)
    {
        mIsGameOver = true;
    }

    #endregion

    #endregion

    #region Members

    Animator            mAnimator;
    GateComponent       mAssociatedGateComponent;
    bool                mIsDisplayed;
    Vector2             mVelocity;
    Rigidbody2D         mRb2D;
    bool                mIsGameOver;

    #endregion
}
