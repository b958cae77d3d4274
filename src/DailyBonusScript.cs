/*
 * Works out at startup whether a daily bonus can be claimed, keeping the last launch date, a
 * consecutive-day counter and a claimed flag in PlayerPrefs. The result goes into the static
 * isDailyBonusAvaliable, which the bonus UI reads along with the claimed flag and the counter.
 */
using UnityEngine;
using System;

public class DailyBonusScript : MonoBehaviour {

    static string _dailyBonusStrin = "CheckDailyBonus";
    public static string _dailyBonusDaysCount = "CheckDailyBonusDays";    
    static string _dailyBonusClaimed = "IsDailyBonusClaimed";

    public static bool isDailyBonusAvaliable = false;

    public static int i_DailyBonusClaimedState
    {
        get { return PlayerPrefs.GetInt(_dailyBonusClaimed, 0); }
        set { PlayerPrefs.SetInt(_dailyBonusClaimed, value); }
    }

    void Awake()
    {
        if (PlayerPrefs.HasKey(_dailyBonusStrin))
        {
            var currentDate = DateTime.Today;

            var lastClaimedbonusDate = DateTime.Parse(PlayerPrefs.GetString(_dailyBonusStrin));

            var timeDiff = currentDate - lastClaimedbonusDate;

            var bonusDays = PlayerPrefs.GetInt(_dailyBonusDaysCount);
            // Example: the saved day is N, today is N+1, the flag is 1 and the counter is 3; the
            // counter becomes 4, the bonus opens and the flag goes back to 0.
            if (timeDiff.TotalDays == 1 && i_DailyBonusClaimedState == 1)
            {
                bonusDays++;
                isDailyBonusAvaliable = true;
                i_DailyBonusClaimedState = 0;//To Reset Claimed State to 0 for Next Day Bonus
            }
            else if (timeDiff.TotalDays <= 0)
            {
                // On the same day, a bonus that is still unclaimed stays open across restarts.
                if (i_DailyBonusClaimedState == 0)
                {
                    isDailyBonusAvaliable = true;
                }
                else
                {
                    isDailyBonusAvaliable = false;
                }
            }
            else
            {
                i_DailyBonusClaimedState = 0;// RESET TO ZERO AS USER HAS SKIPPED MORE THAN ONE DAY
                bonusDays = 1;//RESET DAY COUNTER
                isDailyBonusAvaliable = true;
            }

            // Today's date is saved on every launch, so the next comparison is against the latest
            // launch. A one-day gap with the flag still 0 falls to the reset branch above.
            PlayerPrefs.SetString(_dailyBonusStrin, currentDate.ToString());
            PlayerPrefs.SetInt(_dailyBonusDaysCount, bonusDays);
        }
        else
        {
            // On first launch, or after the keys are cleared, the counter starts at 1 and the
            // bonus is open.
            isDailyBonusAvaliable = true;
            PlayerPrefs.SetString(_dailyBonusStrin, DateTime.Today.ToString());
            PlayerPrefs.SetInt(_dailyBonusDaysCount, 1);
            i_DailyBonusClaimedState = 0;			
        }
    }
}
