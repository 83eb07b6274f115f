/*
 * Drives a five-star rating popup. Clicking star n colours stars 1 to n green, sends the rating to
 * AnalyticsColorShape, and after half a second raises OnStar5Click for five stars or
 * OnStarUnder5Click with n for fewer. The Later button raises its event at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ColorShape;

public class RatingPopupComponent: MonoBehaviour
{
  public Image star1;
  public Image star2;
  public Image star3;
  public Image star4;
  public Image star5;
  public Button star1Button;

  public delegate void RatingEvent();
  public delegate void RatingEventWithRating(int countStars);
  public event RatingEventWithRating OnStarUnder5Click;
  public event RatingEvent OnStar5Click;
  public event RatingEvent OnLaterClick;

  /// <summary>
  /// Set by the first star click and never cleared here, so later star clicks do nothing and one
  /// popup instance sends at most one rating.
  /// </summary>
  bool mStarClicked = false;

  void Start()
  {
  }

  // Update is called once per frame
  void Update()
  {
    HandleAppleTVMenuButton();
  }

  public void OnClickLater()
  {
    if (OnLaterClick != null)
    {
      OnLaterClick.Invoke();
    }
  }

  public void OnClickStar1()
  {
    if (mStarClicked) return;
    mStarClicked = true;
    star1.color = ColorShape.ColorSet.Green.GetMainColor();
    AnalyticsColorShape.SendEventRate(1);
    // The delay leaves the green stars on screen for 0.5 s before listeners run. Example: clicking
    // star 3 colours three stars, sends 3, and half a second later passes 3 to OnStarUnder5Click.
    StartCoroutine(WaitingBeforeStarUnder5Click(1));
  }

  public void OnClickStar2()
  {
    if(mStarClicked) return;
    mStarClicked = true;
    star1.color = ColorShape.ColorSet.Green.GetMainColor();
    star2.color = ColorShape.ColorSet.Green.GetMainColor();
    AnalyticsColorShape.SendEventRate(2);
    StartCoroutine( WaitingBeforeStarUnder5Click(2));
  }

  public void OnClickStar3()
  {
    if(mStarClicked) return;
    mStarClicked = true;
    star1.color = ColorShape.ColorSet.Green.GetMainColor();
    star2.color = ColorShape.ColorSet.Green.GetMainColor();
    star3.color = ColorShape.ColorSet.Green.GetMainColor();
    AnalyticsColorShape.SendEventRate(3);
    StartCoroutine( WaitingBeforeStarUnder5Click(3));
  }

  public void OnClickStar4()
  {
    if(mStarClicked) return;
    mStarClicked = true;
    star1.color = ColorShape.ColorSet.Green.GetMainColor();
    star2.color = ColorShape.ColorSet.Green.GetMainColor();
    star3.color = ColorShape.ColorSet.Green.GetMainColor();
    star4.color = ColorShape.ColorSet.Green.GetMainColor();
    AnalyticsColorShape.SendEventRate(4);
    StartCoroutine( WaitingBeforeStarUnder5Click(4));
  }

  public void OnClickStar5()
  {
    if(mStarClicked) return;
    mStarClicked = true;
    star1.color = ColorShape.ColorSet.Green.GetMainColor();
    star2.color = ColorShape.ColorSet.Green.GetMainColor();
    star3.color = ColorShape.ColorSet.Green.GetMainColor();
    star4.color = ColorShape.ColorSet.Green.GetMainColor();
    star5.color = ColorShape.ColorSet.Green.GetMainColor();
    AnalyticsColorShape.SendEventRate(5);
    // Five stars go to their own event, which carries no count.
    StartCoroutine(WaitingBeforeStar5Click());
  }

  IEnumerator WaitingBeforeStar5Click()
  {
    yield return new WaitForSeconds(0.5f);
    if (OnStar5Click != null)
    {
      OnStar5Click.Invoke();
    }
  }


  IEnumerator WaitingBeforeStarUnder5Click(int countStars)
  {
    yield return new WaitForSeconds(0.5f);
    // With no subscriber, the click ends with the analytics event only.
    if (OnStarUnder5Click != null)
    {
      OnStarUnder5Click.Invoke(countStars);
    }
  }


  private void HandleAppleTVMenuButton()
  {
  }

}
