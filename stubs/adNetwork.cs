// Stand-in for the ad network's plug-in (banners, interstitials and rewarded ads). No ad network can be
// had here: this component takes the game's messages on the gameManager object, prints what it would
// show and answers through the game's own callbacks. Ads are on until checkServer's answer turns them off.
using UnityEngine;

public class adNetwork : MonoBehaviour
{
	public bool adsOn = true;
	public bool bannerShown;
	public bool interstitialLoaded;
	gameManager gameMgr;

	void Awake()
	{
		gameMgr = GetComponent<gameManager>();
	}

	public void setAdmob(bool on)
	{
		adsOn = on;
		Debug.Log("ads: " + (on ? "on" : "off"));
		if (!on) bannerHide();
	}

	public void bannerShow()
	{
		if (!adsOn || bannerShown) return;
		bannerShown = true;
		Debug.Log("ads: banner shown");
	}

	public void bannerHide()
	{
		if (!bannerShown) return;
		bannerShown = false;
		Debug.Log("ads: banner hidden");
	}

	public void RequestInterstitial()
	{
		if (!adsOn) return;
		interstitialLoaded = true;
		Debug.Log("ads: interstitial loaded");
	}

	public void interstitialShow()
	{
		if (!interstitialLoaded)
		{
			gameMgr.SendMessage("interstitialIsNotReady");
			return;
		}
		interstitialLoaded = false;
		Debug.Log("ads: interstitial shown");
	}

	public void lifeAdIsReady() => gameMgr.playMgr.SendMessage("lifeAdIsReady", adsOn);
	public void adIsReady() => gameMgr.uiMgr.SendMessage("activeAdBtn", adsOn);
	public void magnetAdIsReady() => gameMgr.uiMgr.SendMessage("activeMagnetAdBtn", adsOn);

	/// <summary>Plays the rewarded ad to its end, then pays the reward that fits what the game waits on.</summary>
	public void showRewardedAd(bool show)
	{
		if (!adsOn) return;
		Debug.Log("ads: rewarded ad watched");
		if (gameMgr.scene == sceneTypes.play && gameMgr.playMgr.deadStart) gameMgr.playMgr.SendMessage("lifeAdWatched", 1);
		else if (gameMgr.magnetDemo) gameMgr.SendMessage("rewardMagnet");
		else gameMgr.SendMessage("rewardCoin");
	}
}
