/*
 * Tests the menu scene through Play's frame helpers: each test seeds PlayerPrefs or the sign-in
 * user, loads "menu", taps screen points and checks printed lines with Said and drawn labels with
 * Drew. Said empties the captured output, so each check sees only what was printed since the
 * previous Said or Load. Wait runs 30 frames per second given.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void StatsLineShowsGamesKillsAndBestThenTheUserWhenSignedIn()
	{
		PlayerPrefs.SetInt("lostotalg", 3);
		PlayerPrefs.SetInt("lostotalk", 7);
		PlayerPrefs.SetInt("losbest", 5);
		Load("menu");
		Assert.True(Drew("label \"Total of 7 Kill in 3 games Best Score :5\""));
		SignIn("ali");
		// The label only changes on a later frame, so one frame must run after signing in.
		Step(null);
		Assert.True(Drew("label \"User : ali Best Score :5\""));
	}

	[Fact]
	public void PlayJumpsThenLoadsTheGameAbout2SecondsLater()
	{
		Load("menu");
		Tap(900, 410);
		// 0.3 seconds is 9 frames.
		Wait(0.3f);
		var said = Said();
		Assert.Contains("sound SesGameStartBeforePlayer", said);
		Assert.Contains("anim Soldier jump", said);
		Wait(1.8f);
		// After 9 + 54 frames the level is still 0, and 6 frames later it is 1, so the load falls
		// in that window.
		Assert.Equal(0, Application.loadedLevel);
		Wait(0.2f);
		Assert.Contains("scene Demo1", Said());
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void QuitButtonEndsTheProgram()
	{
		Load("menu");
		Tap(1220, 50);
		Assert.Contains("quit", Said());
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ConnectGoogleSendsTheFlaggedScoresAndClearsTheFlagsThenLogout()
	{
		PlayerPrefs.SetInt("losbest", 9);
		PlayerPrefs.SetInt("lostotalk", 30);
		PlayerPrefs.SetFloat("topnamaz", 61.5f);
		PlayerPrefs.SetString("leaderxbest", "1");
		PlayerPrefs.SetString("leaderxtotal", "1");
		// The constructor clears this user, so it must be set again here for sign-in to succeed.
		Environment.SetEnvironmentVariable("PLAYGAMES_USER", "ali");
		Load("menu");
		Tap(900, 490);
		var said = Said();
		Assert.Contains("signed in ali", said);
		Assert.Contains("score 9 LEADERBOARD_BEST_SCORE_ID", said);
		Assert.Contains("score 30 LEADERBOARD_TOTAL_KILLS_ID", said);
		// The float 61.5 is reported as 61.
		Assert.Contains("score 61 LEADERBOARD_TOTAL_TIME_ID", said);
		Assert.Equal("0", PlayerPrefs.GetString("leaderxbest"));
		Assert.Equal("0", PlayerPrefs.GetString("leaderxtotal"));
		Step(null);
		Tap(900, 490);
		Assert.Contains("signed out", Said());
		Assert.False(Social.localUser.authenticated);
	}

	[Fact]
	public void PendingFlagsStayOnAFailedSignInAndNothingUnflaggedIsSent()
	{
		PlayerPrefs.SetString("leaderxbest", "1");
		Load("menu");
		// No user is set, so this sign-in fails.
		Tap(900, 490);
		Assert.Contains("Error", Said());
		Assert.Equal("1", PlayerPrefs.GetString("leaderxbest"));
		// With the flag cleared, a successful sign-in must not send the best score.
		PlayerPrefs.SetString("leaderxbest", "0");
		Environment.SetEnvironmentVariable("PLAYGAMES_USER", "ali");
		Tap(900, 490);
		Assert.DoesNotContain("score", Said());
	}

	[Fact]
	public void LeaderboardAndAchievementsWhenSignedInMoreGamesWhenNot()
	{
		Load("menu");
		Tap(900, 570);
		Tap(900, 650);
		var said = Said();
		Assert.DoesNotContain("leaderboard shown", said);
		Assert.Contains("open https://play.google.com/store/apps/developer", said);
		SignIn("ali");
		Step(null);
		Tap(900, 570);
		Tap(900, 650);
		said = Said();
		Assert.Contains("leaderboard shown", said);
		Assert.Contains("achievements shown", said);
		Assert.DoesNotContain("open ", said);
	}

	[Fact]
	public void TappingTheSoldierBlocksOrTakesAHitOneAtATime()
	{
		Load("menu");
		var blood = Engine.objects.First(g => g.name == "BloodParticle");
		Tap(370, 380);
		// Read before the second tap, which could otherwise change what it shows.
		bool bled = blood.activeSelf;
		Tap(370, 380);
		var said = Said();
		// Two taps give exactly one sound, so the second tap is ignored while the first reaction
		// runs.
		Assert.Single(said.Split('\n'), l => l.StartsWith("sound "));
		if (said.Contains("sound SesSavunma"))
		{
			Assert.Contains("vibrate", said);
			Assert.Contains("anim Soldier block", said);
			Assert.False(bled);
		}
		else
		{
			Assert.Contains("sound SesDOkunma", said);
			Assert.Contains("anim Soldier hit", said);
			Assert.True(bled);
		}
		Wait(1);
		Assert.Contains("anim Soldier idle", Said());
		Assert.False(blood.activeSelf);
		Tap(370, 380);
		Assert.Contains("sound ", Said());
	}
}
