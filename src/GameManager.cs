using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gameplay scene's handler: it turns on the current level's group of AICreators and keeps the
/// level's targets and civilians. Every target dead is level complete.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager _instance;
	public static bool firestart;
	public GameObject[] mg_AICharacters;
	public List<Transform> _Enemies = new List<Transform>();
	public List<Transform> _Civilians = new List<Transform>();
	/// <summary>
	/// One group of AICreators for each level of this scene, in the order of its level list.
	/// </summary>
	public GameObject[] _LevelGroups;
	public playercontroller _Player;
	int iTargetsLeft;

	void Awake()
	{
		_instance = this;
		firestart = false;
		GameObject group = _LevelGroups[StaticVariables.GetSceneLevels(StaticVariables.iCurrentLevel).IndexOf(StaticVariables.iCurrentLevel)];
		foreach (AICreator creator in group.GetComponentsInChildren<AICreator>(true))
		{
			if (creator.isTarget) iTargetsLeft++;
		}
		group.SetActive(true);
	}

	void Start()
	{
		if(SoundsHandler.Instance)SoundsHandler.Instance.OnChangeBGSound(eBGSoundSource.GamePlay);
		// The loading page mutes the listener.
		AudioListener.volume = StaticVariables.iSoundStatus;
	}

	/// <summary>
	/// A civilian killed by the player fails the level.
	/// </summary>
	public void OnCharacterDead(Transform character, bool isTarget, bool isByPlayer)
	{
		_Enemies.Remove(character);
		_Civilians.Remove(character);
		if (isTarget)
		{
			iTargetsLeft--;
			if (iTargetsLeft == 0) UIHandler.Instance.ShowLevelComplete();
		}
		else if (isByPlayer)
		{
			StaticVariables.str_DeathReason = "You killed a civilian";
			UIHandler.Instance.ShowLevelFail();
		}
	}
}
