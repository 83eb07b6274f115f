/*
 * Turns the pause popup's button clicks into C# events for whoever owns the popup. The Escape key,
 * which Unity also reports for the Android back button, acts as resume in every frame the popup is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePopupComponent: MonoBehaviour
{
  public Button exitButton;
  public Button controlsButton;
  
  public delegate void PauseEvent();
  public event PauseEvent OnExitButtonClick;
  public event PauseEvent OnResumeButtonClick;
  public event PauseEvent OnTutorialButtonClick;
  public event PauseEvent OnGameplayButtonClick;

  void Start()
  {

  }

  // Update is called once per frame
  void Update()
  {
    BackTouchAndroid();
    HandleAppleTVMenuButton();
  }

  public void OnExitButtonClicked()
  {
    // The null check skips invoking an event that has no subscribers; the other handlers follow
    // the same pattern.
    if (OnExitButtonClick != null)
    {
      OnExitButtonClick.Invoke();
    }
  }

  public void OnResumeButtonClicked()
  {
    if (OnResumeButtonClick != null)
    {
      OnResumeButtonClick.Invoke();
    }
  }

  public void OnTutorialButtonClicked()
  {
    if (OnTutorialButtonClick != null)
    {
      OnTutorialButtonClick.Invoke();
    }
  }

  public void OnGameplayButtonClicked()
  {
    if (OnGameplayButtonClick != null)
    {
      OnGameplayButtonClick.Invoke();
    }
  }

  private void BackTouchAndroid()
  {
    if (Input.GetKeyDown(KeyCode.Escape))
    {
      OnResumeButtonClicked();
    }
  }


  private void HandleAppleTVMenuButton()
  {
  }

}
