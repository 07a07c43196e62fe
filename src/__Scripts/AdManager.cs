/*
 * Wraps the Unity Ads API: interstitials are suppressed when the "RA" preference is 1, and a
 * rewarded video stores a callback that runs only when the ad finishes. Neither show call does
 * anything unless its placement reports ready.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{

	private static AdManager instance;
	public static AdManager Instance
	{
		get
		{
			// Finds the scene instance on first access and caches it; the result is null if none
			// exists.
			if (instance == null)
			{
				instance = FindObjectOfType<AdManager>();
			}
			return instance;
		}
	}
	/// <summary>
	/// Holds one pending reward at a time; each new rewarded show replaces it.
	/// </summary>
	private Action RewardPlayer;

	[SerializeField]
	private string rewardedID = "rewardedVideo";
	[SerializeField]
	private string interstitialID = "video";

	public bool RemoveAds
	{
		get
		{
			return PlayerPrefs.GetInt("RA") == 1;
		}
		set
		{
			PlayerPrefs.SetInt("RA", value ? 1 : 0);
		}
	}

	public bool RewardedAvailable
	{
		get
		{
			return Advertisement.IsReady(rewardedID);
		}
	}
	public bool InterstitialAvailable
	{
		get
		{
			return Advertisement.IsReady(interstitialID);

		}
	}
	public void ShowInterstitial()
	{
		print("Ads: Initialized? " + Advertisement.isInitialized);
		if (RemoveAds) { return; }
		if (InterstitialAvailable)
		{
			Advertisement.Show(interstitialID);
		}
	}


	public void ShowRewardedVideoAd(Action OnComplete = null)
	{
		print("Ads: Initialized? " + Advertisement.isInitialized);
		// When no ad is ready, OnComplete is never called.
		if (RewardedAvailable)
		{
			ShowOptions options = new ShowOptions { resultCallback = RewardedCallbacks };
			RewardPlayer = OnComplete;
			Advertisement.Show(rewardedID, options);
		}
	}

	void RewardedCallbacks(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				print("Ads: Rewarded Video Completed");
				if (RewardPlayer != null)
				{
					RewardPlayer();
				}
				// Only a finished ad clears the callback; after a skip or failure it stays until
				// the next show replaces it.
				RewardPlayer = null;
				break;
			case ShowResult.Skipped:
				print("Ads: Rewarded Video Skipped");
				break;
			case ShowResult.Failed:
				print("Ads: Rewarded Video failed to be shown");
				break;
		}
	}
}
