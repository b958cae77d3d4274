using UnityEngine;

/// <summary>
/// Computes a base vertical field of view from the screen aspect in Start, and lets callers switch
/// between that value and double it.
/// </summary>
public class CameraAspectRatioModifier : MonoBehaviour
{
	private float _fOriginalFieldOfView;
	private float myDesiredHorizontalFov = 30.0f;

	void Start() 
	{
		float fOriginalAspectRatio = 1.0f;

		float aspect = (float)GetComponent<Camera>().pixelWidth / (float)GetComponent<Camera>().pixelHeight;
		if(aspect < 1.4f)
		{
			fOriginalAspectRatio = 1.62f;
		}
		else
		{
			fOriginalAspectRatio = 1.71f;
		}

		// For 16:9, aspect 1.78 selects 1.71, giving 30 × 1.71 / 1.78 ≈ 28.8 degrees.
		_fOriginalFieldOfView = myDesiredHorizontalFov * fOriginalAspectRatio / aspect;
	}

	public void ChangeFieldOfView(bool isMenu = true)
	{
		if(isMenu)
		{
			GetComponent<Camera>().fieldOfView = _fOriginalFieldOfView;
		}
		else
		{
			GetComponent<Camera>().fieldOfView = _fOriginalFieldOfView * 2;
		}
	}
}
