// Stand-in for the Tapdaq ads SDK: no network and no real ad. An ad asked for is loaded at once;
// showing one uses it up and prints what was shown, and a rewarded video always rewards.
using System;
using System.Collections.Generic;

public enum AdTypes { Banner, Interstitial, Video, Rewarded, CPCategory }

public enum AdSizes { Small, Large }

public class TapdaqManager
{
	public static TapdaqManager Instance = new TapdaqManager();

	readonly HashSet<AdTypes> loaded = new HashSet<AdTypes>();
	Action<AdTypes, AdSizes> onAdAvailable;

	public void InitTapdaq(Action<AdTypes, AdSizes> onAdAvailable, Action onReady)
	{
		this.onAdAvailable = onAdAvailable;
		onReady();
	}

	public void LoadAd(AdTypes type)
	{
		loaded.Add(type);
		if (onAdAvailable != null) onAdAvailable(type, AdSizes.Small);
	}

	public bool IsInterstitialAdLoaded { get { return loaded.Contains(AdTypes.Interstitial); } }
	public bool IsVideoAdLoaded { get { return loaded.Contains(AdTypes.Video); } }
	public bool IsRewardedAdLoaded { get { return loaded.Contains(AdTypes.Rewarded); } }
	public bool IsRewardedAdReady() { return IsRewardedAdLoaded; }

	public void ShowInterstitial() { Show(AdTypes.Interstitial); }
	public void ShowVideo() { Show(AdTypes.Video); }

	public void ShowRewardedVideo(Action<Tapdaq.TDVideoReward> onReward)
	{
		if (Show(AdTypes.Rewarded)) onReward(new Tapdaq.TDVideoReward { RewardValid = true });
	}

	bool Show(AdTypes type)
	{
		if (!loaded.Remove(type)) return false;
		Console.WriteLine("Ad shown: " + type);
		return true;
	}
}

public class TapdaqListener
{
	public static TapdaqListener instance = new TapdaqListener();

	public bool OverCploadedSmall, OverCploadedLarge, CategoryCploaded;
}

namespace Tapdaq
{
	public class TDVideoReward
	{
		public bool RewardValid;
	}
}
