/*
 * Single shared bridge for external requests such as ads, purchases, sharing, rating and sign-in,
 * created the first time Instance is read. In the shown code each virtual handler only logs, and
 * several requests report success back to the caller at once. Callers pass a one-shot callback,
 * kept with the last request state until OnReturn or OnVideoAdsViewSuccess fires it and clears it.
 * The getters supply button labels, popup text and visibility rules for the UI.
 */
using UnityEngine;

public class ExternalInterfaceHandler: MonoBehaviour
{

    /// <summary>
    /// Receives the request state being reported back to the caller.
    /// </summary>
    public delegate void ExternalInterfaceCallBack(eBUTTON_CALL_STATE _btnState);
    /// <summary>
    /// Single slot: a new request with a callback replaces any pending one, while a request with a
    /// null callback keeps the earlier one.
    /// </summary>
    public ExternalInterfaceCallBack OnInterfaceCallback;
    /// <summary>
    /// The last request kind, which OnReturn reports when it is called without an explicit state.
    /// </summary>
    protected eBUTTON_CALL_STATE mButtonState = eBUTTON_CALL_STATE.None;
    private static ExternalInterfaceHandler mInstance = null;
    string _status = string.Empty;
    /// <summary>
    /// Flipped by each SignIn request; it starts signed out.
    /// </summary>
    private bool isSignedIn = false;
    public static ExternalInterfaceHandler Instance
    {
        get
        {
            if (mInstance == null)
            {
                // Built on first access and kept across scene loads, so every later access returns
                // the same component.
                GameObject gameObject = new GameObject();
                gameObject.name = "ExternalInterfaceHandler";
                GameObject.DontDestroyOnLoad(gameObject);
                mInstance = gameObject.AddComponent<ExternalInterfaceHandler>();
                // Applied only when the instance is created.
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Records AdsState as the pending request and stores the callback but never invokes it here;
    /// the callback waits for OnReturn or OnVideoAdsViewSuccess.
    /// </summary>
    public virtual void OnAdsRelatedCalls(eADS_STATE mAdsState, int levelNo, ExternalInterfaceCallBack onCallBack = null)
    {
        Debug.Log("Ads State::" + mAdsState);
        mButtonState = eBUTTON_CALL_STATE.AdsState;
        if (onCallBack != null)
            OnInterfaceCallback = onCallBack;

        switch (mAdsState)
        {
            case eADS_STATE.GamePlay:
                Debug.Log("************* GAME PLAY Ads Success:");
                break;
            case eADS_STATE.LevelComplete:
                Debug.Log("************* LEVEL COMPLETE Ads Success:");
                break;
            case eADS_STATE.LevelFailed:
                Debug.Log("************* LEVEL FAIL Ads Success:");
                break;
            case eADS_STATE.Menu:
                Debug.Log("************* MENU Ads Success:");
                break;
            case eADS_STATE.ResumePage:
                Debug.Log("************* Resume Page Ads Success:");
                break;
            case eADS_STATE.LevelSelection:
                Debug.Log("************* Level Selection Ads Success:");
                break;
            case eADS_STATE.Pause:
                Debug.Log("************* Pause Ads Success:");
                break;
        }
    }

    public virtual void OnExternalCallFromGame(eBUTTON_CALL_STATE _touchState, ExternalInterfaceCallBack onCallBack = null)
    {
        Debug.Log("::" + _touchState);
        // Recorded before the switch, so the OnReturn calls below report this same state.
        mButtonState = _touchState;
        if (onCallBack != null)
            OnInterfaceCallback = onCallBack;
        // PromoCode, CoinVideoAds, MoreGames, GiftBox and YouTubeSubscribe only log and leave
        // their callback pending, as does any unlisted state. The other listed states report back
        // at once.
        switch (_touchState)
        {
            case eBUTTON_CALL_STATE.PromoCode:
                Debug.Log("************* PROMO CODE Success:");
                break;
            case eBUTTON_CALL_STATE.ResumeVideoAds:
                Debug.Log("************* RESUME VIDEO Success:");
                OnReturn();
                break;
            case eBUTTON_CALL_STATE.CoinVideoAds:
                Debug.Log("************* COIN VIDEO Success:");
                break;
            case eBUTTON_CALL_STATE.Discount:
                Debug.Log("************* DISCOUNT Success:");
                OnReturn();
                break;
            case eBUTTON_CALL_STATE.NoAds:
                Debug.Log("************* NO ADS Success:");
                OnReturn();
                break;
            case eBUTTON_CALL_STATE.UnlockAllLevels:
                Debug.Log("************* UNLOCK ALL LEVELS Success:");
                OnReturn();
                break;
            case eBUTTON_CALL_STATE.UnlockAllUpgrades:
                Debug.Log("************* UNLOCK ALL UPGRADES Success:");
                OnReturn();
                break;
            case eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades:
                Debug.Log("************* UNLOCK ALL LEVELS AND UPGRADES Success:");
                OnReturn();
                break;
            case eBUTTON_CALL_STATE.MoreGames:
                Debug.Log("************* MORE GAMES Success:");
                break;
            case eBUTTON_CALL_STATE.FBShare:
                Debug.Log("************* FBSHARE Success:");
                OnReturn();
                break;
            case eBUTTON_CALL_STATE.Rate:
                Debug.Log("************* Rate Success:");
                OnReturn();
                break;
            case eBUTTON_CALL_STATE.GiftBox:
                Debug.Log("************* Gift Box Success:");
                break;
            case eBUTTON_CALL_STATE.YouTubeSubscribe:
                Debug.Log("************* Subscribe Success:");
                break;
        }
    }

    public virtual void ShowToastMsg(string description)
    {
        Debug.Log("SHOW TOAST SUCCESS :: " + description);
    }

    /// <summary>
    /// Leaves mButtonState and the pending callback untouched.
    /// </summary>
    public virtual void OnPGSRelatedCalls(eBUTTON_CALL_STATE _touchState, int ScoreVal = 0)
    {
        switch (_touchState)
        {
            case eBUTTON_CALL_STATE.SignIn:
                Debug.Log("SIGN IN :: SUCCESS");
                // Alternates: the first SignIn signs in, the next signs out, and so on.
                isSignedIn = !isSignedIn;
                if (isSignedIn)
                {
                    OnSignedInResponse();
                }
                else
                {
                    OnSignedOutResponse();
                }
                break;
            case eBUTTON_CALL_STATE.ShowAchievement:
                Debug.Log("************* Show Achievement Success:");
                break;
            case eBUTTON_CALL_STATE.ShowLeaderboard:
                Debug.Log("************* Show Achievement Success:");
                break;
            case eBUTTON_CALL_STATE.SubmitScore:
                Debug.Log("************* Submit Score Success:" + ScoreVal);
                break;
            case eBUTTON_CALL_STATE.SubmitAchievement:
                Debug.Log("************* Show Achievement Success:" + ScoreVal);
                break;
        }
    }

    /// <summary>
    /// Example: OnExternalCallFromGame(NoAds, cb) calls OnReturn(), which fills in NoAds and calls
    /// cb(NoAds).
    /// </summary>
    public void OnReturn(eBUTTON_CALL_STATE mState = eBUTTON_CALL_STATE.None, string _status = "")
    {
        if (mState == eBUTTON_CALL_STATE.None)
        {
            mState = mButtonState;
        }
        if (OnInterfaceCallback != null)
        {
            OnInterfaceCallback(mState);
        }


        // Cleared whether or not a callback ran, so each callback fires at most once.
        OnInterfaceCallback = null;
    }

    public void OnSignedInResponse()
    {
    }

    public void OnSignedOutResponse()
    {

    }
    /// <summary>
    /// Only a ResumeGame reward fires the callback, reported as ResumeVideoAds; any other reward
    /// type drops the pending callback without calling it.
    /// </summary>
    public void OnVideoAdsViewSuccess(eVIDEO_ADS_STATE mRewardType)
    {
        Debug.Log("TYPE ::" + mRewardType);
        if (mRewardType == eVIDEO_ADS_STATE.ResumeGame)
        {
            if(OnInterfaceCallback != null)
                OnInterfaceCallback(eBUTTON_CALL_STATE.ResumeVideoAds);
        }

        OnInterfaceCallback = null;
    }

    public virtual string getStringForBuyButtons(int buttonId)
    {
        return "Buy";
    }

    public virtual string getStringForPopUps(eBUTTON_CALL_STATE buttonId)
    {
        // Any state not matched below gets "Buy".
        string _str = "Buy";
        if (buttonId == eBUTTON_CALL_STATE.Rate)
        {
            _str = "Like Playing"+Application.productName+" Please Rate Us!!";
        }
        else if (buttonId == eBUTTON_CALL_STATE.FBShare)
        {
            _str = "Like Playing" + Application.productName + " Please Share your happiness!!";
        }
        else if (buttonId == eBUTTON_CALL_STATE.Discount)
        {
            _str = "Get Special Discount of 50% OFF!!";
        }
        else if (buttonId == eBUTTON_CALL_STATE.MoreGames)
        {
            // Random.Range with integer bounds excludes the upper bound, so this yields "1" to
            // "4".
            _str = "" + UnityEngine.Random.Range(1,5);
        }
        return _str;
    }

    public virtual bool getSocialButtonStatus(eBUTTON_CALL_STATE mState)
    {
        // Only SignIn gives true; the listed social states and any unlisted state give false.
        bool status = false;
        switch (mState)
        {
            case eBUTTON_CALL_STATE.FBShare:
            case eBUTTON_CALL_STATE.SubscribeToUnlock:
            case eBUTTON_CALL_STATE.Rate:
            case eBUTTON_CALL_STATE.Discount:
            case eBUTTON_CALL_STATE.MoreGames:
                status = false;
                break;
            case eBUTTON_CALL_STATE.SignIn:
                status = true;
                break;
        }
        
        return status;
    }

    public virtual bool getRateShareStatus(eBUTTON_CALL_STATE mState, int levelNo)
        {
        // Rate is shown only at level 2 and FBShare only at level 5; every other state gives
        // false.
        bool status = false;
        if (mState == eBUTTON_CALL_STATE.Rate)
        {
            if (levelNo == 2)
            {
                status = true;
            }
        }
        else if (mState == eBUTTON_CALL_STATE.FBShare)
        {
            if (levelNo == 5)
            {
                status = true;
            }
        }
        return status;
    }
}
