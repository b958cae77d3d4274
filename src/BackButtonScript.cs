using UnityEngine;

/// <summary>
/// Kept across scene loads. The back key closes the store when it is open and quits otherwise.
/// </summary>
public class BackButtonScript : MonoBehaviour {

	void Awake ()
    {
	    DontDestroyOnLoad(this.gameObject);
	}

	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) OnBackButtonClick();
	}

	void OnBackButtonClick ()
	{
		if (CommonUIHandler.Instance.obj_Store.activeSelf) CommonUIHandler.Instance.CloseStorePage();
		else Application.Quit();
	}
}
