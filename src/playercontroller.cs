/*
 * Moves a CharacterController relative to the camera's heading with gravity, and passes the
 * grounded state to the weapon Animator. Damage lowers hit points and shows either the hit display
 * or level failure.
 */
using UnityEngine;

[RequireComponent (typeof(CharacterController))]

public class playercontroller : MonoBehaviour {
	
	public float jumpHeight = 2.0f;
	public float jumpinterval = 1.5f;
	float nextjump = 1.2f;
	public float hitpoints = 100.0f;
	
	float nextstep = 1f;
	public float gravity = 20f;
	
	public float rotatespeed = 4f;
	public Transform mycamera;
	Transform reference;
	
	float stepinterval;
	public AudioClip[] footSounds;
	
	public float speed = 4f;
	public float runspeed = 8f;
	float moveAmount;
	public float dampTime = 2f;
	public float smoothSpeed = 2f;
	
	Vector3 right;
	
	public bool canrun = true;
	public bool isenabled = true;
	public Transform weaponRoot;
	
	private Vector3 forward = Vector3.forward;
	private Vector3 moveDirection = Vector3.zero;
	float movespeed;
	public bool running;
	public AudioSource myAudioSource;
	
	void Awake() {
		
		// An empty scene object that holds only the camera's yaw, with pitch and roll removed.
		reference = new GameObject().transform;
	}
	
	void FixedUpdate()
	{
		reference.eulerAngles = new Vector3(0,mycamera.eulerAngles.y,0);
		
		forward = reference.forward;
		// Forward turned 90 degrees about the vertical axis: a camera yaw of 0 gives forward
		// (0,0,1) and right (1,0,0).
		right = new Vector3(forward.z, 0, -forward.x);
		
		// With both axes at zero, movement is zero, so only the vertical fall reaches Move.
		float h = 0;
		float v = 0;
		
		Animator animator = weaponRoot.GetComponent<Animator>();
		
		Vector3 movement = h * right + v * forward;
		
		CharacterController controller = GetComponent <CharacterController>();
		
		if(isenabled)
		{
			animator.SetBool("grounded", controller.isGrounded);
			

			if(!controller.isGrounded){ 
				// Fall speed keeps growing while airborne, and is dropped on landing.
				moveDirection.y -= gravity * Time.deltaTime ;
			}
			else
			{
				moveDirection.y = 0;
			}
			
			
			moveDirection.z = movement.z;
			moveDirection.x = movement.x;

			
			if(controller.enabled)
			{
				controller.Move(moveDirection * Time.deltaTime);
			}
		}else
		{
			// Nothing in this class turns the controller back on, so Move stays skipped from then
			// on.
			controller.enabled = false;
		}
	}

	/// <summary>
	/// Subtracts damage. At 0 or below, a death message is stored and the level-fail screen is
	/// shown; otherwise the remaining points are truncated to int for the hit display, so 100 minus
	/// 30.5 reports 69.
	/// </summary>
	public void Damage ( float damage ) {
		hitpoints -= damage;
		if ( hitpoints <= 0 ) {
			StaticVariables.str_DeathReason = "你死了. . ! !";
			UIHandler.Instance.ShowLevelFail();
			return;
		} else {
			UIHandler.Instance.PlayerGetHit((int)hitpoints);
		}
	}


}
