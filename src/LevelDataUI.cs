/*
 * Shows one level-select button as locked or unlocked by comparing iLevelNo with
 * StaticVariables.iUnlockLevels shortly after it is enabled. Pressing it opens the unlock screen
 * if locked; otherwise it records the level as current and starts play half a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelDataUI : MonoBehaviour
{

	public static LevelDataUI mee;

	bool isLocked;
	public Text _LevelTitle1;
	public Text _LevelTitle2;

	public GameObject LockImg;
	public GameObject UnlockImg;
	public GameObject SelectedImg;
	public int iLevelNo = 1;

	void OnEnable ()
	{
		mee = this;
		Invoke ("SetLockValues", 0.05f);
	}

	public void SetLockValues ()
	{
		_LevelTitle1.text = "关卡 " + iLevelNo;
		_LevelTitle2.text = "关卡 " + iLevelNo;
		LockImg.SetActive (false);
		UnlockImg.SetActive (false);
		SelectedImg.SetActive (false);
		
		// With iUnlockLevels at 3, levels 1 to 3 unlock and level 4 locks.
		if (iLevelNo <= StaticVariables.iUnlockLevels) {
			isLocked = false;
			UnlockImg.SetActive (true);
			GetComponent<Image> ().raycastTarget = true;
		} else {
			isLocked = true;
			LockImg.SetActive (true);
			GetComponent<Image> ().raycastTarget = false;
		}
	}

	public void OnSetSelectedLevel ()
	{
		Debug.Log ("SELECTED LEVEL::" + iLevelNo);
		UnlockImg.SetActive (false);
		SelectedImg.SetActive (true);
	}

	public void OnButton ()
	{	
		Debug.Log ("BUTTON");
		if (isLocked) {
			MenuHandler.Instance.OnButtonClick ("UnlockLevels");
		} else {
		 
			MenuHandler.Instance.OnResetOldLevelPage(StaticVariables.iCurrentLevel);

			StaticVariables.iCurrentLevel = iLevelNo;
			Debug.Log ("LEvel No ::" + StaticVariables.iCurrentLevel);
			MenuHandler.Instance.OnButtonClick ("Levels");

			// Play starts 0.5 s after the switch to the Levels menu.
			Invoke ("gotoGame",0.5f);

		}
	}

	void gotoGame ()
	{
		MenuHandler.Instance.OnPlayClick ();
	}
}
