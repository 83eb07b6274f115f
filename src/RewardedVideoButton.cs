/*
 * Button that plays a rewarded video ad and shows a reward badge only while a video is loaded. The
 * ad load and close handlers are subscribed on enable and removed on disable. They don't touch the
 * UI directly; they enqueue Display or Dismiss coroutines on the main-thread dispatcher, which
 * Start also uses for the first check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using TMPro;
using UnityEngine;

public class RewardedVideoButton : MonoBehaviour
{
    public AudioClip            clickFx;
    public TextMeshProUGUI      rewardText;
    public GameObject           rewardImage;

    #region MonoBehaviour

    void Start()
    {
        // The badge advertises the coins that a watched video credits.
        rewardText.text = string.Format("{0}\n+{1} <sprite=0>", Localizer.Shared.Localize("common.label.free"), AdsManager.coinsByRewardedVideo);
        UnityMainThreadDispatcher.Instance().Enqueue(Display());
    }

    /// <summary>
    /// Subscribes on the shared ad instance. The matching removal in OnDisable keeps a disabled
    /// button from receiving callbacks and from being subscribed twice when it is enabled again.
    /// </summary>
    void OnEnable()
    {
        RewardBasedVideoAd rewardBasedVideo = RewardBasedVideoAd.Instance;

        rewardBasedVideo.OnAdLoaded     += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdClosed     += HandleRewardBasedVideoClosed;
    }

    void OnDisable()
    {
        RewardBasedVideoAd rewardBasedVideo = RewardBasedVideoAd.Instance;

        rewardBasedVideo.OnAdLoaded     -= HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdClosed     -= HandleRewardBasedVideoClosed;
    }

    #endregion

    #region Reward

    /// <summary>
    /// Badge visibility follows whether AdsManager currently reports a loaded video; the single
    /// yield is there only so the method can run as a coroutine on the dispatcher.
    /// </summary>
    IEnumerator Display()
    {
        if(Singleton<AdsManager>.Instance.RewardBasedVideoIsLoaded())
        {
            rewardText.gameObject.SetActive(true);
            rewardImage.SetActive(true);
        }
        else
        {
            rewardText.gameObject.SetActive(false);
            rewardImage.SetActive(false);
        }

        yield return null;
    }

    IEnumerator Dismiss()
    {
        rewardText.gameObject.SetActive(false);
        rewardImage.SetActive(false);

        yield return null;
    }

    void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoLoaded");
        UnityMainThreadDispatcher.Instance().Enqueue(Display());
    }
    
    /// <summary>
    /// After an ad closes, the badge stays hidden until the next load event shows it again.
    /// </summary>
    void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        UnityMainThreadDispatcher.Instance().Enqueue(Dismiss());
    }

    #endregion

    #region Click

    public void OnRewardedVideoButtonClicked()
    {
        Singleton<SoundManager>.Instance.Play(clickFx);
        Singleton<AdsManager>.Instance.ShowRewardBasedVideo();
    }

    #endregion
}
