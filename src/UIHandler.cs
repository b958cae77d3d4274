/*
 * Runs the gameplay HUD. Start fills the title and description from CommonUIHandler's level table
 * at iCurrentLevel - 1. GameManager and AIHandler end the level through ShowLevelComplete and
 * ShowLevelFail, and isLevelOver lets only the first of these show. Buttons arrive by name at
 * OnButtonClick: Fire starts a shot through genericShooter, and Retry, Next and Home play the
 * button sound and load a scene through the loading page.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gameplay HUD and the level complete and level fail popups.
/// </summary>
public class UIHandler : MonoBehaviour {

	public static UIHandler Instance;
	/// <summary>
	/// While set, an empty clip is not reloaded.
	/// </summary>
	public bool freebullet;
	public GameObject obj_AimPointer;
	public Text txt_Title;
	public Text txt_Description;
	public Text txt_HitPoints;
	public Text txt_DeathReason;
	public PopUpAnimationHandler _LevelComplete;
	public PopUpAnimationHandler _LevelFail;
	bool isLevelOver;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		LevelDetails details = CommonUIHandler.Instance._levelDetails[StaticVariables.iCurrentLevel - 1];
		txt_Title.text = details._Title;
		txt_Description.text = details._description;
	}

	public void SetAimPointerVisibility(bool isVisible)
	{
		obj_AimPointer.SetActive(isVisible);
	}

	public void PlayerGetHit(int hitPoints)
	{
		txt_HitPoints.text = string.Empty + hitPoints;
	}

	/// <summary>
	/// The level's end shows once; the next level unlocks.
	/// </summary>
	public void ShowLevelComplete()
	{
		if (isLevelOver) return;
		isLevelOver = true;
		// Raises the unlocked count only when needed: current level 3 with 3 unlocked gives 4, but
		// with 5 unlocked it stays 5.
		if (StaticVariables.iUnlockLevels <= StaticVariables.iCurrentLevel) StaticVariables.iUnlockLevels = StaticVariables.iCurrentLevel + 1;
		ShowPopUp(_LevelComplete, eEffectSoundSource.LevelComplete);
	}

	public void ShowLevelFail()
	{
		if (isLevelOver) return;
		isLevelOver = true;
		// The caller sets str_DeathReason before calling, as OnCharacterDead and OnEscaped do.
		txt_DeathReason.text = StaticVariables.str_DeathReason;
		ShowPopUp(_LevelFail, eEffectSoundSource.LevelFail);
	}

	void ShowPopUp(PopUpAnimationHandler popUp, eEffectSoundSource sound)
	{
		if(SoundsHandler.Instance)SoundsHandler.Instance.OnPlayEffect(sound);
		popUp.gameObject.SetActive(true);
		popUp.StartCoroutine(popUp.EntryAnimation(eGameState.None));
	}

	public void OnButtonClick(string _btnName)
	{
		// Fire returns before the button sound, so shooting plays no click.
		if (_btnName == "Fire") {
			GameManager.firestart = true;
			genericShooter.myScript.CheckFire(true);
			return;
		}
		if(SoundsHandler.Instance)SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Button);

		if (_btnName == "Retry") {
			StaticVariables.LoadThroughLoadingPage(StaticVariables.GetSceneName(StaticVariables.iCurrentLevel));
		} else if (_btnName == "Next") {
			// On the last level the number stays, so Next reloads that same level.
			if (StaticVariables.iCurrentLevel < StaticVariables.iTotalLevels) StaticVariables.iCurrentLevel++;
			StaticVariables.LoadThroughLoadingPage(StaticVariables.GetSceneName(StaticVariables.iCurrentLevel));
		} else if (_btnName == "Home") {
			StaticVariables.LoadThroughLoadingPage("MenuScene");
		}
	}
}
