using UnityEngine;
using System.Collections;

public class MenuAnimationHandler : MonoBehaviour {

    public GameObject obj_Title;
    public GameObject[] ScaleObjs;
    public GameObject obj_PlayButton;

    void Awake()
    {
    }

    public IEnumerator StartEntry(eGameState mState, float delay = 0f)
    {
        // Every object is collapsed to zero before the delay, so each stays hidden until its own
        // tween starts.
        for (int i = 0; i < this.ScaleObjs.Length; i++)
        {
            this.ScaleObjs[i].transform.localScale = Vector3.zero;
        }

        yield return new WaitForSeconds(delay);

        var index = 0;
        // Each tween lasts 0.25s but the next starts 0.15s later, so they overlap; with three
        // objects and delay 1, they start at 1.0, 1.15 and 1.30s.
        while (index < this.ScaleObjs.Length)
        {
            iTween.ScaleTo(ScaleObjs[index], iTween.Hash(
                "scale", Vector3.one,
                "time", 0.25f,
                "easetype", iTween.EaseType.easeOutBounce
                ));

            yield return new WaitForSeconds(0.15f);
            index += 1;
        }

        iTween.ScaleTo(obj_PlayButton, iTween.Hash(
            "scale", Vector3.one,
            "time", 0.5f,
            "easetype", iTween.EaseType.easeOutBounce
            ));

        // The state is assigned 0.15s into the play button's 0.5s tween, while it is still
        // growing.
        yield return new WaitForSeconds(0.15f);

        // None leaves the current game state untouched, so the entry can be replayed without a
        // state change.
        if (mState != eGameState.None)
        {
            StaticVariables.mGameState = mState;
        }
    }

    public IEnumerator ExitAnimation()
    {
        // Deactivation waits 0.5s, letting any running animations play first.
        yield return new WaitForSeconds(0.5f);
        this.gameObject.SetActive(false);
    }
}
