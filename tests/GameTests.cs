/*
 * Plays the game frame by frame through the Play base class and checks its rules against what was
 * printed, drawn and stored. Each test loads a scene, drives taps and waits, then reads the
 * soldiers, the player, the remote, the output text, the GUI records and PlayerPrefs. The screen
 * is the stub's fixed 1280 by 720.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
	[Fact]
	public void WavesComeAtThePositionSetsOnTheTierTimer()
	{
		Load("Demo1");
		Assert.Equal(14, Math.Abs(Soldiers.Single().transform.position.x));
		Wait(1.9f);
		Assert.Single(Soldiers);
		Wait(0.2f);
		// There is no second soldier at 1.9 s but there is one by 2.1 s, so with no kills the wave
		// timer is 2 s.
		Assert.Equal(2, Soldiers.Length);
	}

	[Fact]
	public void KillTiersSetTheWaveTimerAndSize()
	{
		Load("Demo1");
		var remote = Remote;
		// Each pair of kill counts brackets a tier: under 12 kills waves come every 2 s with at
		// most 1 soldier, then 1.7 s and 2 soldiers up to 47, 1.4 s and 3 up to 99, and 1.1 s and
		// 4 from 100.
		foreach (var (kills, rate, most) in new[] { (11, 2f, 1), (12, 1.7f, 2), (47, 1.7f, 2), (48, 1.4f, 3), (99, 1.4f, 3), (100, 1.1f, 4) })
		{
			foreach (var soldier in Soldiers) UnityEngine.Object.Destroy(soldier.gameObject);
			remote.KilledCount = kills;
			remote.UretimSure = 0;
			Wait(1.05f);
			Assert.Equal(rate, remote.UretimRate);
			Assert.InRange(Soldiers.Length, 1, most);
		}
	}

	[Fact]
	public void ATapTurnsAndSwingsAndAMissStunsWithTheMissedImage()
	{
		Load("Demo1");
		Tap(300, 500);
		Assert.True(Player.Kılıc.transform.position.x < -1);
		Assert.Contains("anim Player AttackAnimation", Said());
		Wait(0.34f);
		// A swing that hits nothing prints Mal within 0.34 s and shows MissedImage, which is gone
		// 0.45 s later.
		Assert.Contains("Mal", Said());
		Assert.True(Drew("texture MissedImage"));
		Wait(0.45f);
		Assert.False(Drew("texture MissedImage"));
		Tap(1000, 500);
		Assert.True(Player.Kılıc.transform.position.x > 1);
		Wait(0.2f);
		Tap(300, 500);
		Wait(0.14f);
		Assert.True(Player.Attacking && Player.Kılıc.GetComponent<BoxCollider>().enabled);
		Assert.DoesNotContain("Mal", Said());
	}

	[Fact]
	public void StunAndTheTopQuarterTakeNoSwing()
	{
		Load("Demo1");
		// At y 100, inside the top quarter (720 / 4 = 180), a tap takes no swing.
		Tap(1000, 100);
		Assert.DoesNotContain("sound SesKılcıSavurma", Said());
		Tap(1000, 500);
		Wait(0.34f);
		Said();
		Tap(300, 500);
		Assert.DoesNotContain("sound SesKılcıSavurma", Said());
		// The miss at 0.34 s stuns: a tap made then is refused, while one 0.45 s later swings.
		Wait(0.45f);
		Tap(300, 500);
		Assert.Contains("sound SesKılcıSavurma", Said());
	}

	[Fact]
	public void TheSwordKillsASoldierThatBleedsAndLeavesASoul()
	{
		Load("Demo1");
		var soldier = KillNext();
		Assert.True(soldier.isdeath);
		Assert.Equal(1, Remote.KilledCount);
		Assert.True(Drew("label \"Killed : 1\""));
		Assert.False(Drew("texture MissedImage"));
		Assert.True(Present("YerKan"));
		Assert.True(Present("OlusacakKan(Clone)"));
		// The dead soldier stays 2.5 s and is gone by 2.9 s, leaving a RuhParticle clone; the
		// blood clone is gone 2 s after that, and the soul 3 s after that.
		Wait(2.5f);
		Assert.True(soldier.gameObject.Live);
		Wait(0.4f);
		Assert.False(soldier.gameObject.Live);
		Assert.True(Present("RuhParticle(Clone)"));
		Wait(2);
		Assert.False(Present("OlusacakKan(Clone)"));
		Wait(3);
		Assert.False(Present("RuhParticle(Clone)"));
	}

	[Fact]
	public void AchievementsAreReportedAtTheirKillCountsOnly()
	{
		SignIn("ali");
		Load("Demo1");
		// KilledCount is set one below each count before Iskaİptal; 21 matches no threshold, so
		// exactly five reports are expected, in order.
		foreach (int kills in new[] { 20, 50, 100, 250, 750, 21 })
		{
			Remote.KilledCount = kills - 1;
			Player.Iskaİptal();
		}
		var reported = Said().Split('\n').Where(l => l.StartsWith("achievement ")).ToArray();
		Assert.Equal(new[] { 20, 50, 100, 250, 750 }.Select(n => "achievement ACHIEVEMENT_" + n + "_KILLS_ID 100"), reported);
	}

	[Fact]
	public void ASoldierChasesWindsUpAndKillsThePlayerThenCheers()
	{
		Load("Demo1");
		var soldier = Soldiers.Single();
		for (int i = 0; i < 300 && !soldier.AttackingTetik; i++) Step(null);
		// The soldier stops 1.3 to 1.5 from the player to wind up, and the blow lands between 0.4
		// and 0.55 s later.
		Assert.InRange(FromPlayer(soldier), 1.3f, 1.5f);
		Wait(0.4f);
		Assert.False(Player.isDeath);
		Wait(0.15f);
		Assert.True(Player.isDeath);
		Wait(1.3f);
		var said = Said();
		Assert.Contains("anim Player DieAnim", said);
		Assert.Contains("anim Barbarian(Clone) SevinmeAnim", said);
		Assert.Contains("sound Yell", said);
		Assert.True(Drew("label \"Total Kill : 0\""));
	}

	[Fact]
	public void DeathTalliesAndStoresBestTotalsGamesAndPlayTime()
	{
		Load("Demo1");
		int start = frames - 1;
		KillNext();
		// Play time counts frames from frames - 1 at 30 a second; the 0.02 tolerance is under one
		// frame's 0.033 s.
		float played = (Die() - start) / 30f;
		var said = Said();
		Assert.Contains("interstitial requested", said);
		Assert.Contains("sound ScoreSaymaSesi", said);
		Assert.Contains("sound SesYeahBaby", said);
		Assert.True(Drew("label \"Total Kill : 1\""));
		Assert.True(Drew("label \"*** BEST SCORE ***\""));
		Assert.Equal(1, PlayerPrefs.GetInt("losbest"));
		Assert.Equal(1, PlayerPrefs.GetInt("lostotalk"));
		Assert.Equal(1, PlayerPrefs.GetInt("lostotalg"));
		Assert.InRange(PlayerPrefs.GetFloat("topnamaz"), played - 0.02f, played + 0.02f);
		Assert.Equal("1", PlayerPrefs.GetString("leaderxbest"));
		Assert.Equal("1", PlayerPrefs.GetString("leaderxtotal"));
	}

	[Fact]
	public void ATiedBestIsNotStoredAndTotalsAreReportedWhenSignedIn()
	{
		PlayerPrefs.SetInt("lostotalk", 4);
		SignIn("ali");
		Load("Demo1");
		Die();
		var said = Said();
		Assert.False(Drew("label \"*** BEST SCORE ***\""));
		Assert.DoesNotContain("LEADERBOARD_BEST_SCORE_ID", said);
		Assert.Contains("score 4 LEADERBOARD_TOTAL_KILLS_ID", said);
		Assert.Contains("LEADERBOARD_TOTAL_TIME_ID", said);
		// When signed in, the leaderx keys stay empty, whereas when signed out after one kill they
		// held 1.
		Assert.Equal("", PlayerPrefs.GetString("leaderxbest"));
		Assert.Equal("", PlayerPrefs.GetString("leaderxtotal"));
	}

	[Fact]
	public void PauseRequestsAnInterstitialAndFreezesTheGameUntilResume()
	{
		Load("Demo1");
		Tap(1100, 100);
		Assert.Contains("interstitial requested", Said());
		var soldier = Soldiers.Single();
		var at = soldier.transform.position;
		Wait(3);
		Assert.Equal(at, soldier.transform.position);
		Assert.Single(Soldiers);
		Assert.True(Drew("texture AllTextures[0]"));
		// Resume sits at (560, 400) on the pause screen and the menu button at (760, 400); leaving
		// through the menu button brings timeScale back to 1.
		Tap(560, 400);
		Wait(2.2f);
		Assert.NotEqual(at, soldier.transform.position);
		Assert.Equal(2, Soldiers.Length);
		Tap(1100, 100);
		Tap(760, 400);
		Assert.Contains("scene menu", Said());
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void GameOverRetryReloadsTheGameOrGoesBackToTheMenu()
	{
		Load("Demo1");
		KillNext();
		for (int i = 0; i < 600 && !Player.isDeath; i++) Step(null);
		// A retry tap right after death does nothing; one a second later reloads Demo1.
		Tap(560, 520);
		Assert.DoesNotContain("scene Demo1", Said());
		Wait(1);
		Tap(560, 520);
		Assert.Contains("scene Demo1", Said());
		Assert.Equal(1, PlayerPrefs.GetInt("losbest"));
		Die();
		Assert.Equal(2, PlayerPrefs.GetInt("lostotalg"));
		Tap(760, 520);
		Assert.Contains("scene menu", Said());
	}
}
