/*
 * Drives a gun selection screen. It steps through guns by a 1-based index, shows one gun model
 * with a scale-in animation, and picks Play or Buy from a shared unlock string in which character
 * n-1 is '1' when gun n is unlocked. SetSelectedGun is the central refresh. It runs on enable, on
 * navigation, after buying, sharing or watching a video, and when an external unlock-all flag is
 * set. Buying compares the coins in StaticVariables against a price worked out from the index,
 * then marks the gun in the unlock string. Pointer events fade the base canvas group and let
 * horizontal drags spin the gun parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradesHandler : MonoBehaviour {

	/// <summary>
	/// Written only by Setgunprice, so it keeps its last value when the index falls outside every
	/// priced range.
	/// </summary>
	int Gunprice;
	public CanvasGroup _baseGroup;
	bool isDrag = false;
	public GameObject obj_Next;
	public GameObject Obj_Prev;
	public Transform _GunsParent;
	public GameObject[] _Guns;
	/// <summary>
	/// 1-based index of the gun now shown; 0 means none has been shown, so SetSelectedGun skips
	/// hiding one.
	/// </summary>
	int iPrevGun;
	public GameObject obj_Play;
	public GameObject obj_Buy;
	public GameObject obj_WatchVideo;
	public GameObject obj_sharetounlock;
	public Text txt_VideoCount;
	public Text txt_Cost;
	
	#region UI_Details
	public Image _Accuracy;
	public Image _FireRate;
	public Image _Reloadtime;
	public Image _BulletCount;
	public Image _Zoom;
	
	public Text txt_Name;
	public Text txt_Accuracy;
	public Text txt_FireRate;
	public Text txt_Reloadtime;
	public Text txt_BulletCount;
	public Text txt_Zoom;
	#endregion
	
	/// <summary>
	/// OnDrag uses the difference between these per call, then moves start to end, so each call
	/// rotates only by the newest movement.
	/// </summary>
	Vector3 _stPt = Vector3.zero;
	Vector3 _edPt = Vector3.zero;
	/// <summary>
	/// 1-based: _Guns and the unlock string are indexed with iSelectedGun-1.
	/// </summary>
	int iSelectedGun = 1;
	int video_2ndGun = 2;
	int video_3rdGun = 5;
	static bool isGUn = true;

	void OnEnable()
	{
		// StaticVariables.iSelectedGun is written only when the shown gun can be played, so the
		// screen reopens on the last playable choice.
		iSelectedGun = StaticVariables.iSelectedGun;
		SetSelectedGun ();
	}

	void Update(){
		// The flag is a string that is reset once it has been handled, so an external "unlock all"
		// request refreshes this screen only once. Every gun's flag is set here.
		if (StaticVariables.Unlockallguns == "true") {
			StaticVariables.strUnlockedGun = StaticVariables.str_UnlockedGunREF;
			SetSelectedGun ();
			StaticVariables.Unlockallguns="false";
		}
	}

	/// <summary>
	/// Price is the index times a tier rate: guns 3–6 at 1500, 7–10 at 2500, 11–15 at 5000 and
	/// 16–20 at 10000. For example, gun 4 costs 6000 and gun 12 costs 60000.
	/// </summary>
	void Setgunprice(){
		if (iSelectedGun >= 3 && iSelectedGun <= 6) {
			Gunprice = iSelectedGun * 1500;
		}
		if (iSelectedGun >= 7 && iSelectedGun <= 10) {
			Gunprice = iSelectedGun * 2500;
		}
		if (iSelectedGun >= 11 && iSelectedGun <= 15) {
			Gunprice = iSelectedGun * 5000;
		}
		if (iSelectedGun >= 16 && iSelectedGun <= 20) {
			Gunprice = iSelectedGun * 10000;
		}
	}

	public void OnButtonClick(string _btnName)
	{
		if(SoundsHandler.Instance)SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Button);
		
		if(_btnName == "Next")
		{
			OnNextClick();
		}
		else if(_btnName == "Prev")
		{
			OnPrevClick();
		}
	}
	
	void OnNextClick()
	{
		// Together with OnPrevClick, this keeps the index within 1..iTotalGuns.
		if(iSelectedGun >= StaticVariables.iTotalGuns)return;
		
		iSelectedGun++;
		
		SetSelectedGun();
	}
	
	void OnPrevClick()
	{
		if(iSelectedGun <= 1)return;
		
		iSelectedGun--;
		
		SetSelectedGun();
	}
	
	void CheckNextPrevButton()
	{
		// Both buttons are shown, then the one at the end of the range is hidden; with a single
		// gun only Prev is hidden, because the first check wins.
		obj_Next.SetActive(true);
		Obj_Prev.SetActive(true);
		
		if(iSelectedGun == 1)
		{
			Obj_Prev.SetActive(false);
		}
		else if(iSelectedGun == StaticVariables.iTotalGuns)
		{
			obj_Next.SetActive(false);
		}
	}
	
	void SetSelectedGun()
	{
		if(iPrevGun != 0)
		{
			// A running tween is removed before hiding, so it does not keep scaling a disabled
			// object.
			if(_Guns[iPrevGun-1].GetComponent<iTween>())Destroy(_Guns[iPrevGun-1].GetComponent<iTween>());
			_Guns[iPrevGun-1].SetActive(false);
		}
		
		_Guns[iSelectedGun-1].SetActive(true);
		
		if(_Guns[iSelectedGun-1].GetComponent<iTween>())Destroy(_Guns[iSelectedGun-1].GetComponent<iTween>());
		// Starting from zero scale lets the ease-out-back tween pop the model up to its display
		// scale of 16.85.
		_Guns[iSelectedGun-1].transform.localScale = Vector3.zero;
		
		iTween.ScaleTo(_Guns[iSelectedGun-1], iTween.Hash("scale", Vector3.one * 16.85f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
		
		iPrevGun = iSelectedGun;
		
		obj_Play.SetActive(false);
		obj_Buy.SetActive(false);
		obj_WatchVideo.SetActive(false);
		obj_sharetounlock.SetActive (false);
		
		// A '1' marks the gun as unlocked; only then is the choice saved globally and Play shown.
		if(StaticVariables.strUnlockedGun.Substring(iSelectedGun-1, 1) == "1")
		{
				StaticVariables.iSelectedGun = iSelectedGun;
				obj_Play.SetActive(true);
		}
		else
		{

			// Gun 2 is playable without its unlock flag being set.
			if (iSelectedGun == 2)
			{
				obj_sharetounlock.SetActive (false);
				StaticVariables.iSelectedGun = iSelectedGun;
				obj_Play.SetActive (true);
					
			}
			else
			{
				obj_Buy.SetActive (true);
				Setgunprice ();
				txt_Cost.text = string.Empty + Gunprice;
			}
		}
		
		SetSelectedGunDetails();
		
		CheckNextPrevButton();
	}


	void SetSelectedGunDetails()
	{
		if(CommonUIHandler.Instance == null)return;
		
		// Stats come from the shared gun table at the same zero-based index.
		txt_Name.text = string.Empty + CommonUIHandler.Instance._gunDetails[iSelectedGun-1].Name;
		Debug.Log ("!! SetSelectedGunDetails ===="+txt_Name.text);
		txt_Accuracy.text = string.Empty + CommonUIHandler.Instance._gunDetails[iSelectedGun-1]._iAccuracy + "%";
		txt_FireRate.text = string.Empty + CommonUIHandler.Instance._gunDetails[iSelectedGun-1]._iFireRate + "%";
		txt_Reloadtime.text = string.Empty + CommonUIHandler.Instance._gunDetails[iSelectedGun-1]._iReloadtime + "%";
		txt_BulletCount.text = string.Empty + CommonUIHandler.Instance._gunDetails[iSelectedGun-1]._iBulletCount;
		// Zoom is stored times 100, so a stored 250 shows as 2.5.
		txt_Zoom.text = string.Empty + (CommonUIHandler.Instance._gunDetails[iSelectedGun-1]._iZoom / 100f);
		
		// Fills are fractions of 0..1: percentages over 100, bullet count over 23 and raw zoom
		// over 475, so a count of 23 fills its bar.
		_Accuracy.fillAmount = CommonUIHandler.Instance._gunDetails[iSelectedGun-1]._iAccuracy / 100f;
		_FireRate.fillAmount = CommonUIHandler.Instance._gunDetails[iSelectedGun-1]._iFireRate / 100f;
		_Reloadtime.fillAmount = CommonUIHandler.Instance._gunDetails[iSelectedGun-1]._iReloadtime / 100f;
		_BulletCount.fillAmount = CommonUIHandler.Instance._gunDetails[iSelectedGun-1]._iBulletCount / 23f;
		_Zoom.fillAmount = CommonUIHandler.Instance._gunDetails[iSelectedGun-1]._iZoom / 475f;
	}

	public void OnPointerEnter()
	{
		isDrag = true;
		
		_stPt = Input.mousePosition;
		_edPt = Input.mousePosition;
		
		// The model is tilted while the pointer is over it; OnPointerExit tweens it back to zero.
		_GunsParent.transform.eulerAngles = new Vector3(0, 0, -10);
		
		// Any return rotation still running is cancelled, so it does not fight the tilt and the
		// drag.
		if(_GunsParent.GetComponent<iTween>())Destroy(_GunsParent.GetComponent<iTween>());
		
		// The base UI fades out over 0.25s; iTween calls ChangeCanvasGroupValues by name each
		// frame with the interpolated value.
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.25f, "onupdate", "ChangeCanvasGroupValues", "onupdatetarget", gameObject));
	}
	
	void ChangeCanvasGroupValues(float val)
	{
		_baseGroup.alpha = val;
	}
	
	public void OnPointerExit()
	{
		isDrag = false;
		
		if(_GunsParent.GetComponent<iTween>())Destroy(_GunsParent.GetComponent<iTween>());
		
		iTween.RotateTo(_GunsParent.gameObject, iTween.Hash("rotation", Vector3.zero, "time", 0.5f ));
		
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.35f, "onupdate", "ChangeCanvasGroupValues", "onupdatetarget", gameObject));
	}
	
	public void OnDrag()
	{
		_edPt = Input.mousePosition;
		
		Vector3 diff = _edPt - _stPt;
		
		_stPt = _edPt;
		
		// The two-argument RotateAround takes radians, so each pixel counts as half a degree: a 20
		// px horizontal drag turns the model 10 degrees.
		float rotX = diff.x * Mathf.Deg2Rad * 0.5f;
		
		_GunsParent.transform.RotateAround(Vector3.up, -rotX);
	}

	/// <summary>
	///  watch video completed
	/// </summary>

	//video success
	void OnVideoWatchSuccess(eBUTTON_CALL_STATE mState)
	{
		AdManager.instance.ShowRewardVideoWithCallback (result => {
			if (result) {
				// The video count per gun persists in PlayerPrefs under a key that holds the gun
				// index.
				PlayerPrefs.SetInt ("VideoForGun_" + iSelectedGun, PlayerPrefs.GetInt ("VideoForGun_" + iSelectedGun) + 1);
				if (iSelectedGun == 3 && PlayerPrefs.GetInt ("VideoForGun_" + iSelectedGun) >= video_3rdGun) {
					SetUnlockData ();
				}
				Debug.Log ("SELECTED GUN ::" + iSelectedGun + "::VIDEO::" + PlayerPrefs.GetInt ("VideoForGun_" + iSelectedGun));
				SetSelectedGun ();
			} 
		});

	}

	public void OnWatchVideo()//3rd gun
	{
		AdManager.instance.ShowRewardVideoWithCallback (result => {
			if (result) {
				PlayerPrefs.SetInt ("VideoForGun_" + iSelectedGun, PlayerPrefs.GetInt ("VideoForGun_" + iSelectedGun) + 1);
				obj_WatchVideo.SetActive (true);
				// Shows the videos still needed: with 2 watched, 5 - 2 leaves 3.
				txt_VideoCount.text = string.Empty + (video_3rdGun - PlayerPrefs.GetInt ("VideoForGun_" + iSelectedGun));
				// Only gun 3 unlocks through videos, once its count reaches video_3rdGun.
				if (iSelectedGun == 3 && PlayerPrefs.GetInt ("VideoForGun_" + iSelectedGun) >= video_3rdGun) {
					SetUnlockData ();
				}
			} 
		});
	}




	///buy section
	
	public void OnBuyClick()
	{
		Debug.Log ("!! UpgradesHandler OnBuyClick ================");
		// The price is recomputed here because the index may have changed since the cost was
		// displayed.
		Setgunprice ();
		if (StaticVariables.iTotalCoins >= Gunprice)
		{
			Debug.Log ("!! UpgradesHandler OnBuyClick 11111111======");
			OnBuySuccess ();
		} else {
			Debug.Log ("!! UpgradesHandler OnBuyClick 22222222======");
			// The toast goes through Android Java classes; AdManager.BuyItem is called after it.
			toastText ("金币不足");
			AdManager.instance.BuyItem(1, true, null);
		}
		Debug.Log ("STORE");
	}

	/// <summary>
	///  share to unlock
	/// </summary>

	public void Sharetounlock(){
		AdManager.instance.ShareIT ();
		// The gun is unlocked after a fixed one-second delay through Invoke by method name,
		// without checking any result from ShareIT.
		Invoke ("shareunlockgun", 1f);

	}

	void shareunlockgun()
	{
		obj_sharetounlock.SetActive (false);
		SetUnlockData ();
		SetSelectedGun();
	}


	void OnBuySuccess()
	{
		Setgunprice ();
		// Coins are deducted first; the refresh that follows then shows Play for the bought gun.
		StaticVariables.iTotalCoins -= Gunprice;
		SetUnlockData();
		SetSelectedGun();
	}
	
	void SetUnlockData()
	{
		// Strings are immutable, so the string is copied to an array, the gun's character is set,
		// and a new string is built.
		char[] _c = StaticVariables.strUnlockedGun.ToCharArray();
		
		_c[iSelectedGun-1] = '1';
		
		StaticVariables.strUnlockedGun = new string(_c);
	}
	/// <summary>
	/// ShortTermTheTips
	/// </summary>
	private void toastText(object str)
	{
		// The current activity comes from UnityPlayer; makeText is run inside runOnUiThread so the
		// toast is created on Android's UI thread.
		AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer")
			.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
		AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
		currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
			{
				AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", str.ToString());
				Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_SHORT")).Call("show");
			}));
	}
}
