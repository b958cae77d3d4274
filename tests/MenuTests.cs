/*
 * Drives the menu as a player would and checks the state behind each screen: the roots kept over
 * the first scene load, the quality picked from video memory, the daily bonus streak, the store
 * and upgrade pages, level selection, loading, sound and the back key. Most tests call Launch,
 * then issue clicks, drags and key presses through the host and advance simulated time with waits.
 * They assert on handler fields, UI texts, PlayerPrefs and StaticVariables. The last test calls
 * the external interface handler directly and reads one private field by reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void LaunchKeepsThePersistentRootsAndBringsTheMenuIn()
	{
		// Game.Start without Launch's wait lets the first 0.3 s be watched; objects found now
		// being the same references after the load shows they survive the scene change.
		Game.Start();
		GameObject common = Find("CommonUI"), sounds = Find("Sounds");
		Run("wait 0.3");
		Assert.Equal("MenuScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Same(common, Find("CommonUI"));
		Assert.Same(sounds, Find("Sounds"));
		Assert.NotNull(Find("Settings"));
		Assert.NotNull(Find("BackButton"));
		// At 0.3 s the sound button is still growing toward full size.
		Assert.True(Find("SoundButton").transform.localScale.x < 1f);
		Assert.Equal("MenuMusic", Get<AudioSource>("_BGSoundsource").clip.name);

		// By 4.3 s both buttons are at scale one, and the title has faded below half alpha.
		Run("wait 4");
		Assert.True(Find("SoundButton").transform.localScale == Vector3.one);
		Assert.True(Find("PlayButton").transform.localScale == Vector3.one);
		Assert.True(Get<Image>("Title").color.a < 0.5f);
		// The MoreGames text is a number from 1 to 4.
		Assert.InRange(int.Parse(Text("MoreGames")), 1, 4);

		// Totals set before opening the store show up in its texts.
		StaticVariables.iTotalCoins = 1234;
		StaticVariables.iTotalDiamond = 56;
		Run("click StoreButton OnButtonClick Store", "wait 0.2");
		// The store button's punch is still under way 0.2 s after the click and has settled 0.5 s
		// later.
		Assert.True(Find("StoreButton").transform.localScale != Vector3.one);
		Run("wait 0.5");
		Assert.True(Find("StoreButton").transform.localScale == Vector3.one);
		Assert.Equal("1234", Text("Coins"));
		Assert.Equal("56", Text("Diamonds"));
	}

	[Theory]
	[InlineData(512, eDEVICEQUALITY.Low, 0)]
	[InlineData(1024, eDEVICEQUALITY.Medium, 3)]
	[InlineData(2048, eDEVICEQUALITY.HighEnd, 3)]
	public void TheQualityFollowsTheVideoMemory(int megabytes, eDEVICEQUALITY quality, int level)
	{
		// Set before Launch so quality is chosen from it: 512 MB gives Low at level 0, while 1024
		// and 2048 give Medium and HighEnd but share level 3.
		SystemInfo.graphicsMemorySize = megabytes;
		Launch();
		Assert.Equal(quality, StaticVariables.mDeviceQuality);
		Assert.Equal(level, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void TheDailyBonusClaimPaysTheStreakDayAndCloses()
	{
		Launch();
		// A first launch offers the bonus on Day1, with the 500-coin message.
		Assert.NotNull(Find("Day1"));
		Assert.Null(Find("Day2"));
		Assert.StartsWith("Congratulations! You got 500 coins for free today.\nBonus Ends in", Text("_ClaimBonusTimer"));
		// Claiming twice pays once: coins end at 500, not 1000, and the claimed state is 1.
		Run("click DailyBonus OnClaimClick", "click DailyBonus OnClaimClick");
		Assert.Equal(500, StaticVariables.iTotalCoins);
		// The success toast is printed to the console, which the base class captures in log.
		Assert.Contains("SHOW TOAST SUCCESS :: congratulations, 500 Coins Added Successfully", log.ToString());
		Assert.Equal(1, DailyBonusScript.i_DailyBonusClaimedState);
		// Within 0.6 s after the claim, the bonus panel is gone and the menu shows the new total.
		Run("wait 0.6");
		Assert.Null(Find("DailyBonus"));
		Assert.Equal("500", Text("Coins"));
	}

	/// <summary>
	/// Each row stores a last-bonus date daysAgo days back, a claimed flag and a count of 3. A
	/// claim yesterday continues to day 4. No claim yesterday, or a three-day gap, restarts at day
	/// 1. A claim today hides the offer and keeps 3. No claim today shows Day3.
	/// </summary>
	[Theory]
	[InlineData(1, 1, 3, true, 4)]
	[InlineData(1, 0, 3, true, 1)]
	[InlineData(3, 1, 3, true, 1)]
	[InlineData(0, 1, 3, false, 3)]
	[InlineData(0, 0, 3, true, 3)]
	public void TheDailyBonusStreakFollowsTheLaunches(int daysAgo, int claimed, int days, bool available, int day)
	{
		// The date is stored as DateTime.ToString text in the current culture's format.
		PlayerPrefs.SetString("CheckDailyBonus", DateTime.Today.AddDays(-daysAgo).ToString());
		PlayerPrefs.SetInt(DailyBonusScript._dailyBonusDaysCount, days);
		DailyBonusScript.i_DailyBonusClaimedState = claimed;
		Launch();
		Assert.Equal(available, Find("DailyBonus") != null);
		Assert.Equal(day, PlayerPrefs.GetInt(DailyBonusScript._dailyBonusDaysCount));
		if (available) Assert.NotNull(Find("Day" + day));
	}

	[Fact]
	public void TheStoreShowsItsPagesAndClosesWithTheFade()
	{
		Launch();
		Run("click StoreButton OnButtonClick Store");
		ShopHandler shop = Get<ShopHandler>("Store");
		// The store opens on its first page, with the store tab selected, the other two tabs
		// unselected and no Prev.
		Assert.True(shop.obj_Store.activeSelf && shop.obj_StoreSelected.activeSelf && shop.obj_CashUnselected.activeSelf && shop.obj_GemsUnselected.activeSelf);
		Assert.False(shop.obj_StoreUnselected.activeSelf || shop.obj_Cash.activeSelf || shop.obj_Prev.activeSelf);
		Assert.Equal("Buy", shop.txt_Levels_Buy.text);

		// After Cash, the cash page shows with its tab selected and Prev visible, and Next is
		// hidden.
		Run("click Store OnButtonClick Prev", "wait 0.2", "click Store OnButtonClick Cash", "wait 0.2");
		Assert.True(shop.obj_Cash.activeSelf && shop.obj_CashSelected.activeSelf && shop.obj_Prev.activeSelf);
		Assert.False(shop.obj_Store.activeSelf || shop.obj_CashUnselected.activeSelf || shop.obj_Next.activeSelf);
		Assert.Equal("Buy", shop.txt_Cash_1.text);
		// Prev and Next move between the store and cash pages.
		Run("click Store OnButtonClick Prev", "wait 0.2");
		Assert.True(shop.obj_Store.activeSelf);
		Run("click Store OnButtonClick Next", "wait 0.2");
		Assert.True(shop.obj_Cash.activeSelf);

		// Next on the gem page keeps the gem page.
		Run("click Store OnButtonClick Gem", "wait 0.2", "click Store OnButtonClick Next", "wait 0.2");
		Assert.True(shop.obj_Gem.activeSelf && shop.obj_GemsSelected.activeSelf);
		Assert.Equal("Buy", shop.txt_Gem_1.text);
		// Back fades the screen: at 0.4 s the fade image is opaque, and by 1 s the store and the
		// common camera are hidden and the fade is clear.
		Run("click Store OnButtonClick Back", "wait 0.4");
		Assert.Equal(1f, CommonUIHandler.Instance._img.color.a, 2);
		Run("wait 0.6");
		Assert.False(shop.gameObject.activeSelf || CommonUIHandler.Instance.obj_camera.activeSelf);
		Assert.Equal(0f, CommonUIHandler.Instance._img.color.a, 2);
	}

	[Fact]
	public void TheUpgradesBrowseTheGunsAndBuyWithCoins()
	{
		Launch();
		// The upgrades screen opens on Sniper 1, with the accuracy bar at 0.4, the first model at
		// scale 16.85, Play shown and Prev hidden.
		Run("click UpgradesButton OnButtonClick Upgrades", "wait 0.6");
		UpgradesHandler upgrades = Get<UpgradesHandler>("Upgrades");
		Assert.Equal("Sniper 1", upgrades.txt_Name.text);
		Assert.Equal(0.4f, upgrades._Accuracy.fillAmount, 3);
		Assert.True(upgrades._Guns[0].transform.localScale == Vector3.one * 16.85f);
		Assert.True(upgrades.obj_Play.activeSelf && !upgrades.Obj_Prev.activeSelf);

		// Two Nexts reach Sniper 3, index 2 in the gun lists and in strUnlockedGun, which is
		// locked and costs 4500.
		Run("click Upgrades OnButtonClick Next", "click Upgrades OnButtonClick Next");
		Assert.Equal("Sniper 3", upgrades.txt_Name.text);
		Assert.Equal("46%", upgrades.txt_Accuracy.text);
		Assert.False(upgrades._Guns[0].activeSelf);
		Assert.True(upgrades._Guns[2].activeSelf && upgrades.obj_Buy.activeSelf);
		Assert.Equal("4500", upgrades.txt_Cost.text);

		// Without enough coins, the buy shows the toast through the Android bridge, reports an
		// unpaid purchase to the ad manager and leaves the gun locked; the host logs both calls.
		Run("click Upgrades OnBuyClick");
		Assert.Contains("Java: android.widget.Toast.makeText(com.unity3d.player.UnityPlayer.currentActivity.getApplicationContext(), java.lang.String(金币不足)", log.ToString());
		Assert.Contains("AdManager.BuyItem(1, True): unpaid", log.ToString());
		Assert.Equal('0', StaticVariables.strUnlockedGun[2]);
		// With 5000 coins the buy takes 4500, leaving 500; the third gun's flag turns to '1', and
		// iSelectedGun becomes 3, one more than its index.
		StaticVariables.iTotalCoins = 5000;
		Run("click Upgrades OnBuyClick");
		Assert.Equal(500, StaticVariables.iTotalCoins);
		Assert.Equal('1', StaticVariables.strUnlockedGun[2]);
		Assert.Equal(3, StaticVariables.iSelectedGun);
		Assert.True(upgrades.obj_Play.activeSelf);

		// Seventeen Nexts would reach Sniper 20 from Sniper 3; the three extra clicks show that
		// paging stops at the last gun, where Next is hidden.
		for (int i = 0; i < 20; i++) Run("click Upgrades OnButtonClick Next");
		Assert.Equal("Sniper 20", upgrades.txt_Name.text);
		Assert.False(upgrades.obj_Next.activeSelf);
	}

	[Fact]
	public void GunsUnlockByVideosBySharingAndAllAtOnce()
	{
		Launch();
		Run("click UpgradesButton OnButtonClick Upgrades", "click Upgrades OnButtonClick Next", "click Upgrades OnButtonClick Next");
		UpgradesHandler upgrades = Get<UpgradesHandler>("Upgrades");
		// After four views the counter reads 1 and the gun is still locked; the fifth view unlocks
		// it.
		for (int i = 0; i < 4; i++) Run("click Upgrades OnWatchVideo");
		Assert.Equal("1", upgrades.txt_VideoCount.text);
		Assert.Equal('0', StaticVariables.strUnlockedGun[2]);
		Run("click Upgrades OnWatchVideo");
		Assert.Equal('1', StaticVariables.strUnlockedGun[2]);

		// Sharing unlocks the fourth gun after more than 0.9 s and by 1.1 s, and Play is shown
		// afterwards.
		Run("click Upgrades OnButtonClick Next", "click Upgrades Sharetounlock", "wait 0.9");
		Assert.Equal('0', StaticVariables.strUnlockedGun[3]);
		Run("wait 0.2");
		Assert.Equal('1', StaticVariables.strUnlockedGun[3]);
		Assert.True(upgrades.obj_Play.activeSelf);

		Run("click Upgrades OnButtonClick Next");
		// Setting the flag makes strUnlockedGun equal str_UnlockedGunREF within 0.1 s, and the
		// flag is reset to "false".
		StaticVariables.Unlockallguns = "true";
		Run("wait 0.1");
		Assert.Equal(StaticVariables.str_UnlockedGunREF, StaticVariables.strUnlockedGun);
		Assert.Equal("false", StaticVariables.Unlockallguns);
		Assert.True(upgrades.obj_Play.activeSelf);
	}

	[Fact]
	public void TheDragSpinsTheGunAndFadesTheBase()
	{
		Launch();
		// Pointer enter, a 100-pixel move to the right and a drag turn the gun stand; 0.3 s later
		// the base has faded out.
		Run("click UpgradesButton OnButtonClick Upgrades", "click Upgrades OnPointerEnter", "mouse 100 0", "click Upgrades OnDrag", "wait 0.3");
		UpgradesHandler upgrades = Get<UpgradesHandler>("Upgrades");
		Assert.Equal(0f, upgrades._baseGroup.alpha, 2);
		// A reading of 310 degrees is the same heading as -50.
		Assert.Equal(310f, upgrades._GunsParent.eulerAngles.y, 1);
		Run("click Upgrades OnPointerExit", "wait 0.6");
		Assert.Equal(1f, upgrades._baseGroup.alpha, 2);
		// On exit, the base fades back within 0.6 s and the stand returns near identity: w above
		// 0.9999 means cos(θ/2) > 0.9999, a turn under about 1.6 degrees.
		Assert.True(upgrades._GunsParent.rotation.w > 0.9999f);
	}

	[Fact]
	public void LevelsFollowTheUnlockedCountAndALockedTapOpensTheStore()
	{
		// With three levels unlocked, Level3 shows unlocked, while Level4 shows locked and is not
		// a raycast target.
		StaticVariables.iUnlockLevels = 3;
		Launch();
		Run("click PlayButton OnButtonClick Play", "wait 0.1");
		LevelDataUI level3 = Get<LevelDataUI>("Level3"), level4 = Get<LevelDataUI>("Level4");
		Assert.True(level3.UnlockImg.activeSelf && level4.LockImg.activeSelf);
		Assert.False(level4.GetComponent<Image>().raycastTarget);
		// Calling OnButton on the locked tile opens the store instead of a level.
		Run("click Level4 OnButton");
		Assert.True(CommonUIHandler.Instance.obj_Store.activeSelf);
		// The one-second wait lets the store close before Level3 is picked. Picking it sets level
		// 3 and its selected mark, and 0.6 s later the loading scene is up with GamePlay3 queued.
		Run("click Store OnButtonClick Back", "wait 1", "click Level3 OnButton");
		Assert.Equal(3, StaticVariables.iCurrentLevel);
		Assert.True(level3.SelectedImg.activeSelf);
		Run("wait 0.6");
		Assert.Equal("GamePlay3", StaticVariables.str_SceneToLoad);
		Assert.Equal("LoadingScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TheLoadingPageShowsTheProgressThenTheScene()
	{
		Launch();
		// At 0.6 s after picking level 1, the loading page reads 0 % and the listener is muted.
		Run("click PlayButton OnButtonClick Play", "click Level1 OnButton", "wait 0.6");
		Assert.Equal("0 %", Text("txt_LoadingPercentage"));
		Assert.Equal(0f, AudioListener.volume);
		Run("wait 2.1");
		// Later the text is a fixed prefix, five dots, a number and " %", and the loading label
		// begins with "Loading.".
		Assert.Matches(@"^加载地图\.{5}\d+ %$", Text("txt_LoadingPercentage"));
		Assert.StartsWith("Loading.", Text("txt_Loading"));
		WaitForScene("GamePlay1");
	}

	[Fact]
	public void TheSoundToggleAndTheBackKey()
	{
		Launch();
		Run("wait 3");
		// After 3 s the menu music is at half volume.
		Assert.Equal(0.5f, Get<AudioSource>("_BGSoundsource").volume, 2);
		// Each Sound click flips iSoundStatus and the listener volume between 0 and 1.
		Run("click SoundButton OnButtonClick Sound");
		Assert.Equal(0, StaticVariables.iSoundStatus);
		Assert.Equal(0f, AudioListener.volume);
		Run("click SoundButton OnButtonClick Sound");
		Assert.Equal(1f, AudioListener.volume);

		// The first Escape closes the open store without quitting; a second Escape, with nothing
		// open, quits.
		Run("click StoreButton OnButtonClick Store", "key Escape", "wait 1");
		Assert.False(CommonUIHandler.Instance.obj_Store.activeSelf);
		Assert.False(Engine.Quit);
		Run("key Escape");
		Assert.True(Engine.Quit);
	}

	[Fact]
	public void TheExternalInterfaceAnswersAsWritten()
	{
		// The handler is used here without Launch.
		ExternalInterfaceHandler external = ExternalInterfaceHandler.Instance;
		var calls = new List<eBUTTON_CALL_STATE>();
		// The callback records each call's state. A MoreGames call is not recorded until OnReturn,
		// and the extra OnReturn adds nothing.
		external.OnExternalCallFromGame(eBUTTON_CALL_STATE.NoAds, calls.Add);
		external.OnReturn();
		Assert.Equal(new[] { eBUTTON_CALL_STATE.NoAds }, calls);
		external.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, calls.Add);
		Assert.Single(calls);
		external.OnReturn();
		external.OnReturn();
		// A coin-video call, followed by a ResumeGame success and a menu ads call, ends as
		// ResumeVideoAds then AdsState, without CoinVideoAds itself.
		external.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds, calls.Add);
		external.OnVideoAdsViewSuccess(eVIDEO_ADS_STATE.ResumeGame);
		external.OnAdsRelatedCalls(eADS_STATE.Menu, 1, calls.Add);
		external.OnReturn();
		Assert.Equal(new[] { eBUTTON_CALL_STATE.NoAds, eBUTTON_CALL_STATE.MoreGames, eBUTTON_CALL_STATE.ResumeVideoAds, eBUTTON_CALL_STATE.AdsState }, calls);

		// isSignedIn is private, so it is read by reflection; each SignIn call flips it.
		FieldInfo signedIn = typeof(ExternalInterfaceHandler).GetField("isSignedIn", BindingFlags.Instance | BindingFlags.NonPublic);
		external.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SignIn);
		Assert.True((bool)signedIn.GetValue(external));
		external.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SignIn);
		Assert.False((bool)signedIn.GetValue(external));

		// Rate is offered at 2 but not at 5, and FBShare the other way round; of the social
		// buttons, SignIn is on and Rate is off.
		Assert.True(external.getRateShareStatus(eBUTTON_CALL_STATE.Rate, 2));
		Assert.False(external.getRateShareStatus(eBUTTON_CALL_STATE.Rate, 5));
		Assert.True(external.getRateShareStatus(eBUTTON_CALL_STATE.FBShare, 5));
		Assert.False(external.getRateShareStatus(eBUTTON_CALL_STATE.FBShare, 2));
		Assert.True(external.getSocialButtonStatus(eBUTTON_CALL_STATE.SignIn));
		Assert.False(external.getSocialButtonStatus(eBUTTON_CALL_STATE.Rate));
	}
}
