// Stand-in for the Google Play Games plug-in, which can't be had here: sign-in succeeds as the user
// that the setting PLAYGAMES_USER names and fails where it is unset; reports print when signed in.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		static readonly PlayGamesPlatform instance = new PlayGamesPlatform();

		public bool authenticated { get; private set; }
		public string userName { get; private set; }
		public ILocalUser localUser { get { return this; } }

		/// <summary>Makes the one instance Social.Active, so sign-in lasts across scenes.</summary>
		public static void Activate() { Social.Active = instance; }

		public void Authenticate(Action<bool> callback)
		{
			userName = Environment.GetEnvironmentVariable("PLAYGAMES_USER");
			authenticated = !string.IsNullOrEmpty(userName);
			if (authenticated) Console.WriteLine("signed in " + userName);
			callback(authenticated);
		}

		public void SignOut()
		{
			authenticated = false;
			Console.WriteLine("signed out");
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (authenticated) Console.WriteLine("score " + score + " " + board);
			callback(authenticated);
		}

		public void ReportProgress(string id, double progress, Action<bool> callback)
		{
			if (authenticated) Console.WriteLine("achievement " + id + " " + progress);
			callback(authenticated);
		}

		public void ShowLeaderboardUI() { Console.WriteLine("leaderboard shown"); }
		public void ShowAchievementsUI() { Console.WriteLine("achievements shown"); }
	}
}
