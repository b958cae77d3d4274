/*
 * Boot-time UI manager: when it starts, it registers itself as the shared Instance, survives scene
 * loads and loads the menu a quarter second later. It opens the store on a chosen page and closes
 * it behind a fade, raising the static OnCloseClick event once the store is hidden. Fades tween
 * one image's alpha from its current value. It also holds gun and level data edited in the
 * inspector.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CommonUIHandler : MonoBehaviour {
    public static CommonUIHandler Instance;
    public delegate void CloseAction();
    public static event CloseAction OnCloseClick;
    public GameObject obj_camera;
    public GameObject obj_Store;
	
	[Header("FADE ::")]
	public Image _img;
	
	[Header("GUN DETAILS:")]
	public GunDetails[] _gunDetails;
	
	[Header("LEVEL DETAILS:")]
	public LevelDetails[] _levelDetails;

    float alphaVal = 1f;
	void Start ()
    {
        // This is assigned in Start, so Instance is null for any code that reads it before this
        // object's first frame.
        Instance = this;
        DontDestroyOnLoad(this);
        Invoke("LoadNextScene", 0.25f);
	}

    private void LoadNextScene()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("MenuScene");
    }
    public void OpenStorePage(int storePageID)
    {
        obj_camera.SetActive(true);
        obj_Store.SetActive(true);
        // The page id must be set before SetSelectedPage runs, and the store object needs a
        // ShopHandler component.
        obj_Store.GetComponent<ShopHandler>().iSelectedPage = storePageID;
        obj_Store.GetComponent<ShopHandler>().SetSelectedPage();
    }

    public void CloseStorePage()
    {
        FadeIn();
        // 0.55 s is longer than the 0.25 s fade, so the image is fully opaque before the camera
        // and store are switched off.
        Invoke("CloseStoreAfterDelay", 0.55f);

    }
    void CloseStoreAfterDelay()
    {
        obj_camera.SetActive(false);
        obj_Store.SetActive(false);
        Debug.Log("CLOSE MAI  N");
        // This is null when nothing has subscribed.
        if (OnCloseClick != null)
        {
            Debug.Log("CLOSE MAIN");
            OnCloseClick();
        }
       
    }

	public void FadeIn()
	{
		// iTween calls OnValueChange by name on each update, so renaming that method silently
		// stops the fade; starting from alphaVal lets an interrupted fade continue from where it
		// stopped.
		iTween.ValueTo(this.gameObject,iTween.Hash("from",alphaVal,"to",1.0f, "time",0.25f,"easetype",iTween.EaseType.linear,"onupdate","OnValueChange","onupdatetarget",this.gameObject));

	}
	
	public void FadeOut()
	{
		iTween.ValueTo(this.gameObject,iTween.Hash("from",alphaVal,"to",0.0f, "time",0.25f,"easetype",iTween.EaseType.linear,"onupdate","OnValueChange","onupdatetarget",this.gameObject));
		
	}

	public void OnValueChange(float valChange)
	{
		alphaVal = valChange;
		
		_img.color = new Color(_img.color.r,_img.color.g,_img.color.b,alphaVal);
	}

}
[Serializable]
public class GunDetails
{
	public string Name;
	public int _iAccuracy;
	public int _iFireRate;
	public int _iReloadtime;
	public int _iBulletCount;
	public int _iZoom;
	
}

[Serializable]
public class LevelDetails
{
	public string _Title;
	public string _description;
	public int _ReqFireRate;
}
