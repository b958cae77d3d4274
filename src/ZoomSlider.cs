using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD's zoom slider; genericShooter reads it every frame.
/// </summary>
public class ZoomSlider : MonoBehaviour {

	public static ZoomSlider myScript;
	public Slider MySlider;

	void Awake()
	{
		myScript = this;
	}
}
