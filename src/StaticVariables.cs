/*
 * Global game state. It holds fixed tables, the current game state, device quality and properties
 * for coins, diamonds, guns, levels and sound that read and write PlayerPrefs on every access. It
 * also maps a level number to its gameplay scene and routes scene changes through a loading scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class StaticVariables
{

    public static int[] _bullethitValues = new int[] {20,40,60,80,100,120,140,160,180,200,220,250,250,250,250,250,250,250,250,250};
    public static List<int> _Scene1_Levels = new List<int> { 1, 5, 9, 11, 14, 17, 19 };
    public static List<int> _Scene2_Levels = new List<int> { 2, 4, 7, 10, 13, 18 };
    public static List<int> _Scene3_Levels = new List<int> { 3, 6, 8, 12, 15, 16, 20 };
    public static List<int> _Scene4_Levels = new List<int> { 24, 28, 32, 25,28,22,25 };
    public static eGameState mGameState = eGameState.None;
    public static eDEVICEQUALITY mDeviceQuality = eDEVICEQUALITY.Low;
    /// <summary>
    /// The scene the loading scene targets until LoadThroughLoadingPage stores another name.
    /// </summary>
    public static string str_SceneToLoad = "MenuSceneNew";
    private static string str_TotalCoins = "AS_TotalCoins";
    private static string str_TotalDiamond = "AS_TotalDiamond";
    private static string str_SelectedGun = "AS_GunSelected";
    private static string str_UnlockedGun = "AS_GunUnlocked";
    public static string str_UnlockedGunREF = "11111111111111111111";
    public static string Unlockallguns = "Unlockallguns";
    public static string Unlockalllevels = "Unlockalllevels";
    public static string Helppage = "Helppage";
    private static string str_UnlockedLevels = "AS_UnlockedLevel";
    private static string str_SelectedLevel = "AS_CurrentSelectedLevel";

    public static int i_EnemyHealth = 7;
	public static int iTotalGuns = 20;
	public static int iTotalLevels = 20;
	/// <summary>
	/// These properties hit PlayerPrefs on every get and set, so values persist between runs.
	/// Defaults before any write are gun 1, one unlocked level, level 1 selected, sound 1, and zero
	/// coins and diamonds.
	/// </summary>
	public static int iSelectedGun
	{
		get{return PlayerPrefs.GetInt(str_SelectedGun,1);}
		set{
			PlayerPrefs.SetInt(str_SelectedGun,value);
		}
	}

	public static string gun5unlocked = String.Empty;
	public static string strUnlockedGun
	{
		// The default before any write is twenty characters with only the first one '1', the same
		// length as str_UnlockedGunREF.
		get{return PlayerPrefs.GetString(str_UnlockedGun,"10000000000000000000");}
		set{
			PlayerPrefs.SetString(str_UnlockedGun,value);
		}
	}
	public static int iTotalCoins
	{
        get { return PlayerPrefs.GetInt(str_TotalCoins, 0); }
		set{
			PlayerPrefs.SetInt(str_TotalCoins,value);
		}
	}



    public static int iTotalDiamond
    {
        get { return PlayerPrefs.GetInt(str_TotalDiamond, 0); }
        set
        {
            PlayerPrefs.SetInt(str_TotalDiamond, value);
        }
    }


    public static int iUnlockLevels
	{
		get{return PlayerPrefs.GetInt(str_UnlockedLevels,1);}
		set{
			PlayerPrefs.SetInt(str_UnlockedLevels,value);
		}
	}
	
	public static int iCurrentLevel
	{
		get{return PlayerPrefs.GetInt(str_SelectedLevel,1);}
		set{
			PlayerPrefs.SetInt(str_SelectedLevel,value);
		}
	}

	//LEVEL DETAILS
    public static bool isShowLevels = false;
    public static bool isShowGuns = false;

	//DEATH DETAILS
	public static string str_DeathReason = string.Empty;

	//SETTINGS MANAGER			
	private static string str_SoundStatus = "SC_Sound";
	public static int iSoundStatus
	{
		get{return PlayerPrefs.GetInt(str_SoundStatus,1);}
		set{
			PlayerPrefs.SetInt(str_SoundStatus,value);
		}
	}

	//SCENES
	// A level is played in the gameplay scene whose list holds it.
	public static List<int> GetSceneLevels(int level)
	{
		// Lists are checked in order, so a level in both the first and second list plays in scene
		// 1. Any level in neither, including those in _Scene4_Levels, gets scene 3.
		if (_Scene1_Levels.Contains(level)) return _Scene1_Levels;
		if (_Scene2_Levels.Contains(level)) return _Scene2_Levels;
		return _Scene3_Levels;
	}

	public static string GetSceneName(int level)
	{
		List<int> levels = GetSceneLevels(level);
		// Comparing by reference works because GetSceneLevels returns these same list objects. For
		// example, level 4 gives "GamePlay2" and level 21 gives "GamePlay3".
		return "GamePlay" + (levels == _Scene1_Levels ? 1 : levels == _Scene2_Levels ? 2 : 3);
	}

	// The loading page loads str_SceneToLoad.
	public static void LoadThroughLoadingPage(string sceneName)
	{
		// The loading scene reads this name. For example, LoadThroughLoadingPage(GetSceneName(3))
		// reaches "GamePlay3" via "LoadingScene".
		str_SceneToLoad = sceneName;
		UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingScene");
	}
}
