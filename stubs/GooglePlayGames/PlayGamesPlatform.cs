// Stands in for Google Play Games sign-in and leaderboards (GooglePlayGames): one local player, scores kept for the session.
// Setting: PlayGamesPlatform.RefuseSignIn (bool): while true, Authenticate answers false.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}

namespace GooglePlayGames.BasicApi.SavedGame { internal class Namespace { } }
namespace GooglePlayGames.BasicApi.Multiplayer { internal class Namespace { } }

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static bool RefuseSignIn;
		public static bool DebugLogEnabled;
		static PlayGamesPlatform instance;
		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		internal readonly Dictionary<string, long> Scores = new Dictionary<string, long>(); // best score per leaderboard id
		readonly Dictionary<string, double> Achievements = new Dictionary<string, double>(); // progress per id
		readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

		// A new session: nothing signed in, nothing reported.
		public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration config) { instance = new PlayGamesPlatform(); }

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return user; } }

		public ILeaderboard CreateLeaderboard() { return new PlayGamesLeaderboard(this); }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated && (!Scores.ContainsKey(board) || Scores[board] < score))
				Scores[board] = score;
			callback(user.authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (user.authenticated && (!Achievements.ContainsKey(achievementID) || Achievements[achievementID] < progress))
				Achievements[achievementID] = progress;
			callback(user.authenticated);
		}

		public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
		{
			callback(userIDs.Contains(user.id) ? new IUserProfile[] { user } : new IUserProfile[0]);
		}

		/// <summary>
		/// This stub only logs, while Google Play Games opens its own leaderboard screen.
		/// </summary>
		public void ShowLeaderboardUI()
		{
			Debug.Log("PlayGames leaderboards UI: " + string.Join(", ", Scores.Select(s => s.Key + " " + user.userName + " " + s.Value)));
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("PlayGames achievements UI: " + string.Join(", ", Achievements.Select(a => a.Key + " " + a.Value)));
		}
	}

	public class PlayGamesLocalUser : ILocalUser
	{
		public string id { get { return "local_player"; } }
		public string userName { get { return "Player"; } }
		public Texture2D image { get { return null; } }
		public bool authenticated { get; private set; }
		/// <summary>
		/// Always empty in this stub, while the real client loads the player's friends.
		/// </summary>
		public IUserProfile[] friends { get { return new IUserProfile[0]; } }

		/// <summary>
		/// Signs in at once with no sign-in screen, while the real client runs Google's sign-in
		/// flow.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			authenticated = !PlayGamesPlatform.RefuseSignIn;
			callback(authenticated);
		}

		public void LoadFriends(Action<bool> callback) { callback(authenticated); }
	}

	public class PlayGamesScore : IScore
	{
		public string userID { get; set; }
		public long value { get; set; }
		public int rank { get; set; }
		public string formattedValue { get { return value.ToString(); } }
	}

	// Answers with the local player's reported score: rank 1, or rank 0 and value 0 when none was reported.
	public class PlayGamesLeaderboard : ILeaderboard
	{
		readonly PlayGamesPlatform platform;
		public PlayGamesLeaderboard(PlayGamesPlatform platform) { this.platform = platform; }

		public string id { get; set; }
		public UserScope userScope { get; set; }
		public string title { get { return id; } }
		public IScore localUserScore { get; private set; }
		public IScore[] scores { get; private set; } = new IScore[0];

		/// <summary>
		/// Holds at most the local player's own score from this session, while the real leaderboard
		/// loads everyone's scores from the Play Games service.
		/// </summary>
		public void LoadScores(Action<bool> callback)
		{
			if (!platform.localUser.authenticated)
			{
				callback(false);
				return;
			}
			long best;
			bool reported = platform.Scores.TryGetValue(id, out best);
			localUserScore = new PlayGamesScore { userID = platform.localUser.id, value = best, rank = reported ? 1 : 0 };
			scores = reported ? new IScore[] { localUserScore } : new IScore[0];
			callback(true);
		}
	}
}
