// Stand-in for the game's door to the ad service (loaded from "Managers/AdManager"), which is not
// rebuilt: no banner, interstitial or rewarded video is ever loaded, and a call to show one answers
// at once that nothing was shown.
using System;
using UnityEngine;

public class clAdManager : MonoBehaviour
{
	// The time of the last rewarded video.
	public DateTime pTimeSpan = DateTime.Now;

	public void mShowBanner(Action aCallback)
	{
		if (aCallback != null)
		{
			aCallback();
		}
	}

	public void mHideBanner()
	{
	}

	public bool mIsVideoRewardLoaded()
	{
		return false;
	}

	public void mShowVideoReward(Action<bool> aCallback)
	{
		if (aCallback != null)
		{
			aCallback(false);
		}
	}

	public bool mIsInterstitialLoaded()
	{
		return false;
	}

	public void mShowInterstitial(Action aCallback)
	{
		if (aCallback != null)
		{
			aCallback();
		}
	}
}
