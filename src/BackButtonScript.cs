using UnityEngine;

/// <summary>
/// Kept across scene loads. Update and the back handler are empty.
/// </summary>
public class BackButtonScript : MonoBehaviour {

	void Awake ()
    {
	    DontDestroyOnLoad(this.gameObject);
	}

	void Update ()
	{
	}

	void OnBackButtonClick ()
	{
	}
}
