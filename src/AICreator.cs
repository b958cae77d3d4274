/*
 * Spawns one randomly chosen AI character at a start point after a configurable delay and hands it
 * this creator's settings. The spawned transform is registered in GameManager's enemy or civilian
 * list depending on isTarget. Those same lists are scanned later to alert characters near this
 * creator's character.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;

[System.Serializable]
public class AIPointProperties
{
	public Transform _pointToReach;
	public eANIMATIONSTATE mAnimState;
	public float _fIdleTime;
	public bool isAttackCivilians;
	public bool isAttackPlayer;
	public bool isSuitcaseToggle;
}

public class AICreator : MonoBehaviour 
{
	public Transform _StPt;
	public bool isTarget;
	public Wearables _Wearbles;
	public AIPointProperties[] _AiMovementProperties;

	public Transform _AlertEscapePoint;
	public bool isLoopable;
	public bool isAttackOnAlert;
	public bool isAlertLevelFail;

	public float _fDelayToCreate;
	public float _fAlertDistance = 15f;
	bool isScalePlayer;
	Transform _Character;

	void Awake()
	{
		// Any active scene whose name contains the digit 3 spawns characters at 1.25 times their
		// prefab scale.
		if (SceneManager.GetActiveScene().name.Contains("3")) {
			isScalePlayer = true;
		}
		Invoke ("CreatePlayer", _fDelayToCreate);
	}
	void CreatePlayer()
	{		
		int rannd_val= Random.Range (0, GameManager._instance.mg_AICharacters.Length);
		GameObject tempObj = Instantiate (GameManager._instance.mg_AICharacters [rannd_val], _StPt.transform.position, _StPt.transform.rotation);
		if (isScalePlayer) {
			tempObj.transform.localScale = Vector3.one * 1.25f;
		}
		_Character = tempObj.transform;
		tempObj.GetComponent<AIHandler> ().SetDataInStart (this);
		if (isTarget) {
			GameManager._instance._Enemies.Add (tempObj.transform);
		} else {
			GameManager._instance._Civilians.Add (tempObj.transform);
		}
	}

	/// <summary>
	/// Sent when this creator's character dies: the living characters near it are alerted.
	/// </summary>
	void CheckAllNearByCharactersAndRun()
	{
		// Copying into a new list keeps AddRange from appending civilians to the shared enemy
		// list.
		List<Transform> characters = new List<Transform> (GameManager._instance._Enemies);
		characters.AddRange (GameManager._instance._Civilians);
		foreach (Transform character in characters) {
			if (Vector3.Distance (character.position, _Character.position) <= _fAlertDistance) {
				// SendMessage with default options logs an error when the object has no OnAlert
				// receiver.
				character.SendMessage ("OnAlert");
			}
		}
	}
}
