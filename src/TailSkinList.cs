/*
 * Horizontal snap list of trail skins built from pooled cells. Assigning Skins copies the array
 * and rebuilds the list, and Start rebuilds it too. A rebuild returns all cells to the pool and
 * then creates one cell per skin in list order, so a cell's screen index equals its skin's list
 * index. Clicking a cell either selects an owned skin or tries to buy it, and sends the player to
 * the store when the purchase fails.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI.Extensions;

[RequireComponent(typeof(UnityEngine.UI.ScrollRect), typeof(ObjectPool))]
public class TailSkinList : MonoBehaviour
{
    public TailSkin[] Skins
    {
        // The value must be non-null; ToList copies it, so later changes to the array don't reach
        // the list.
        set { mSkins = value.ToList(); RefreshDisplay(); }
    }

    public AudioClip clickFx;

    #region Unity Methods

    void Awake()
    {
        mScrollSnap = GetComponent<HorizontalScrollSnap>();
        mObjectPool = GetComponent<ObjectPool>();
    }

    void Start()
    {
        RefreshDisplay();
    }

    #endregion

    #region Product Management

    void RefreshDisplay()
    {
        RemoveCells();
        CreateCells();
    }

    void CreateCells()
    {
        foreach (TailSkin skin in mSkins)
        {
            GameObject cellGameObject = mObjectPool.Get(false);
            mScrollSnap.AddChild(cellGameObject, false);

            TailSkinCell cell = cellGameObject.GetComponent<TailSkinCell>();
            cell.Setup(skin);
            cell.OnCellButtonClicked += OnCellButtonClicked;
            cell.OnCellFocused += OnCellFocused;
        }
    }

    /// <summary>
    /// Handlers are removed before the cell is released, so a reused pooled cell never calls the
    /// list twice.
    /// </summary>
    void RemoveCells()
    {
        GameObject[] childs;
        mScrollSnap.RemoveAllChildren(out childs);
        foreach (GameObject cellGameObject in childs)
        {
            TailSkinCell cell       = cellGameObject.GetComponent<TailSkinCell>();
            cell.OnCellFocused      -= OnCellFocused;
            cell.OnCellButtonClicked -= OnCellButtonClicked;
            mObjectPool.Release(cellGameObject, true);
        }
    }

    void RefreshCells()
    {
        foreach (TailSkinCell cell in mScrollSnap.GetComponentsInChildren<TailSkinCell>())
        {
            cell.Refresh();
        }
    }

    #region Events

    /// <summary>
    /// Skins are matched by reference; a skin that isn't in the list leaves the scroll position
    /// unchanged.
    /// </summary>
    void OnCellFocused(TailSkin skin, TailSkinCell cell)
    {
        int index = mSkins.IndexOf(skin);
        if (index != -1)
            mScrollSnap.GoToScreen(index);
    }

    /// <summary>
    /// A successful selection or purchase refreshes every cell, because the previously selected
    /// skin changes its look too. A failed purchase records Customization as the return point, then
    /// loads the store scene in place of this one.
    /// </summary>
    void OnCellButtonClicked(TailSkin skin, TailSkinCell cell)
    {
        Singleton<SoundManager>.Instance.Play(clickFx);

        if (skin.IsUnlocked())
        {
            Singleton<PlayerManager>.Instance.SelectTailSkin(skin);
            RefreshCells();
        }
        else
        {
            bool purchaseResult = Singleton<PlayerManager>.Instance.UnlockTailSkin(skin);

            if (!purchaseResult)
            {
                NavigationInfo info = new NavigationInfo("Customization");
                Bridge<NavigationInfo>.TransferTo(Transition.Current, info);
                UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Store", UnityEngine.SceneManagement.LoadSceneMode.Single);
            }
            else
            {
                RefreshCells();

                AnalyticsColorShape.SendEventPurchasedTailSkin(skin.identifier);
            }
        }
    }

    #endregion

    #endregion

    #region Members

    HorizontalScrollSnap mScrollSnap;
    ObjectPool mObjectPool;
    List<TailSkin> mSkins = new List<TailSkin>();

    #endregion
}
