using System;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// The banner, the interstitial and the rewarded video. An ad-free player gets no banner and no
/// interstitial; a watched rewarded video credits the coins RewardedVideoButton announces.
/// </summary>
public class AdsManager : Singleton<AdsManager>
{
	#region Constants

	const string bannerAdUnitId = "ca-app-pub-3940256099942544/6300978111";
	const string interstitialAdUnitId = "ca-app-pub-3940256099942544/1033173712";
	const string rewardedVideoAdUnitId = "ca-app-pub-3940256099942544/5224354917";
	public const int coinsByRewardedVideo = 50;

	#endregion

	#region MonoBehaviour

	void OnEnable()
	{
		RewardBasedVideoAd.Instance.OnAdRewarded += HandleRewardBasedVideoRewarded;
		RewardBasedVideoAd.Instance.OnAdClosed += HandleRewardBasedVideoClosed;
	}

	void OnDisable()
	{
		RewardBasedVideoAd.Instance.OnAdRewarded -= HandleRewardBasedVideoRewarded;
		RewardBasedVideoAd.Instance.OnAdClosed -= HandleRewardBasedVideoClosed;
	}

	#endregion

	#region Banner

	public void ShowBanner()
	{
		if (Singleton<PlayerManager>.Instance.IsAdFree)
			return;

		if (mBannerView == null)
		{
			mBannerView = new BannerView(bannerAdUnitId, AdSize.SmartBanner, AdPosition.Bottom);
			mBannerView.LoadAd(new AdRequest.Builder().Build());
		}
		mBannerView.Show();
	}

	public void HideBanner()
	{
		if (mBannerView != null)
			mBannerView.Hide();
	}

	#endregion

	#region Interstitial

	public void RequestInterstitial()
	{
		if (Singleton<PlayerManager>.Instance.IsAdFree)
			return;

		if (mInterstitial != null)
			mInterstitial.Destroy();
		mInterstitial = new InterstitialAd(interstitialAdUnitId);
		mInterstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public void ShowInterstitiel()
	{
		if (mInterstitial != null && mInterstitial.IsLoaded())
			mInterstitial.Show();
	}

	#endregion

	#region Rewarded video

	public void RequestRewardBasedVideo()
	{
		RewardBasedVideoAd.Instance.LoadAd(new AdRequest.Builder().Build(), rewardedVideoAdUnitId);
	}

	public bool RewardBasedVideoIsLoaded()
	{
		return RewardBasedVideoAd.Instance.IsLoaded();
	}

	public void ShowRewardBasedVideo()
	{
		if (RewardBasedVideoIsLoaded())
			RewardBasedVideoAd.Instance.Show();
	}

	/// <summary>
	/// The ad events may arrive off the main thread, so the coins are credited through the
	/// main-thread dispatcher, as RewardedVideoButton does.
	/// </summary>
	void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		UnityMainThreadDispatcher.Instance().Enqueue(CreditRewardedCoins());
	}

	IEnumerator CreditRewardedCoins()
	{
		Singleton<PlayerManager>.Instance.CreditCoins(coinsByRewardedVideo);
		yield return null;
	}

	/// <summary>
	/// The next video is loaded as soon as one closes.
	/// </summary>
	void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		RequestRewardBasedVideo();
	}

	#endregion

	#region Clear

	public void ClearAllAds()
	{
		if (mBannerView != null)
			mBannerView.Destroy();
		if (mInterstitial != null)
			mInterstitial.Destroy();
		mBannerView = null;
		mInterstitial = null;
	}

	#endregion

	#region Members

	BannerView mBannerView;
	InterstitialAd mInterstitial;

	#endregion
}
