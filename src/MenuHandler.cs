/*
 * Runs the menu scene. Awake publishes the instance; Start plays the menu entry animation and
 * music, resets the listener volume and opens the daily bonus popup when a bonus is available and
 * unclaimed. Buttons arrive by name at OnButtonClick, which switches among the three panels, opens
 * the store, selects the current level or toggles sound. OnPlayClick loads the current level's
 * gameplay scene through the loading page. The store's close event is handled only while this
 * object is enabled.
 */
using UnityEngine;

/// <summary>
/// The menu scene's handler: its panels, its buttons and the level page.
/// </summary>
public class MenuHandler : MonoBehaviour {

	public static MenuHandler Instance;

	public GameObject obj_MainMenu;
	public GameObject obj_Upgrades;
	public GameObject obj_LevelPage;
	public PopUpAnimationHandler _DailyBonusPopUp;
	public MenuAnimationHandler _MenuAnimation;
	public LevelDataUI[] _Levels;

	void Awake()
	{
		Instance = this;
	}

	void OnEnable()
	{
		// Paired with the removal in OnDisable, so a disabled or destroyed menu is not called when
		// the store closes.
		CommonUIHandler.OnCloseClick += OnStoreClosed;
	}

	void OnDisable()
	{
		CommonUIHandler.OnCloseClick -= OnStoreClosed;
	}

	void Start()
	{
		StartCoroutine(_MenuAnimation.StartEntry(eGameState.None));
		if(SoundsHandler.Instance)SoundsHandler.Instance.OnChangeBGSound(eBGSoundSource.Menu);
		// The loading page mutes the listener.
		AudioListener.volume = StaticVariables.iSoundStatus;

		if (DailyBonusScript.isDailyBonusAvaliable && DailyBonusScript.i_DailyBonusClaimedState == 0)
		{
			_DailyBonusPopUp.gameObject.SetActive(true);
			_DailyBonusPopUp.StartCoroutine(_DailyBonusPopUp.EntryAnimation(eGameState.None));
		}
	}

	public void OnButtonClick(string _btnName)
	{
		if(SoundsHandler.Instance)SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Button);

		if (_btnName == "Play") {
			ShowPanel(obj_LevelPage);
		} else if (_btnName == "Upgrades") {
			ShowPanel(obj_Upgrades);
		} else if (_btnName == "Store" || _btnName == "UnlockLevels") {
			// Both names open the same store page.
			CommonUIHandler.Instance.OpenStorePage(1);
		} else if (_btnName == "Levels") {
			GetLevel(StaticVariables.iCurrentLevel).OnSetSelectedLevel();
		} else if (_btnName == "Back") {
			ShowPanel(obj_MainMenu);
		} else if (_btnName == "Sound") {
			SoundsHandler.Instance.ChangeSoundState();
		}
	}

	void ShowPanel(GameObject panel)
	{
		// Leaves exactly one of the three panels active; any other object passed in hides all
		// three.
		obj_MainMenu.SetActive(panel == obj_MainMenu);
		obj_Upgrades.SetActive(panel == obj_Upgrades);
		obj_LevelPage.SetActive(panel == obj_LevelPage);
	}

	/// <summary>
	/// Matches by iLevelNo and returns null when no entry has that number.
	/// </summary>
	LevelDataUI GetLevel(int levelNo)
	{
		foreach (LevelDataUI level in _Levels)
		{
			if (level.iLevelNo == levelNo) return level;
		}
		return null;
	}

	public void OnResetOldLevelPage(int levelNo)
	{
		GetLevel(levelNo).SetLockValues();
	}

	public void OnPlayClick()
	{
		StaticVariables.LoadThroughLoadingPage(StaticVariables.GetSceneName(StaticVariables.iCurrentLevel));
	}

	void OnStoreClosed()
	{
		CommonUIHandler.Instance.FadeOut();
	}
}
