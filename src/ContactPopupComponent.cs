using UnityEngine;

/// <summary>
/// Shown after a rating of one to four stars: write to us, or later.
/// </summary>
public class ContactPopupComponent: MonoBehaviour
{
  public int countStars;

  public delegate void ContactEvent();
  public event ContactEvent OnLaterClick;
  public event ContactEvent OnContactClick;

  public void OnClickLater()
  {
    if (OnLaterClick != null)
    {
      OnLaterClick.Invoke();
    }
  }

  public void OnClickContact()
  {
    if (OnContactClick != null)
    {
      OnContactClick.Invoke();
    }
  }
}
