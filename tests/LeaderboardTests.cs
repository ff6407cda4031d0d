/*
 * Checks sign-in, score and achievement reporting, and the three-row ladder strip shown during a
 * run, including the filler rows used when the player has no friends. Tests move the game with
 * IntoARun and Die and read the strip through Rows. PlayerPrefs keep achievement progress and the
 * reported flags across restarts.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>Sign-in, the leaderboard, achievements and the in-run ladder strip.</summary>
public class LeaderboardTests : GameTest
{
	/// <summary>
	/// Ends 2 s into a run, with the strip shown.
	/// </summary>
	static readonly string[] IntoARun = { "wait 1", "tap", "wait 1", "call GuiManager.RestartGame", "wait 2" };
	// After IntoARun: a swipe into level 1's barrier, and no to the continue offer.
	static readonly string[] Die = { "wait 4", "swipe right", "wait 9", "call GuiManager.ContinueNoButton" };

	/// <summary>
	/// Each row as its name and score, with the rows joined by " | ".
	/// </summary>
	static string Rows() => string.Join(" | ", Ladder.current.ladder.Select(r => r.ava.UName.text + " " + r.ava.UScore.text));

	[Fact]
	public void TheStartSignsInAndTheGameOverReportsTheBestScoreThatTheButtonsShow()
	{
		string s = Run(IntoARun) + Run(Die);
		Assert.Contains("SUCCSESS LOG with Play Game.", s);
		int best = GameManager.current.bestScore;
		// The game over reports the best score.
		Assert.Contains("Reporting GOOGLE score " + best + " on leaderboard", s);
		Assert.Contains("PlayGames leaderboards UI: LEADERBOARD_ID_PLACEHOLDER Player " + best, Run("call GuiManager.OpenLeaderboard"));
		Assert.Contains("PlayGames achievements UI: YOUR_ACHIEVEMENT_ID_FIRST_STEPS 100", Run("call GuiManager.OpenAchivements"));
		// The second run's game over reports nothing.
		Assert.DoesNotContain("Reporting", Run("call GuiManager.RestartGame", "wait 6", "swipe right", "wait 9", "call GuiManager.ContinueNoButton"));
	}

	[Fact]
	public void AchievementsAreReportedOnceMarkedOnSuccessAndKeptAcrossRestarts()
	{
		string s = Run(IntoARun) + Run("call GameManager.UpdateScore 10", "call ShareManager.Share");
		foreach (var id in new[] { "FIRST_STEPS", "ITS_ONLY_THE_BEGINNING", "SOCIAL_BUTTERFLY" })
			Assert.Contains("Successfully reported achievement YOUR_ACHIEVEMENT_ID_" + id, s);
		// With sign-in refused, progress is still counted: Persistence reaches 2 and the expert
		// achievement stays unreported.
		Restart(new Options { RefuseSignIn = true });
		s = Run(IntoARun) + Run("call GameManager.UpdateScore 100");
		Assert.Contains("Failed to authenticate", s);
		Assert.DoesNotContain("Successfully reported", s);
		Assert.Equal(2, PlayerPrefs.GetInt("achievement Persistence"));
		Assert.Equal(0, PlayerPrefs.GetInt("achievementReported You're an Expert"));
		Restart();
		// This start makes no sign-in attempt; opening the achievements is what signs in.
		s = Run("wait 1", "tap", "wait 1");
		Assert.DoesNotContain("SUCCSESS", s);
		Assert.Contains("SUCCSESS LOG with Play Game.", Run("call GuiManager.OpenAchivements"));
		// The next run reports only the pending expert achievement and counts Persistence up to 3.
		s = Run("call GuiManager.RestartGame");
		Assert.Contains("Successfully reported achievement YOUR_ACHIEVEMENT_ID_YOURE_AN_EXPERT", s);
		Assert.DoesNotContain("FIRST_STEPS", s);
		Assert.Equal(1, PlayerPrefs.GetInt("achievementReported You're an Expert"));
		Assert.Equal(3, PlayerPrefs.GetInt("achievement Persistence"));
	}

	[Fact]
	public void TheStripClimbsDuringARunAndASavedCheckpointBecomesTheStartAGameOverGoesBackTo()
	{
		Run(IntoARun);
		Assert.StartsWith("Me " + GameManager.current.playerScore + " | ", Rows());
		// The strip's animator is in its shown state, 1.
		Assert.Equal(1, Ladder.current.GetComponent<Animator>().GetInteger("show"));
		Run("call GameManager.UpdateScore 30");
		string me = "Me " + GameManager.current.playerScore, saved = Rows();
		// 30 points place the player between two other rows.
		Assert.Matches(@"^\w+ \d+ \| " + me + @" \| \w+ \d+$", saved);
		// The score at this saved checkpoint is the one the restored strip shows later.
		Run("wait 20", "call GuiManager.SaveProgressYesButton");
		int score = GameManager.current.playerScore;
		Run("call GameManager.UpdateScore 30", "wait 5", "swipe right", "wait 7");
		// After more points and a death the strip has moved on; refusing the continue brings back
		// the saved strip with the checkpoint score.
		Assert.NotEqual(saved.Replace(me, "Me " + score), Rows());
		Run("call GuiManager.ContinueNoButton");
		Assert.Equal(saved.Replace(me, "Me " + score), Rows());
	}

	[Fact]
	public void WithoutFriendsThePlayerStartsUnderTheFillersClimbsOneAPointAndComesBackAtGameOver()
	{
		Run(IntoARun);
		var um = UserManager.current;
		// Nine filler values, in ascending order.
		var values = um.pointer.Select(p => um.userData[p].value).ToList();
		Assert.Equal(9, values.Count);
		Assert.Equal(values.OrderBy(v => v), values);
		string start = "Me " + GameManager.current.playerScore;
		// The player starts in the top row, above the second and third fillers.
		Assert.Equal(start + " | " + um.userData[um.pointer[1]].name + " " + values[1] + " | " + um.userData[um.pointer[2]].name + " " + values[2], Rows());
		for (int i = 1; i <= 8; i++)
		{
			Run("call GameManager.UpdateScore 1000");
			// Each 1000 points passes one filler and keeps the player in the middle row; at the
			// eighth step the player moves to the last row.
			Assert.Equal(i == 8 ? 2 : 1, Rows().Split(" | ").ToList().FindIndex(r => r.StartsWith("Me ")));
		}
		Assert.EndsWith(" | Me " + GameManager.current.playerScore, Rows());
		Assert.False(um.fetchNewDataOnNextCorutine);
		Run("call GameManager.UpdateScore 1");
		// One more point after the last filler is passed sets the fetch flag.
		Assert.True(um.fetchNewDataOnNextCorutine);
		Run(Die);
		// The game over resets the player's value to 0 and puts the player back in the top row.
		Assert.Equal(0, um.currentUserData.value);
		Assert.StartsWith("Me 0 | ", Rows());
	}

	[Fact]
	public void FillersRankAfterThePlayerWithScoresClimbing10To28AStep()
	{
		Run("wait 1");
		var fake = FakeLadder.current;
		// With the player at rank 5 and score 100, the eight fillers get ranks 6 to 13 and the
		// avatar labels as names, and each score is 10 to 28 above the one before.
		fake.SetFakeLadder(5, 100, false);
		var data = fake.GetFakeData();
		Assert.Equal(Enumerable.Range(6, 8), data.Select(d => d.rank));
		Assert.Equal(fake.avatarList.Select(a => a.label).OrderBy(n => n), data.Select(d => d.name).OrderBy(n => n));
		long last = 100;
		foreach (var d in data)
		{
			Assert.InRange(d.value - last, 10, 28);
			last = d.value;
		}
		fake.SetFakeLadder(5, 100, true);
		// With true, the first filler's rank is 13.
		Assert.Equal(13, fake.GetFakeData()[0].rank);
		Assert.True(fake.GetFakeDataReady());
	}
}
