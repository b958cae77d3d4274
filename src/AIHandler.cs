using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A character of the level: it walks its creator's path, idles, attacks, runs when alerted and
/// dies.
/// </summary>
public class AIHandler : MonoBehaviour {

	public float _fWalkSpeed = 1.5f;
	public float _fRunSpeed = 4f;
	public float _fDamageToPlayer = 25f;
	public float _fAttackInterval = 2f;
	AICreator _creator;
	AIAnimationHandler _animationHandler;
	NavMeshAgent _agent;
	int iHealth;
	int iPoint;
	bool isMoving;
	bool isDead;
	bool isAlerted;

	/// <summary>
	/// Called before this character's Start, so its AIAnimationHandler starts with the creator's
	/// wearables.
	/// </summary>
	public void SetDataInStart(AICreator creator)
	{
		_creator = creator;
		name = creator.name + "_AI";
		_animationHandler = GetComponent<AIAnimationHandler>();
		_animationHandler._wearablesRef = creator._Wearbles;
		_agent = GetComponent<NavMeshAgent>();
		iHealth = StaticVariables.i_EnemyHealth;
		MoveToPoint();
	}

	void MoveToPoint()
	{
		AIPointProperties point = _creator._AiMovementProperties[iPoint];
		_animationHandler.ChangeState(point.mAnimState);
		_agent.speed = point.mAnimState == eANIMATIONSTATE.Run ? _fRunSpeed : _fWalkSpeed;
		_agent.SetDestination(point._pointToReach.position);
		isMoving = true;
	}

	void Update()
	{
		if (!isMoving || isDead || _agent.remainingDistance > 0.05f) return;
		isMoving = false;
		if (isAlerted) {
			OnEscaped();
			return;
		}

		AIPointProperties point = _creator._AiMovementProperties[iPoint];
		// Set before the attacks, so an alert that they cause cancels it.
		Invoke("OnIdleOver", point._fIdleTime);
		if (point.isSuitcaseToggle) {
			_animationHandler._wearablesRef.Suitcase = !_animationHandler._wearablesRef.Suitcase;
			_animationHandler.SetAccessories();
		}
		if (point.isAttackPlayer) {
			ShootPlayer();
		} else if (point.isAttackCivilians) {
			ShootCivilian();
		} else {
			_animationHandler.ChangeState(eANIMATIONSTATE.Idle);
		}
	}

	void OnIdleOver()
	{
		iPoint++;
		if (iPoint == _creator._AiMovementProperties.Length) {
			if (!_creator.isLoopable) return;
			iPoint = 0;
		}
		MoveToPoint();
	}

	void ShootPlayer()
	{
		_animationHandler.ChangeState(eANIMATIONSTATE.ShootPlayer);
		GameManager._instance._Player.Damage(_fDamageToPlayer);
	}

	void ShootCivilian()
	{
		_animationHandler.ChangeState(eANIMATIONSTATE.ShootPlayer);
		Transform nearest = null;
		foreach (Transform civilian in GameManager._instance._Civilians) {
			if (civilian != transform && (nearest == null || Vector3.Distance(civilian.position, transform.position) < Vector3.Distance(nearest.position, transform.position))) {
				nearest = civilian;
			}
		}
		if (nearest) nearest.GetComponent<AIHandler>().OnHit(StaticVariables.i_EnemyHealth, false);
	}

	/// <summary>
	/// A hit that leaves some health injures; at zero the character dies and alerts those near it.
	/// </summary>
	public void OnHit(float damage, bool isByPlayer)
	{
		if (isDead) return;
		iHealth -= (int)damage;
		if (iHealth > 0) {
			_animationHandler.SetInjury();
			return;
		}
		isDead = true;
		CancelInvoke();
		_animationHandler.ChangeState(eANIMATIONSTATE.Dead);
		GameManager._instance.OnCharacterDead(transform, _creator.isTarget, isByPlayer);
		_creator.SendMessage("CheckAllNearByCharactersAndRun");
	}

	/// <summary>
	/// Sent by AICreator.CheckAllNearByCharactersAndRun: attack the player, or run to the escape
	/// point.
	/// </summary>
	void OnAlert()
	{
		if (isDead || isAlerted) return;
		isAlerted = true;
		CancelInvoke();
		if (_creator.isAttackOnAlert) {
			isMoving = false;
			_agent.isStopped = true;
			AttackOnAlert();
			return;
		}
		_animationHandler.ChangeState(eANIMATIONSTATE.Run);
		_agent.speed = _fRunSpeed;
		_agent.SetDestination(_creator._AlertEscapePoint.position);
		isMoving = true;
	}

	void AttackOnAlert()
	{
		ShootPlayer();
		Invoke("AttackOnAlert", _fAttackInterval);
	}

	/// <summary>
	/// A target of an isAlertLevelFail creator that gets away fails the level.
	/// </summary>
	void OnEscaped()
	{
		_animationHandler.ChangeState(eANIMATIONSTATE.Idle);
		if (_creator.isTarget && _creator.isAlertLevelFail) {
			StaticVariables.str_DeathReason = "The target escaped";
			UIHandler.Instance.ShowLevelFail();
		}
	}
}
