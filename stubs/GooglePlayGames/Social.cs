// Stands in for the engine's social API: UnityEngine.Social and UnityEngine.SocialPlatforms.
using System;

namespace UnityEngine
{
	public static class Social
	{
		// Set by PlayGamesPlatform.Activate; null until then.
		public static SocialPlatforms.ISocialPlatform Active { get; set; }
		/// <summary>
		/// Before PlayGamesPlatform.Activate, each call here throws a NullReferenceException, while
		/// Unity's Social falls back to its default platform.
		/// </summary>
		public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void LoadUsers(string[] userIDs, Action<SocialPlatforms.IUserProfile[]> callback) { Active.LoadUsers(userIDs, callback); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public enum UserScope { Global, FriendsOnly }

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
	}

	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
		Texture2D image { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		void LoadFriends(Action<bool> callback);
		IUserProfile[] friends { get; }
		bool authenticated { get; }
	}

	public interface IScore
	{
		string userID { get; }
		long value { get; }
		string formattedValue { get; }
		int rank { get; }
	}

	public interface ILeaderboard
	{
		void LoadScores(Action<bool> callback);
		string id { get; set; }
		UserScope userScope { get; set; }
		IScore localUserScore { get; }
		IScore[] scores { get; }
		string title { get; }
	}
}
