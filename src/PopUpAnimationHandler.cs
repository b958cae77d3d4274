/*
 * Plays a pop-up's entry and exit with iTween. Entry shrinks each ScaleObjs entry to zero, waits,
 * fades the optional center group in, then springs the objects back to full size one after another
 * and finally sets the game state. Exit fades the group out and deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class PopUpAnimationHandler : MonoBehaviour 
{
	public GameObject[] ScaleObjs;
	public CanvasGroup obj_CenterFade;

	public IEnumerator EntryAnimation(eGameState mState, float delay = 0f)
	{
		for (int i=0;i<ScaleObjs.Length;i++)
		{
			ScaleObjs[i].transform.localScale = Vector3.zero;
		}

		// Objects are zeroed before this wait, so they stay hidden during the delay.
		yield return new WaitForSeconds(delay);

		if (obj_CenterFade)
		{
			iTween.ValueTo(obj_CenterFade.gameObject, iTween.Hash("from", 0f,"to",1f,"time",0.5f,"easetype", iTween.EaseType.linear, "onupdate","FadeCenterObject", "onupdatetarget", gameObject));
			// Waiting 0.4 s of the 0.5 s fade lets the scale-ins overlap its end.
			yield return new WaitForSeconds(0.4f);
		}

		for (int i = 0; i < ScaleObjs.Length; i++)
		{
			iTween.ScaleTo(ScaleObjs[i], iTween.Hash("scale",Vector3.one,"time",0.25f,"easetype", iTween.EaseType.spring));
			yield return new WaitForSeconds(0.15f);
		}

		// None leaves the game state unchanged; any other value is applied only after all
		// scale-ins have started.
		if (mState != eGameState.None)
		{
			StaticVariables.mGameState = mState;
		}

	}

	/// <summary>
	/// iTween calls this by name on each update of both fades, passing the tweened alpha.
	/// </summary>
	public void FadeCenterObject(float Val)
	{
		obj_CenterFade.alpha = Val;
	}

	public IEnumerator ExitAnimation()
	{
		if (obj_CenterFade)
		{
			iTween.ValueTo(obj_CenterFade.gameObject, iTween.Hash("from", 1f,"to",0f,"time",0.5f,"easetype", iTween.EaseType.linear, "onupdate","FadeCenterObject", "onupdatetarget", gameObject));
		}
		yield return new WaitForSeconds(0.5f);
		gameObject.SetActive(false);
	}

}
