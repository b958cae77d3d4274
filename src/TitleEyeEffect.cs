/*
 * Pulses an image's alpha between 1 and 0.1 without end. Each 2.25 s iTween fade is followed by a
 * delayed Invoke of the opposite fade, beginning with a fade-in on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleEyeEffect : MonoBehaviour 
{
	public Image _img;
	float alphaVal = 1;
	// Use this for initialization
	void Awake () 
	{
		FadeIn();
	}

	public void FadeIn()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from",alphaVal,"to",1f,"time",2.25f,"easetype", iTween.EaseType.linear, "onupdate","OnValueChange", "onupdatetarget", gameObject));
		Invoke("FadeOut",2.4f);
	}

	public void FadeOut()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from",alphaVal,"to",0.1f,"time",2.25f,"easetype", iTween.EaseType.linear, "onupdate","OnValueChange", "onupdatetarget", gameObject));
		Invoke("FadeIn",2.27f);
	}

	public void OnValueChange(float valChange)
	{
		alphaVal = valChange;
		// Only the alpha channel changes; the red, green and blue values are kept.
		_img.color = new Color(_img.color.r,_img.color.g,_img.color.b,alphaVal);
	}

}
