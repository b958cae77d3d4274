/*
 * Gives a UI element a springy scale punch when it is pressed, and restarts cleanly if it is
 * pressed again mid-animation; releasing does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonClickAnimation : MonoBehaviour, IPointerUpHandler, IPointerDownHandler {

    private CanvasGroup _BtnCanvasGroup;

	public void OnPointerDown(PointerEventData eventData) 
	{        
		if(GetComponent<iTween>())
		{
			iTween[] tweenCompArr =  GetComponents<iTween>();
			for(int i = tweenCompArr.Length-1 ; i >= 0 ; i--)
			{
				Destroy(tweenCompArr[i]);
			}
		}
		// The scale is reset after the old tweens are removed, so a punch cut off midway does not
		// become the new base size.
		this.gameObject.transform.localScale = Vector3.one;
		iTween.PunchScale(this.gameObject,iTween.Hash("amount",Vector3.one* 0.2f,"time",0.45f,"delay",0.06f,"easetype",iTween.EaseType.easeOutElastic));		
	}

    public void OnPointerUp(PointerEventData eventData)
    {
       
    }

}
