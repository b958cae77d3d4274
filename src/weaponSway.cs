using UnityEngine;

/// <summary>
/// Sways the weapon about its rest rotation, less while aiming.
/// </summary>
public class weaponSway : MonoBehaviour {

	public bool doaim;
	public float _fSwayAmount = 1.5f;
	public float _fAimSwayAmount = 0.3f;
	public float _fSwaySpeed = 1.5f;

	void Update()
	{
		float amount = doaim ? _fAimSwayAmount : _fSwayAmount;
		transform.localRotation = Quaternion.Euler(Mathf.Sin(Time.time * _fSwaySpeed) * amount, Mathf.Cos(Time.time * _fSwaySpeed * 0.5f) * amount, 0f);
	}
}
