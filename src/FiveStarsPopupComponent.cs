using UnityEngine;

/// <summary>
/// Shown after a five-star rating: rate the game on the store, or later.
/// </summary>
public class FiveStarsPopupComponent: MonoBehaviour
{
  public delegate void FiveStarsEvent();
  public event FiveStarsEvent OnLaterClick;
  public event FiveStarsEvent OnRateOnStoreClick;

  public void OnClickLater()
  {
    if (OnLaterClick != null)
    {
      OnLaterClick.Invoke();
    }
  }

  public void OnClickRateOnStore()
  {
    if (OnRateOnStoreClick != null)
    {
      OnRateOnStoreClick.Invoke();
    }
  }
}
