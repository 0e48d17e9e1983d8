/*
 * Checks the platform-facing services around the main menu. Pausing with a stored fuel-full time
 * must log an appExit call carrying the milliseconds left, and resuming must log StopService. Play
 * services must report a stored best and unlock achievements only after sign-in. The ad manager
 * must log init and app open on load and again on each resume.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
	[Fact]
	public void FuelReminderIsSetOnPauseAndStoppedOnResume()
	{
		PlayerPrefs.SetString("FuelFullTime", DateTime.Now.AddSeconds(90.5).ToString("o"));
		Load("MainMenu");
		Said();
		Engine.Pause(true);
		// The fuel time is 90.5 s ahead. The delay is read from the first appExit argument and may
		// fall between 89000 and 90500 ms to allow for time spent loading.
		int ms = int.Parse(Regex.Match(Said(), @"MainActivity\.appExit\((\d+), 86400").Groups[1].Value);
		Assert.InRange(ms, 89000, 90500);
		Engine.Pause(false);
		Assert.Contains("MainActivity.StopService()", Said());
	}

	[Fact]
	public void FuelReminderWithNoTimeLeftOrNotificationsOff()
	{
		Load("MainMenu");
		Engine.Pause(true);
		// With no stored time the delay is -2000. With notifications set to 0, a pause logs no
		// appExit at all.
		Assert.Contains("appExit(-2000, 86400", Said());
		PlayerPrefs.SetInt("Notifications", 0);
		Engine.Pause(true);
		Assert.DoesNotContain("appExit", Said());
	}

	[Fact]
	public void SignInPostsAStoredBestAndAchievementsNeedSignIn()
	{
		// Unlocking before sign-in must report nothing.
		PlayServicesManager.UnlockAchievement(PlayServicesManager.A_FIRST_HUNT);
		Load("MainMenu");
		Assert.DoesNotContain("reported", Said());
		PlayerPrefs.SetInt("SurvivalMax", 12);
		// Sign-in must post the stored best of 12 to the survival board. An unlock after sign-in
		// must succeed and show at 100%.
		PlayServicesManager.SignIn();
		Assert.Contains("reported LEADERBOARD_ID_SURVIVAL_KILLS_PLACEHOLDER: 12", Said());
		PlayServicesManager.UnlockAchievement(PlayServicesManager.A_FIRST_HUNT);
		PlayServicesManager.ShowAchievement();
		string said = Said();
		Assert.Contains("OnUnlockAC: True", said);
		Assert.Contains("achievements [ACHIEVEMENT_ID_FIRST_HUNT_PLACEHOLDER: 100%]", said);
	}

	[Fact]
	public void AdsOpenTheAppOnStartAndEachResume()
	{
		Load("MainMenu");
		Assert.Contains("Upsight: init app-token app-secret\nUpsight: app open", Said());
		Engine.Pause(true);
		Engine.Pause(false);
		Assert.Contains("Upsight: app open", Said());
		Find("Upsight").GetComponent<UpsightAdmanager>().SendContentRequest("level_end");
		Assert.Contains("Upsight: content request level_end", Said());
	}
}
