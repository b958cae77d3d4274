/*
 * Mutes all audio on wake, then two seconds after start begins asynchronously loading the scene
 * named in StaticVariables.str_SceneToLoad, unless that name is empty. Once loading has begun,
 * each frame fills the progress image and percentage text and cycles a dotted "Loading" label.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingPage : MonoBehaviour
{
	private AsyncOperation _async;
	[SerializeField]Image _ProgressBarSlider;
	public Text txt_LoadingPercentage;
    public Text txt_Loading; 

	int length = 0;
	float timer = 0.0f;
    string _str = "Loading";
    void Awake()
    {
        AudioListener.volume = 0;
    }

    void Start()
	{
        Invoke("RequestToLoadNextScene", 2);
        _ProgressBarSlider.fillAmount = 0;
		txt_LoadingPercentage.text = "0 %";
	}

	void RequestToLoadNextScene()
	{
		StartCoroutine(ieRequestToLoadNextScene());
	}

	IEnumerator ieRequestToLoadNextScene()
	{
		if(StaticVariables.str_SceneToLoad != string.Empty)
		{
			_async = Application.LoadLevelAsync(StaticVariables.str_SceneToLoad);
			yield return _async;
		}
	}

	void Update()
	{
		// _async stays null until the delayed coroutine runs, so nothing updates for the first two
		// seconds, or ever if no scene name was set.
		if(_async != null)
		{
			_ProgressBarSlider.fillAmount = (_async.progress + 0.1f) ;

			txt_LoadingPercentage.text = "加载地图....."+((int)(_ProgressBarSlider.fillAmount*100)).ToString () +" %" ;

            SetLoadingText();
        }
	}

    void SetLoadingText()
    {
        timer += Time.deltaTime;
        if (timer >= .1f)
        {
            timer = 0.0f;
            // Counts through one to three dots, then resets to zero and shows none, giving a
            // four-step cycle of about 0.4 seconds.
            length++;
            if (length == 1)
            {
                _str = "Loading.";
            }
            else if (length == 2)
            {
                _str = "Loading..";
            }
            else if (length == 3)
            {
                _str = "Loading...";
            }
            else if (length == 4)
            {
                length = 0;
                _str = "Loading";
            }
            txt_Loading.text =_str;
        }
    }

}
