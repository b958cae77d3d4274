using UnityEngine;

/// <summary>
/// The bullet that the bullet camera follows. When it reaches the hit point the character takes
/// the shot and the next shot is readied.
/// </summary>
public class BulletControl : MonoBehaviour {

	public Vector3 _posToMove;
	public bool isMoveBullet;
	public float _speed;
	public GameObject _HitEffect;

	void Update()
	{
		if (!isMoveBullet) return;
		transform.LookAt(_posToMove);
		transform.position = Vector3.MoveTowards(transform.position, _posToMove, _speed * Time.deltaTime);
		if (transform.position != _posToMove) return;

		isMoveBullet = false;
		raycastfire ray = genericShooter.myScript.rayfirer.GetComponent<raycastfire>();
		Rigidbody body = ray._Target.GetComponent<Rigidbody>();
		if (body) body.AddExplosionForce(ray.force, _posToMove, 1f, 0f);
		ray._Target.OnHit(ray.damage, true);
		Instantiate(_HitEffect, _posToMove, Quaternion.identity);
		CameraSmoothFollow._instance.SetCameraMovementStatus(false, null, CameraSmoothFollow.eCameraMode.MoveCamera);
		genericShooter.myScript.OnShoot();
		Destroy(gameObject);
	}
}
