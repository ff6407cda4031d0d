using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The achievements of GPGSIds. Progress is kept in PlayerPrefs under the achievement's name; a
/// reached goal is reported to GameCenter, and once the report succeeds it is marked and never sent
/// again. Unmarked ones are sent again at the start of each game.
/// </summary>
public class AchievementManager : MonoBehaviour {

	public static AchievementManager current;

	const int OTHER = 0; //задается напрямую
	const int GAMES = 1; //число игр
	const int SCORE = 2; //очки за одну игру

	class Achievement {
		public string name;
		public string id;
		public int goal;
		public int type;
		public int progress;
		public bool reported;
	}

	List<Achievement> achievements = new List<Achievement>();

	void Awake() {
		current = this;
		Add ("Social Butterfly", GPGSIds.achievement_social_butterfly, 1, OTHER);
		Add ("First Steps", GPGSIds.achievement_first_steps, 1, GAMES);
		Add ("Persistence", GPGSIds.achievement_persistence, 25, GAMES);
		Add ("Perseverance", GPGSIds.achievement_perseverance, 100, GAMES);
		Add ("It's Only the Beginning", GPGSIds.achievement_its_only_the_beginning, 10, SCORE);
		Add ("You're an Expert", GPGSIds.achievement_youre_an_expert, 100, SCORE);
		Add ("A True Master", GPGSIds.achievement_a_true_master, 250, SCORE);
		Add ("A Legend Is Born", GPGSIds.achievement_a_legend_is_born, 500, SCORE);
	}

	void Add(string achName, string id, int goal, int type) {
		Achievement a = new Achievement ();
		a.name = achName;
		a.id = id;
		a.goal = goal;
		a.type = type;
		// Progress is saved under "achievement <name>". "achievementReported <name>" is set to 1
		// once the report succeeds.
		a.progress = PlayerPrefs.GetInt ("achievement " + achName, 0);
		a.reported = PlayerPrefs.GetInt ("achievementReported " + achName, 0) == 1;
		achievements.Add (a);
	}

	Achievement Find(string achName) {
		foreach (Achievement a in achievements) {
			if (a.name == achName) {
				return a;
			}
		}
		return null;
	}

	public void AddProgressToScoreAchivements(int score) {
		foreach (Achievement a in achievements) {
			// Score goals are all or nothing. For example, 250 is set only once a single game
			// scores 250 or more.
			if (a.type == SCORE && a.progress < a.goal && score >= a.goal) {
				SetProgress (a, a.goal);
			}
		}
	}

	public void AddProgressToGameAchivements() {
		foreach (Achievement a in achievements) {
			if (a.type == GAMES && a.progress < a.goal) {
				SetProgress (a, a.progress + 1);
			} else {
				// This branch runs for every achievement that is not a GAMES one still counting,
				// so reached but unmarked goals are sent again here.
				Report (a);
			}
		}
	}

	/// <summary>
	/// progress is the share of the goal, 1 for done.
	/// </summary>
	public void SetProgressToAchievement(string achName, float progress) {
		Achievement a = Find (achName);
		if (a == null) {
			return;
		}
		// The value is rounded up and never lowered. For example, 0.5 of a goal of 25 gives 13.
		int val = Mathf.CeilToInt (progress * a.goal);
		if (val > a.progress) {
			SetProgress (a, val);
		}
	}

	public void SetSucsessReported(string achName) {
		Achievement a = Find (achName);
		if (a == null) {
			return;
		}
		a.reported = true;
		PlayerPrefs.SetInt ("achievementReported " + achName, 1);
		PlayerPrefs.Save ();
	}

	void SetProgress(Achievement a, int val) {
		// Progress is capped, so a reached achievement stays at exactly its goal.
		a.progress = Mathf.Min (val, a.goal);
		PlayerPrefs.SetInt ("achievement " + a.name, a.progress);
		PlayerPrefs.Save ();
		Report (a);
	}

	void Report(Achievement a) {
		// Only SetSucsessReported sets reported, so a reached goal is reported again on every call
		// until then.
		if (a.reported || a.progress < a.goal || GameCenter.current == null) {
			return;
		}
		// Always reported as complete, at 100 percent.
		GameCenter.current.ReportAchievement (a.id, a.name, 100f);
	}
}
