using UnityEngine;

/// <summary>
/// The bullet camera: it follows the target it is given, close behind in MoveCamera and from the
/// side in CP3, until it is told to stop.
/// </summary>
public class CameraSmoothFollow : MonoBehaviour {

	public enum eCameraMode { MoveCamera, CP3 }

	public static CameraSmoothFollow _instance;
	public Vector3 _MoveCameraOffset = new Vector3(0f, 0.05f, -0.3f);
	public Vector3 _CP3Offset = new Vector3(1.5f, 0.5f, -1.5f);
	public float _fSmoothness = 10f;
	Transform _target;
	eCameraMode mMode;
	bool isFollowing;

	void Awake()
	{
		_instance = this;
	}

	public void SetCameraMovementStatus(bool isFollow, Transform target, eCameraMode mode)
	{
		isFollowing = isFollow;
		_target = target;
		mMode = mode;
		GetComponent<Camera>().enabled = isFollow;
	}

	void LateUpdate()
	{
		if (!isFollowing || !_target) return;
		Vector3 offset = mMode == eCameraMode.MoveCamera ? _MoveCameraOffset : _CP3Offset;
		transform.position = Vector3.Lerp(transform.position, _target.position + _target.rotation * offset, _fSmoothness * Time.deltaTime);
		transform.LookAt(_target);
	}
}
