// Stand-in for the ad and billing service: there is no ad network or store here. A reward video
// counts as watched; billing answers unpaid.
using System;
using UnityEngine;

public class AdManager
{
	public static AdManager instance = new AdManager();

	public void ShowRewardVideoWithCallback(Action<bool> callback)
	{
		Debug.Log("AdManager.ShowRewardVideoWithCallback: no ad network, video counted as watched");
		callback(true);
	}

	public void BuyItem(int itemId, bool isConsumable, Action<bool> callback)
	{
		Debug.Log("AdManager.BuyItem(" + itemId + ", " + isConsumable + "): unpaid");
		if (callback != null) callback(false);
	}

	public void ShareIT()
	{
		Debug.Log("AdManager.ShareIT");
	}
}
