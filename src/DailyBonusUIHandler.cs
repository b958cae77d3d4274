/*
 * Drives the daily bonus popup. On start it shows the marker for the current streak day and builds
 * the reward message. Each frame, while the bonus is open and unclaimed, it shows that message
 * with a countdown to midnight. Claiming pays coins by day, marks the bonus claimed and plays the
 * popup's exit animation.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DailyBonusUIHandler : MonoBehaviour {
    public Image[] _TodayButton;
	public Text _ClaimBonusTimer;
	DateTime _today,_NextClaimDay;
	string _RewardMessage = string.Empty;

    public void OnClaimClick()
    {   
		CheckDailyBonus();
    }

	void Start()
	{
		_today = DateTime.Today;
		_NextClaimDay = DateTime.Today.AddHours(24);
		setDataBasedOnSelected();
	}
	
	void Update()
    {
        if (_ClaimBonusTimer)
        {
            if (DailyBonusScript.isDailyBonusAvaliable && DailyBonusScript.i_DailyBonusClaimedState == 0)
            {
                // _NextClaimDay is midnight at the end of today, so at 18:30:00 this reads
                // 05:30:00.
                TimeSpan diff = _NextClaimDay - DateTime.Now;
                _ClaimBonusTimer.text = _RewardMessage + "\nBonus Ends in\n"+diff.Hours.ToString("00") + ":"
							+ diff.Minutes.ToString("00") + ":" + diff.Seconds.ToString("00");	
            }
            else
            {
				_ClaimBonusTimer.text = string.Empty;
            }
        }
	}

    public void setDataBasedOnSelected()
    {
        int days = PlayerPrefs.GetInt(DailyBonusScript._dailyBonusDaysCount);
        // Counters above 6 use day 6's marker and reward, so _TodayButton needs at least six
        // entries.
        if (days > 6) { days = 6; }
        for (int i = 0; i < _TodayButton.Length; i++)
        {
            _TodayButton[i].gameObject.SetActive(false);
        }

        // Turns the 1-based day into an index. A missing key reads 0, which clamps to index 0,
        // showing day 1 and 500 coins.
        days--;
        if (days < 0)
        {
            days = 0;
        }
        _TodayButton[days].gameObject.SetActive(true);
		
		if(_ClaimBonusTimer)
		{
			int coins =0;
			switch(days+1)
			{
				case 1:
				coins+=500;
				break;
				case 2:
				coins+=1000;
				break;
				case 3:
				coins+=1500;
				break;
				case 4:
				coins+=3000;
				break;
				case 5:
				coins+=5000;
				break;
				case 6:
				coins+=7500;
				break;
				
			}
			_ClaimBonusTimer.text = _RewardMessage = "Congratulations! You got "+ coins.ToString() +" coins for free today.";
			
		}
    }

    private void CheckDailyBonus()
    {
        // Pays once: a second tap, while the popup closes, finds the bonus already claimed.
        if (!DailyBonusScript.isDailyBonusAvaliable || DailyBonusScript.i_DailyBonusClaimedState != 0)
            return;
        int claimCoins = 0;
        // This value is read without the display's floor, so a counter of 0 or less matches no
        // case and adds 0 coins.
        int bonusDay = PlayerPrefs.GetInt(DailyBonusScript._dailyBonusDaysCount);

        if (bonusDay > 6)
        {
            bonusDay = 6;
        }

        switch (bonusDay)
        {
            case 1:
                claimCoins += 500;
                break;
            case 2:
                claimCoins += 1000;
                break;
            case 3:
                claimCoins += 1500;
                break;
            case 4:
                claimCoins += 3000;
                break;
            case 5:
                claimCoins += 5000;
                break;
            case 6:
				claimCoins += 7500;
                break;
		}
		ExternalInterfaceHandler.Instance.ShowToastMsg("congratulations, "+claimCoins.ToString() + " Coins Added Successfully");
		
        StaticVariables.iTotalCoins += claimCoins;
		

        // A flag of 1 stops the countdown in Update and lets the next day's launch count as
        // consecutive.
        DailyBonusScript.i_DailyBonusClaimedState = 1;		
		OnCloseClick() ;
    }
    public void OnCloseClick()
    {
		// This needs a PopUpAnimationHandler on the same GameObject.
		StartCoroutine(GetComponent<PopUpAnimationHandler>().ExitAnimation());
    }
}
