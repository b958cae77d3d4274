/*
 * Drives a character's Animator from a small state enum, and shows or hides accessory objects
 * according to the Wearables reference. ChangeState records the state and hands off to one
 * handler. Each handler sets the integer AnimVal and fires a trigger. AnimVal 10 is used whenever
 * the character carries something or is injured; otherwise a random variant is picked.
 * _wearablesRef must be assigned before Awake, because ResetStates already reads it there, and
 * SetInjury re-enters the current state so its variant is chosen again.
 */
using UnityEngine;
using UnityEngine.AI;

public class AIAnimationHandler : MonoBehaviour 
{
	public eANIMATIONSTATE mAnimState;
	NavMeshAgent _agent;
	public bool isSitting;
	Animator _animator;

	public GameObject obj_Gun;
	public GameObject obj_Hat;
	public GameObject obj_Suitcase;
	public GameObject obj_Headphone;
	public GameObject obj_Bag;
	public GameObject obj_suicideBomb;
	public GameObject obj_Phone;
	public Wearables _wearablesRef;

	bool isInjured;

	void Awake()
	{
		_animator = GetComponent<Animator> ();
		_agent = GetComponent<NavMeshAgent> ();

		ResetStates ();
	}

	void Start()
	{
		SetAccessories ();

	}
	public void SetAccessories()
	{
		obj_Hat.SetActive (_wearablesRef.Hat);
		obj_Gun.SetActive(_wearablesRef.Gun);
		obj_Suitcase.SetActive(_wearablesRef.Suitcase);
		obj_Headphone.SetActive(_wearablesRef.Headphone);
		obj_Bag.SetActive(_wearablesRef.Bag);
		obj_suicideBomb.SetActive(_wearablesRef.SuicideBomb);
		obj_Phone.SetActive(_wearablesRef.Phone);

		Debug.Log ("GUN::" + _wearablesRef.Gun);

		// Only Gun and Suitcase are mirrored as Animator bools; the other wearables only toggle
		// their objects.
		_animator.SetBool ("Gun", _wearablesRef.Gun);
		_animator.SetBool ("Suitcase", _wearablesRef.Suitcase);
	}

	void OnIdle()
	{
		if (_wearablesRef.Gun || _wearablesRef.Suitcase || _wearablesRef.Sit || _wearablesRef.Phone) {
			_animator.SetInteger ("AnimVal", 10);
			_animator.SetTrigger ("Idle");
		} else {
			// Range with int arguments excludes the upper bound, so idle variants are 0 to 5,
			// while walk and run use 0 to 3.
			int val = UnityEngine.Random.Range (0, 6);
			_animator.SetInteger ("AnimVal", val);
			_animator.SetTrigger ("Idle");
		}
	}
	void OnKneeDown()
	{
		_animator.SetTrigger ("KneeDown");

	}

	void OnWalk()
	{
		Debug.Log ("WALK ::" +_wearablesRef.Gun);
		if (_wearablesRef.Gun || _wearablesRef.Suitcase || _wearablesRef.Sit || _wearablesRef.Phone || isInjured) {
			_animator.SetInteger ("AnimVal", 10);
			_animator.SetTrigger ("Walk");
		} else {
			int val = UnityEngine.Random.Range (0, 4);
			_animator.SetInteger ("AnimVal", val);
			_animator.SetTrigger ("Walk");
		}
	}
	void OnRun()
	{
		if (_wearablesRef.Gun || _wearablesRef.Suitcase || _wearablesRef.Sit || _wearablesRef.Phone || isInjured) {
			_animator.SetInteger ("AnimVal", 10);
			_animator.SetTrigger ("Run");
		} else {
			int val = UnityEngine.Random.Range (0, 4);
			_animator.SetInteger ("AnimVal", val);
			_animator.SetTrigger ("Run");
		}
	}

	void OnDeath()
	{
		// Only a gun forces variant 10 on death; a suitcase, phone, sitting or injury still gets a
		// random death animation.
		_agent.enabled = false;
		if (_wearablesRef.Gun) {
			_animator.SetInteger ("AnimVal", 10);
			_animator.SetTrigger ("Dead");
		} else {
			int val = UnityEngine.Random.Range (0, 6);
			_animator.SetInteger ("AnimVal", val);
			_animator.SetTrigger ("Dead");
		}
	
	}

	void ShootPlayer()
	{
		_animator.SetTrigger ("ShootPlayer");
	}

	void ResetStates()
	{

		_animator.SetBool ("Gun", _wearablesRef.Gun);
		_animator.SetInteger ("AnimVal", 0);
	}

	public void SetInjury()
	{
		// The flag is never cleared here, so every later walk or run uses variant 10. Replaying
		// mAnimState fires that state's trigger again at once.
		isInjured = true;
		_animator.SetBool ("Injury", isInjured);
		ChangeState (mAnimState);
	}

	public  void ChangeState(eANIMATIONSTATE state)
	{
		mAnimState = state;
		switch (mAnimState) {
		case eANIMATIONSTATE.Idle:
			OnIdle();
			break;
		case eANIMATIONSTATE.Walk:
			OnWalk();
			break;
		case eANIMATIONSTATE.Run:
			OnRun();
			break;
		case eANIMATIONSTATE.Dead:
			OnDeath();
			break;
		case eANIMATIONSTATE.ShootPlayer:
			ShootPlayer();
			break;
		case eANIMATIONSTATE.KneeDown:
			OnKneeDown();
			break;
		}
	}
}
