using UnityEngine;

public class RotateObject : MonoBehaviour 
{

	public Vector3 RotationVal;
	public float _fSensitivity;

	// Update is called once per frame
	void Update () 
	{
		// Scaling by deltaTime makes the spin rate per second, independent of frame rate.
		transform.Rotate(RotationVal * _fSensitivity * Time.deltaTime);
	}
}
