/*
 * Drives a scoped weapon on a first-person rig. Each frame it eases the main and weapon camera
 * fields of view, moves the weapon between hip, aim and retracted poses, and swaps the gun model
 * for a scope overlay while a zoom slider is raised. Firing goes through fire(), which needs the
 * legacy Animation idle and GameManager.firestart set; it sends a shot to the raycastfire
 * component and schedules OnShoot to re-arm the weapon. CreateBullet spawns a visible bullet,
 * hands the follow camera to it and cancels that re-arm. Reload starts by itself when the magazine
 * empties, and coroutines block aiming and firing until the clip ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class genericShooter : MonoBehaviour
{
	
	/// <summary>
	/// Set in Awake, so if several instances exist the last one to wake is the one stored.
	/// </summary>
	public static genericShooter myScript;
	[HideInInspector]public bool isreloading;
	public Vector3 normalposition;
	public Vector3 aimposition;
	public float speed;
	public Transform player;
	public Transform weaponRoot;
	public bool twohanded;
	public AudioSource myAudioSource;
	public AudioSource fireAudioSource;
	public AudioClip emptySound;
	public AudioClip fireSound;
	public AudioClip readySound;
	public AudioClip reloadSound;
	public LayerMask mask;
	public AnimationClip fireAnim;
	public AnimationClip reloadAnim;
	public AnimationClip readyAnim;
	public GameObject shell;
	public Transform shellPos;
	public float shellejectdelay;
	public Transform muzzle;
	public GameObject Bullet;
	public Transform BulletPosition;
	public Transform CameraPosition;
	public Transform clipShell;
	public Vector3 retractPos;
	public float aimFOV = 45;
	public float normalFOV = 65;

	public Camera weaponcamera;
	//weapon FOV settings
	public float weaponnormalFOV = 32;
	public float weaponaimFOV = 20;

	//weapon stats
	public int ammoToReload = 20;
	public int projectilecount = 1;
	public float inaccuracy = 0.02f;
	public float spreadNormal = 0.08f;
	public float spreadAim = 0.02f;
	public float force = 500;
	public float damage = 50;
	public float range = 100;
	public float smoothdamping = 2;
	public float fireAnimSpeed = 1.1f;
	public float reloadAnimSpeed = 1;
	
	//weapon ammo 
	public int ammo = 200;
	public int currentammo = 20;

	float nextField;
	float weaponnextfield; //for accessing weapon camera field of view seperately
	bool retract;
	public Transform rayfirer;
	private float frame;
	private float audioTime;


	bool canaim = true;
	bool canfire = true;
	bool canreload = true;

	public bool Is_Fire;
	public bool Is_ReadyShoot;
	public float DelayForShoot;
	public GameObject Gun;
	public GameObject Scope;
	public GameObject Hands;
	public GameObject[] GunMesh;
	public bool Is_ZoomMode;
	public float ZoomMiltiplier;
	public bool isCameraZoomed;
	

	void Awake()
	{
		myScript = this;
		// Replaces any inspector value, so the reserve starts at 10000 rounds each time the weapon
		// wakes.
		ammo = 10000;

		// Selections up to 10 get a zoom factor that grows with the selection and a 200 range;
		// higher ones get a fixed 4.6 zoom and a 400 range. onstart, which Start runs after Awake,
		// copies range to raycastfire.
		if (StaticVariables.iSelectedGun <= 10)
		{
            ZoomMiltiplier = 2.7f + (StaticVariables.iSelectedGun / 4);
            print("ZoomMiltiplier" + ZoomMiltiplier);
			range = 200;
		}
		else
		{
			ZoomMiltiplier = 4.6f;
			range = 400;
		}
	}

	void Start()
	{
		GetComponent<Animation>().Stop();
		
		onstart();
	}


	void OnEnable()
	{
		isCameraZoomed = false;
	}

	void Update()
	{
		audioTime = myAudioSource.time;
		float distanceSpeed = speed * Time.deltaTime;
		// Both cameras ease toward the targets chosen further down rather than snapping to them,
		// and the main camera blends faster (factor 5 against 2).
		float lerpFieldOfView = Mathf.Lerp(Camera.main.fieldOfView, nextField, Time.deltaTime * 5);
		float lerpWeaponFieldOfView = Mathf.Lerp(weaponcamera.fieldOfView, weaponnextfield, Time.deltaTime * 2);
		Camera.main.fieldOfView = lerpFieldOfView;
		weaponcamera.fieldOfView = lerpWeaponFieldOfView;

		// Zoomed means the main view has eased below 55, which lies between the default aimFOV of
		// 45 and normalFOV of 65. The F key fires only once this is true, so a shot waits for the
		// zoom to partly settle.
		if(lerpFieldOfView >= 55){
			isCameraZoomed = false;
		}
		else{
			isCameraZoomed = true;
		}
		

		playercontroller controller = player.GetComponent<playercontroller>();
		bool running = controller.running;

		if(running)
			canfire = false;
		else
			canfire = true;


		// Set by doRetract. It blocks firing and slides the weapon toward retractPos at 5 units
		// per second until doNormal clears it.
		if(retract)
		{
			canfire = false;
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, retractPos, 5 * Time.deltaTime);
			weaponnextfield = weaponnormalFOV;
			nextField = normalFOV;
		}
		
		weaponSway sway = GetComponent<weaponSway>();
		
		// Any slider value of 0.01 or more counts as zoom, so a value passed to SetZoom is
		// replaced here on every frame.
		if ( ZoomSlider.myScript.MySlider.gameObject.GetComponent<Slider>().value >= 0.01f ) {
				Is_ZoomMode = true;
			} else {
				Is_ZoomMode = false;
			}
			

		if ( Is_ZoomMode && canaim) {
				inaccuracy = spreadAim;
				sway.doaim = true;
				transform.localPosition = Vector3.MoveTowards(transform.localPosition, aimposition, distanceSpeed);

			// A new CamSwitching coroutine starts on every frame. While aiming with no bullet in
			// flight, the gun and hands are hidden and the scope is shown; while a bullet flies,
			// the gun is shown and the scope is hidden.
			if ( !isBulletMoving) {
				StartCoroutine(CamSwitching(false, true));
			} else {
				StartCoroutine(CamSwitching(true, false));
			}

				weaponnextfield = weaponaimFOV;
				nextField = aimFOV;
				controller.canrun = false;
			} else {
				inaccuracy = spreadNormal;
				sway.doaim = false;
				transform.localPosition = Vector3.MoveTowards(transform.localPosition, normalposition, distanceSpeed);
				StartCoroutine(CamSwitching(true, false));

				weaponnextfield = weaponnormalFOV;
				nextField = normalFOV;
				controller.canrun = true;
		}
		
		// If both magazine and reserve are empty, firing and reloading stop and Fire1 only plays
		// the empty click; canreload is set back to true on frames without a press. Otherwise a
		// reload starts by itself unless a bullet is still flying or freebullet is on.
		if ( currentammo <= 0 ) {
			
			if(ammo <= 0)
			{
				canfire = false;
				canreload = false;
				if(Input.GetButtonDown("Fire1")){
					myAudioSource.PlayOneShot(emptySound);
				}else
				{
					canreload = true;
				}
			}else if(!isBulletMoving && !UIHandler.Instance.freebullet){
			reload();
			}
		}

	

		// There are two fire paths: the F key while zoomed, and the latched Is_Fire flag once
		// OnShoot has set Is_ReadyShoot. Both need GameManager.firestart, which fire clears.
		if(Input.GetKeyDown(KeyCode.F) && canfire && !isreloading && isCameraZoomed)
		{	fire();
			print("fire Started     ");
		}

	
		if(Is_Fire && Is_ReadyShoot && GameManager.firestart ) {
			fire();
			print("fire Started");
		}

	
			
	}
	
	/// <summary>
	/// WaitForSeconds(0) defers the switch by at least one frame. Is_CamState shows or hides the
	/// hands and every gun mesh that has a MeshRenderer; Is_ScopeState shows the scope and hides
	/// the aim pointer.
	/// </summary>
	public IEnumerator CamSwitching(bool Is_CamState, bool Is_ScopeState) {
		yield return new WaitForSeconds(0);
		for ( int i = 0; i < GunMesh.Length; i++ ) {
			if ( GunMesh[i].GetComponent<MeshRenderer>() != null ) {
				GunMesh[i].GetComponent<MeshRenderer>().enabled = Is_CamState;
			}
		}
		UIHandler.Instance.SetAimPointerVisibility(!Is_ScopeState);
		Scope.gameObject.SetActive(Is_ScopeState);
		Hands.GetComponent<SkinnedMeshRenderer>().enabled = Is_CamState;
	}

	/// <summary>
	/// Re-arms the shooter and clears the bullet-in-flight flag. fire schedules this DelayForShoot
	/// seconds after a shot, and CreateBullet cancels that schedule.
	/// </summary>
	public void OnShoot() {
		Is_ReadyShoot = true;
		isBulletMoving = false;
	}

	public void SetZoom(bool Is_ZoomState) {
		Is_ZoomMode = Is_ZoomState;
	}

	/// <summary>
	/// Stops both sounds and pushes the current stats to raycastfire. It then either resumes an
	/// interrupted reload or shows the clip and plays the ready animation and sound. Start and
	/// doNormal call it.
	/// </summary>
	void onstart()
	{
		myAudioSource.Stop();
		fireAudioSource.Stop();
		
		retract = false;
		Animator animator = weaponRoot.GetComponent<Animator>();
		animator.SetBool("twohanded", twohanded);

		raycastfire fireScript = rayfirer.GetComponent<raycastfire>();
		fireScript.inaccuracy = inaccuracy;
		fireScript.damage = damage;
		fireScript.range = range;
		fireScript.force = force;
		fireScript.projectilecount = projectilecount;
		
		GetComponent<Animation>().Stop();
		if(isreloading)
		{
			reload();
		}else
		{
			
			clipShell.gameObject.SetActive(true);
			myAudioSource.time = 0f;
			myAudioSource.clip = readySound;
			myAudioSource.loop = false;
			myAudioSource.volume = 1;
			myAudioSource.Play();
			GetComponent<Animation>().Play(readyAnim.name);
			canfire = true;
		}
		

	}

	/// <summary>
	/// Changes are ignored while running or reloading, and Is_Fire keeps its previous value until a
	/// call arrives at a time when firing is allowed.
	/// </summary>
	public void CheckFire(bool Is_FireInput) {
		if (canfire && !isreloading)
			Is_Fire = Is_FireInput;
	}

	public void fire()
	{
		// Any playing legacy animation (ready, fire or reload) blocks the shot, so shots are
		// spaced by at least the fire clip length divided by fireAnimSpeed.
		if(!GetComponent<Animation>().isPlaying && GameManager.firestart)
		{
			Is_ReadyShoot = false;
			Invoke("OnShoot", DelayForShoot);
		
	
			foreach(ParticleSystem p in muzzle.GetComponentsInChildren<ParticleSystem>())
			{
				p.Emit(5);
			}
			
			raycastfire rayScript = rayfirer.GetComponent<raycastfire>();
			rayScript.inaccuracy = inaccuracy;
			rayScript.SendMessage("fire", SendMessageOptions.DontRequireReceiver);
			
			fireAudioSource.clip = fireSound;
			// Pitch varies between 0.98 and 1.08 so that repeated shots sound slightly different.
			fireAudioSource.pitch = 0.98f + 0.1f * Random.value;
			fireAudioSource.Play();
			
			GetComponent<Animation>()[fireAnim.name].speed = fireAnimSpeed;
			GetComponent<Animation>().Play(fireAnim.name);
			currentammo -- ;
		}
			// Cleared whether or not the shot went off, so each grant of firestart yields at most
			// one fire attempt.
			GameManager.firestart = false;
	}

	void reload()
	{

		if(!GetComponent<Animation>().isPlaying && canreload)
		{

			// frame is the fraction of the reload clip to resume from. With frame 0.25 and a
			// 2-second clip, playback starts at 0.5 s, isreloading stays set for 1.5 s, and the
			// clip shell reappears after 0.5 s.
			float AnimationTime = GetComponent<Animation>()[reloadAnim.name].length * frame;
			
			StartCoroutine(setreload( GetComponent<Animation>()[reloadAnim.name].length - AnimationTime));
			StartCoroutine(deactivateShell(GetComponent<Animation>()[reloadAnim.name].length*0.5f - AnimationTime));
			
			myAudioSource.clip = reloadSound;
			myAudioSource.loop = false;
			myAudioSource.volume = 1;
			myAudioSource.time=audioTime;
			myAudioSource.Play();
			
			GetComponent<Animation>()[reloadAnim.name].time=AnimationTime;
			GetComponent<Animation>().Play(reloadAnim.name);
			
			// Because min equals the value, this Clamp reduces to the smaller of ammoToReload and
			// ammo. For example, 20 with 5 rounds in reserve becomes 5, and the field keeps that
			// lower value for later reloads.
			ammoToReload = Mathf.Clamp(ammoToReload, ammoToReload, ammo);
			
			ammo =  ammo - ammoToReload;
			currentammo =  currentammo + ammoToReload;
		}

	}

	/// <summary>
	/// Enters the retracted pose that Update applies. doNormal leaves it and replays the ready
	/// sequence through onstart.
	/// </summary>
	void doRetract() {
		retract = true;
	}

	void doNormal() {
		retract = false;
		onstart();
	}



	/// <summary>
	/// Spawns a shell at shellPos and pushes it with a fixed relative force and spin; the shell
	/// prefab needs a Rigidbody.
	/// </summary>
	IEnumerator ejectshell(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		GameObject shellClone = Instantiate(shell, shellPos.transform.position, shellPos.transform.rotation);
		shellClone.GetComponent<Rigidbody>().AddRelativeForce(20f, 80f, 0f);
		shellClone.GetComponent<Rigidbody>().AddRelativeTorque(35f, 45f, 0f);
	}

	/// <summary>
	/// Hides the magazine model at once and shows it again after waitTime, which reload sets to the
	/// midpoint of the reload clip.
	/// </summary>
	IEnumerator deactivateShell(float waitTime)
	{

		clipShell.gameObject.SetActive(false);
		yield return new WaitForSeconds(waitTime);

		clipShell.gameObject.SetActive(true);
	}

	/// <summary>
	/// Blocks aiming, and through isreloading both fire paths, for the rest of the reload clip.
	/// </summary>
	IEnumerator setreload(float waitTime) {
		isreloading = true;
		canaim = false;
		yield return new WaitForSeconds(waitTime);
		isreloading = false;
		canaim = true;
	}

	/// <summary>
	/// Starts the bullet-cam shot. The bullet spawns moving slowly under BulletPosition's parent,
	/// the follow camera jumps to CameraPosition and tracks it, and the pending OnShoot is
	/// cancelled so the weapon stays unarmed and the gun view stays shown. One second later,
	/// SetToMoveCamera takes over.
	/// </summary>
	public void CreateBullet ( Vector3 posToMove ) {
		isBulletMoving = true;
		
		GameObject bullet = Instantiate(Bullet, BulletPosition.position, Quaternion.identity);
		bullet.GetComponent<BulletControl>()._posToMove = posToMove;
		bullet.transform.parent = BulletPosition.transform.parent;
		bullet.GetComponent<BulletControl>().isMoveBullet = true;
		bullet.GetComponent<BulletControl>()._speed = 1.2f;
		bullet.gameObject.SetActive(true);
		CancelInvoke("OnShoot");

		CameraSmoothFollow._instance.transform.position = CameraPosition.position;
		CameraSmoothFollow._instance.transform.rotation = CameraPosition.rotation;
		
		obj_BullettoFollow = bullet;
		if(CameraSmoothFollow._instance) {
			CameraSmoothFollow._instance.SetCameraMovementStatus(true, bullet.transform, CameraSmoothFollow.eCameraMode.MoveCamera);
		}
		Invoke("SetToMoveCamera", 1);
	}




	GameObject obj_BullettoFollow;
	private bool isBulletMoving;

	/// <summary>
	/// Detaches the bullet so it moves in world space, raises its speed from 1.2 to 35, and
	/// switches the follow camera to CP3 mode.
	/// </summary>
	void SetToMoveCamera() {
		obj_BullettoFollow.transform.parent = null;
		obj_BullettoFollow.GetComponent<BulletControl>()._speed = 35;
		if(CameraSmoothFollow._instance) {
			CameraSmoothFollow._instance.SetCameraMovementStatus(true, obj_BullettoFollow.transform, CameraSmoothFollow.eCameraMode.CP3);
		}
	}

}
