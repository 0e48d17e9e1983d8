/*
 * Wraps Unity's Social API, with the Google Play Games plugin imported, as static calls for
 * sign-in, one survival-kills leaderboard and a set of achievement ids. Score submission and
 * achievement unlocks quietly do nothing while the local user is not authenticated. They are not
 * queued. The two show methods start sign-in instead of opening UI when signed out. A successful
 * sign-in resubmits the best survival score stored by PreferenceManager, so the leaderboard can
 * catch up on scores dropped while signed out.
 */
using UnityEngine;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;

using System;

public class PlayServicesManager
{
    /// <summary>
    /// Leaderboard id that SubmitScoreSurvialKills reports to and ShowLeaderboard's UI lists.
    /// </summary>
    public const string LEADERBOARD_ID_SURVIVAL_KILLS = "LEADERBOARD_ID_SURVIVAL_KILLS_PLACEHOLDER";

    //hunt kills ac
    public const string A_FIRST_HUNT = "ACHIEVEMENT_ID_FIRST_HUNT_PLACEHOLDER";
    /// <summary>
    /// Achievement ids for UnlockAchievement; callers decide when each threshold is reached.
    /// </summary>
    public const string A_FIVE_HUNT = "ACHIEVEMENT_ID_FIVE_HUNT_PLACEHOLDER";
    public const string A_TEN_HUNT = "ACHIEVEMENT_ID_TEN_HUNT_PLACEHOLDER";
    public const string A_TWENTY_HUNT = "ACHIEVEMENT_ID_TWENTY_HUNT_PLACEHOLDER";
    public const string A_FIFTY_HUNT = "ACHIEVEMENT_ID_FIFTY_HUNT_PLACEHOLDER";
    public const string A_HUNDRED_HUNT = "ACHIEVEMENT_ID_HUNDRED_HUNT_PLACEHOLDER";
    public const string A_TWO_FIFTY_HUNT = "ACHIEVEMENT_ID_TWO_FIFTY_HUNT_PLACEHOLDER";
    public const string A_FIVE_HUNRDRED_HUNT = "ACHIEVEMENT_ID_FIVE_HUNDRED_HUNT_PLACEHOLDER";

    //roast kills ac
    public const string A_FIRST_ROAST = "ACHIEVEMENT_ID_FIRST_ROAST_PLACEHOLDER";
    public const string A_JUST_STARTED = "ACHIEVEMENT_ID_JUST_STARTED_PLACEHOLDER";
    public const string A_JOB_WELL_DONE = "ACHIEVEMENT_ID_JOB_WELL_DONE_PLACEHOLDER";
    public const string A_HALF_WAY_DONE = "ACHIEVEMENT_ID_HALF_WAY_DONE_PLACEHOLDER";
    public const string A_THREAT_ELIMINATED = "ACHIEVEMENT_ID_THREAT_ELIMINATED_PLACEHOLDER";

    //bussiness kills ac
    public const string A_NEW_IN_BUSSINESS = "ACHIEVEMENT_ID_NEW_IN_BUSINESS_PLACEHOLDER";
    public const string A_GETTING_USE_TO = "ACHIEVEMENT_ID_GETTING_USED_TO_PLACEHOLDER";
    public const string A_CONTRACT_HUNTER = "ACHIEVEMENT_ID_CONTRACT_HUNTER_PLACEHOLDER";
    public const string A_BEAST_HUNTER = "ACHIEVEMENT_ID_BEAST_HUNTER_PLACEHOLDER";
    public const string A_DRAGON_EATER = "ACHIEVEMENT_ID_DRAGON_EATER_PLACEHOLDER";

    //lavish kills
    public const string A_TASTE_OF_FINER_LIFE = "ACHIEVEMENT_ID_TASTE_OF_FINER_LIFE_PLACEHOLDER";
    public const string A_CLASSY_HUNTER = "ACHIEVEMENT_ID_CLASSY_HUNTER_PLACEHOLDER";
    public const string A_STYLISH_DRAGON_KILLER = "ACHIEVEMENT_ID_STYLISH_DRAGON_KILLER_PLACEHOLDER";

    //guns
    public const string A_FIRST_UPGRADE = "ACHIEVEMENT_ID_FIRST_UPGRADE_PLACEHOLDER";
    public const string A_SUPER_CHARGED = "ACHIEVEMENT_ID_SUPER_CHARGED_PLACEHOLDER";
    public const string A_RIFLE_MAN = "ACHIEVEMENT_ID_RIFLE_MAN_PLACEHOLDER";
    public const string A_MACHINE_GUNNER = "ACHIEVEMENT_ID_MACHINE_GUNNER_PLACEHOLDER";


    //collector
    public const string A_EXOTIC_COLLECTOR = "ACHIEVEMENT_ID_EXOTIC_COLLECTOR_PLACEHOLDER";
    public const string A_GUNS_COLLECTOR = "ACHIEVEMENT_ID_GUNS_COLLECTOR_PLACEHOLDER";
    public const string A_Exquisite_GUN_COLLECTOR = "ACHIEVEMENT_ID_EXQUISITE_GUN_COLLECTOR_PLACEHOLDER";

    //revive
    public const string A_UNTOUCHABLE1 = "ACHIEVEMENT_ID_UNTOUCHABLE1_PLACEHOLDER";
    public const string A_UNTOUCHABLE5 = "ACHIEVEMENT_ID_UNTOUCHABLE5_PLACEHOLDER";
    public const string A_UNTOUCHABLE10 = "ACHIEVEMENT_ID_UNTOUCHABLE10_PLACEHOLDER";
    public const string A_UNTOUCHABLE50 = "ACHIEVEMENT_ID_UNTOUCHABLE50_PLACEHOLDER";


    static Action<bool> abh;
	/// <summary>
	/// Starts authentication and returns at once; the result arrives later in the callback.
	/// </summary>
	static public void SignIn()
	{
		try{
            Debug.LogError("SignIn");

            Social.localUser.Authenticate
			(
			(bool success) => 
			{
                Debug.LogError("Authenticated");
                // The callback runs on failure too. Then the submit below returns at its
                // authentication check, so nothing is sent.
                int s = PreferenceManager.getSurvivalMax();

				// A stored best of 0 means nothing is recorded and is skipped; a best of 37 is
				// reported as 37.
				if(s>0)
				SubmitScoreSurvialKills(s);
			}
			);
			
		}
		catch(UnityEngine.UnityException e)
		{
			Debug.LogError("achievements unlock error");
		}

	}

    /// <summary>
    /// Reads the current state only; it does not try to sign in.
    /// </summary>
    static public bool isSignedIN()
    {
        return Social.localUser.authenticated;
    }
	
	
	/// <summary>
	/// When signed out, the score is dropped rather than stored. A later SignIn sends only the
	/// preference-stored maximum.
	/// </summary>
	static public void SubmitScoreSurvialKills(int kills)
	{
        if (!Social.localUser.authenticated)
        {
            return;
        }
		
		// Whether the service kept the score is only logged in OnSubmitScore.
		Social.ReportScore(kills, LEADERBOARD_ID_SURVIVAL_KILLS, OnSubmitScore);
	}


    static private void OnSubmitScore(bool result)
    {
        Debug.Log("GPGUI: OnSubmitScore: " + result);
    }








    /// <summary>
    /// When signed out, this only begins sign-in. The leaderboard is not opened when sign-in
    /// finishes, so the caller must call again.
    /// </summary>
    static public void ShowLeaderboard()
	{
        if (!Social.localUser.authenticated)
        {
			SignIn();
        }
        else
        {
            Social.ShowLeaderboardUI();
        }
	}
	
	
	/// <summary>
	/// Reports progress 100, which marks the achievement fully unlocked; partial progress is never
	/// sent from here.
	/// </summary>
	static public void UnlockAchievement(string achievementId)
	{
		if (!Social.localUser.authenticated)
            return;
		Social.ReportProgress(achievementId, 100, OnUnlockAC);
    }

    public static void OnUnlockAC(bool result)
    {
        Debug.Log("GPGUI: OnUnlockAC: " + result);
    }


    /// <summary>
    /// Same pattern as ShowLeaderboard: a signed-out call only starts authentication and the
    /// achievements UI needs a second call.
    /// </summary>
    static public void ShowAchievement()
    {
        if (!Social.localUser.authenticated)
        {
			SignIn();
        }
        else
        {
            Social.ShowAchievementsUI();
        }
    }
}
