// Stand-in for Google Mobile Ads: no ad network is reached. A load succeeds a second later, as a
// network answer would come; what would show on screen is printed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition
	{
		Bottom,
	}

	public class Reward : EventArgs
	{
	}

	/// <summary>
	/// Shows once it is both loaded and asked to show.
	/// </summary>
	public class BannerView
	{
		internal const int loadFrames = 60;

		bool mLoaded;
		bool mShown;
		bool mVisible;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void LoadAd(AdRequest request)
		{
			Host.Later(() => { mLoaded = true; Refresh(); }, loadFrames);
		}

		public void Show()
		{
			mShown = true;
			Refresh();
		}

		public void Hide()
		{
			mShown = false;
			Refresh();
		}

		public void Destroy()
		{
			mLoaded = false;
			Refresh();
		}

		void Refresh()
		{
			if (mVisible != (mLoaded && mShown))
			{
				mVisible = mLoaded && mShown;
				Console.WriteLine(mVisible ? "[Ads] banner shown" : "[Ads] banner hidden");
			}
		}
	}

	public class InterstitialAd
	{
		bool mLoaded;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			Host.Later(() => mLoaded = true, BannerView.loadFrames);
		}

		public bool IsLoaded()
		{
			return mLoaded;
		}

		public void Show()
		{
			if (!mLoaded)
				return;
			mLoaded = false;
			Console.WriteLine("[Ads] interstitial shown");
		}

		public void Destroy()
		{
			mLoaded = false;
		}
	}

	/// <summary>
	/// One shared rewarded video: showing a loaded one rewards the player, then closes.
	/// </summary>
	public class RewardBasedVideoAd
	{
		static RewardBasedVideoAd mInstance = new RewardBasedVideoAd();
		bool mLoaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<Reward> OnAdRewarded;

		public static RewardBasedVideoAd Instance
		{
			get { return mInstance; }
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			Host.Later(() =>
			{
				mLoaded = true;
				if (OnAdLoaded != null)
					OnAdLoaded(this, EventArgs.Empty);
			}, BannerView.loadFrames);
		}

		public bool IsLoaded()
		{
			return mLoaded;
		}

		public void Show()
		{
			if (!mLoaded)
				return;
			mLoaded = false;
			Console.WriteLine("[Ads] rewarded video shown");
			if (OnAdRewarded != null)
				OnAdRewarded(this, new Reward());
			if (OnAdClosed != null)
				OnAdClosed(this, EventArgs.Empty);
		}

		internal static void Reset()
		{
			mInstance = new RewardBasedVideoAd();
		}
	}
}
