/*
 * Connects the game to Google Play Games through Unity's Social API and keeps one instance alive
 * across scenes. Start activates the platform and signs in, unless PlayerPrefs records an earlier
 * failed sign-in. A successful sign-in loads the leaderboard into the static currentPlayer and the
 * cached high score. GetScoreFromLeaderboard reloads the leaderboard with friends scope. After a
 * short wait, and if friendsExist is set, it asks FakeLadder for friend rows and polls each second
 * until they are ready. Callers poll GetLocalUserDataLoaded and GetScoreLeaderboardLoaded to learn
 * when data can be read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.UI;
using GooglePlayGames.BasicApi.Multiplayer;
using System;

[System.Serializable]
public class UserID{
	public string id;
	public long value;
	public int rank;
}

[System.Serializable]
public class UserData{	
	public Texture2D avatar;
	public string id;
	public string name;
	public int rank;
  	public long value;
}

public class GameCenter : MonoBehaviour {

	public static GameCenter current;
	/// <summary>
	/// Created in DoLeaderboard after a successful sign-in; GetScoreFromLeaderboard and
	/// OnLeaderboardUsersLoaded use it and need that call to have run first.
	/// </summary>
	private static ILeaderboard m_Leaderboard;
	public bool friendsExist = false;

	/// <summary>
	/// Starts at -1, so any score of 0 or more is reported before the leaderboard loads. It is then
	/// replaced by the player's stored best, or by 0 if loading fails.
	/// </summary>
	private static long highScoreInt = -1;
	
	// GooglePlay
	private string leaderboardID = "LEADERBOARD_ID_PLACEHOLDER";
	
	private List<UserID> uID =  new List<UserID>();	
	public List<UserData> leaderboardData = new List<UserData>();
	static UserData currentPlayer = new UserData();
	public List<UserData> fakeData =  new List<UserData>();
	public bool resetAchivements = false;
	bool localUserDataLoaded = false;
	bool leaderboardLoaded = false;
	/// <summary>
	/// Set when sign-in or leaderboard loading fails; GetScoreFromLeaderboard then uses the
	/// caller's rank and score instead of the service.
	/// </summary>
	bool GameCenterFiled = false;
	/// <summary>
	/// 0 lets Start sign in automatically; 1 records a failed sign-in and suppresses that until the
	/// player opens a leaderboard or achievements screen.
	/// </summary>
	int ifAllowLogin = 0;


/// <summary>
/// Only a new best is sent. With a cached 120, a score of 100 does nothing, and 150 becomes the
/// cache and is reported.
/// </summary>
public void ReportHighScore(long score){
	if(highScoreInt<score){
	highScoreInt=score;
	ReportScore (highScoreInt, leaderboardID);
	}
	}

	void Awake()
	{
		// A second instance destroys its own GameObject, which keeps the first one as the single
		// instance.
		if(current == null)
		{
			current = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(this.gameObject);
		}
		
		if( PlayerPrefs.HasKey("ifAllowLogin") )
			ifAllowLogin = PlayerPrefs.GetInt("ifAllowLogin");
		else ifAllowLogin = 0;
	}

	void Start () {
		GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = 
		new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().Build();

		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;

		GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
		
		// Customize and enable the Play Games platform.
		GooglePlayGames.PlayGamesPlatform.Activate();
		if(ifAllowLogin==0)
		Auth();
		
	}

	void Auth()
	{
		Social.localUser.Authenticate(ProcessAuthentication);
	}
	
	/// <summary>
	/// Both branches persist the flag, so the next launch knows whether to try signing in
	/// automatically.
	/// </summary>
	void ProcessAuthentication(bool success) {
		if (success) 
		{
			Debug.Log ("SUCCSESS LOG with Play Game.");
			ifAllowLogin = 0;
			PlayerPrefs.SetInt("ifAllowLogin", ifAllowLogin);
			PlayerPrefs.Save();

			DoLeaderboard();
		} 
		else 
		{
			Debug.Log("Failed to authenticate with Game Center.");
			ifAllowLogin = 1;
			PlayerPrefs.SetInt("ifAllowLogin", ifAllowLogin);
			PlayerPrefs.Save();

			GameCenterFiled = true;
			// Marking local data as loaded on failure lets code waiting on GetLocalUserDataLoaded
			// continue.
			localUserDataLoaded = true;
		}
		
	}

	private void ReportScore(long score ,string leaderboardID)
	{
		if(Social.localUser.authenticated)
		{
			Debug.Log ("Reporting GOOGLE score " + score + " on leaderboard " + leaderboardID);
			Social.ReportScore(score,leaderboardID,success=>{
				
				Debug.Log(success ? "Reported score to GOOGLE leaderboard successfully": "Failed to report GOOGLE score");

			});
		}
	}

	void DoLeaderboard(){
		m_Leaderboard =null;
		m_Leaderboard = PlayGamesPlatform.Instance.CreateLeaderboard();
		m_Leaderboard.id = leaderboardID;
		m_Leaderboard.LoadScores(DidLoadLeaderboard);
		
	}

	void DidLoadLeaderboard(bool result)
	{
		if( result)
		{
			Debug.Log("GameCenter: DidLoadLeaderboard ");
			// The cast relies on Activate having made Play Games the active Social platform.
			currentPlayer.avatar = ((GooglePlayGames.PlayGamesLocalUser)Social.localUser).image;
			currentPlayer.id = ((GooglePlayGames.PlayGamesLocalUser)Social.localUser).id;
			currentPlayer.name = ((GooglePlayGames.PlayGamesLocalUser)Social.localUser).userName;
			currentPlayer.rank = m_Leaderboard.localUserScore.rank;
			currentPlayer.value = m_Leaderboard.localUserScore.value;
			highScoreInt = m_Leaderboard.localUserScore.value;
			string message = string.Empty;
			message = message + currentPlayer.id +
				" " + currentPlayer.name +
				" " + currentPlayer.value +
				" " + currentPlayer.rank + 
				" \n";
			Debug.Log("GameCenter: local player stats: " + message);

			localUserDataLoaded = true;
		}
		else{
			// The player's fields are zeroed so later reads and high-score comparisons start from
			// 0.
			GameCenterFiled = true;
			currentPlayer.avatar = null;
			currentPlayer.id = string.Empty;
			currentPlayer.name = string.Empty;
			currentPlayer.rank = 0;
			currentPlayer.value = 0;
			highScoreInt = 0;
			localUserDataLoaded = true;
			Debug.Log("GameCenter: Cant DidLoadLeaderboard");
		}
	}

	public void ShowLeaderBoard()
	{
		if(Social.localUser.authenticated)
			Social.ShowLeaderboardUI();
		else Auth ();

	}

	public void ReportAchievement(string id, string achName, float progress)
	{
		if( Social.localUser.authenticated)
		{
				// The float progress is widened to double for the Social API. On success,
				// AchievementManager is told by achName, which is separate from the service id.
				Social.ReportProgress( id, (double) progress, result => 
				{
                                if(result)
				{
					Debug.Log("Successfully reported achievement " + id);
				        AchievementManager.current.SetSucsessReported(achName);
                      		} 
				else
				{
                               		Debug.Log("Failed to report achievement " + id);
				}
				});
		}
	}

	public void ShowAchivements()
	{
		if(Social.localUser.authenticated)
		{
			Social.ShowAchievementsUI();
		}
		else Auth ();

	}

	public void ClearAchivements()
	{
	}

	public void GetScoreFromLeaderboard(int rnk,long sc)
	{
		if(GameCenterFiled)
		{
			currentPlayer.rank = rnk;
			currentPlayer.value = sc;
			leaderboardLoaded = true;
		}
		else 
		{	
				// The ready flag and the rows are cleared before the reload, so pollers see false
				// until new rows arrive.
				leaderboardLoaded = false;
				leaderboardData.Clear();
			if(Social.localUser.authenticated)
			{
				Debug.Log ("Google: GetScoreFromLeaderboard started");
				// The leaderboard is switched to friends scope before the scores are reloaded.
				m_Leaderboard.userScope = UserScope.FriendsOnly;
				m_Leaderboard.LoadScores(GetScoreFromLeaderboardCompleted);
			}
			else{
				currentPlayer.rank = rnk;
				currentPlayer.value = sc;
				// Without a sign-in, the completion runs directly with the caller's rank and score
				// in currentPlayer.
				GetScoreFromLeaderboardCompleted(true);
			}

			}
	}

	void GetScoreFromLeaderboardCompleted(bool success)
	{
		if(success)
		{
			StartCoroutine("WaitLoadingLeaderboardGetScoreFromLeaderboardCompleted");	
		}
		else Debug.Log ("GameCenter: No score loaded");
	}

	IEnumerator WaitLoadingLeaderboardGetScoreFromLeaderboardCompleted()
	{
		// A 0.1 s delay runs before the friends check.
		yield return new WaitForSeconds (0.1f);

		if(friendsExist)
		{
			// Friend rows are ranked after currentPlayer's rank and reversed.
			FakeLadder.current.SetFakeFriendsLadder (currentPlayer.rank, currentPlayer.value, true);
			// Polls every second, starting at once, until WaitFakeDataReady cancels the
			// repetition.
			InvokeRepeating ("WaitFakeDataReady", 0, 1.0f);
				}
		else leaderboardLoaded = true;
	}

	void WaitFakeDataReady()
	{
		if (!FakeLadder.current.GetFakeDataReady())
			return;

		// CancelInvoke without arguments stops every pending Invoke on this component.
		CancelInvoke ();
		// The new list holds the same UserData objects, so the renaming below also changes the
		// rows inside FakeLadder.
		leaderboardData = new List<UserData>(FakeLadder.current.GetFriendsFakeData());
		foreach(var user in leaderboardData)
		{
			user.name = "friend";
		}

		leaderboardLoaded = true;

	}

	void LoadLeaderboardUsers(string[] userIDs)
	{
		if(Social.localUser.authenticated)
		{
			Debug.Log ("GameCenter:Try load users started ");
			LoadUsersAndDisplay (m_Leaderboard);
		}
		else leaderboardLoaded = true;
	}
 
    internal void LoadUsersAndDisplay(ILeaderboard lb)
    { 
        // collecting the list of userIDs
        List<string> userIds = new List<string>();
        foreach (IScore score in lb.scores) 
            userIds.Add(score.userID);
        // load user data, or even avatar texture using LoadUsers API
        Social.LoadUsers(userIds.ToArray(), (users)=> 
        {
            string msg = "Leaderboard loading: " + lb.title+ " count = " + lb.scores.Length;
            foreach (IScore score in lb.scores)
            {
                IUserProfile user = findUser(users, score.userID);
                msg += "\n" +score.formattedValue + " by " + (null!=user?user.userName:"**unk_" + score.userID + "**");
            }
            
            Debug.Log(msg);
        });
		leaderboardLoaded = true;
    }
	
	  void OnLeaderboardUsersLoaded(IUserProfile[] users)
	  {
		foreach(IScore score in m_Leaderboard.scores)
		  {
			IUserProfile user = findUser(users, score.userID);
				
				if(null!=user)
				{
				UserData ud = new UserData();
				// Avatars no wider than 76 pixels are dropped and shown empty.
				if(user.image.width>76)
				ud.avatar = user.image;
				else ud.avatar =null;
				ud.id = user.id;
				ud.name = user.userName;
				ud.rank = score.rank;
				ud.value = score.value;
				// Rows are appended without clearing, and scores whose user is not found are
				// skipped.
				leaderboardData.Add(ud);
				}
		}
			leaderboardLoaded = true;
	  }

	/// <summary>
	/// Linear search by id; returns null when no profile matches.
	/// </summary>
	IUserProfile findUser(IUserProfile[] users, string UserId)
	{

		foreach (IUserProfile u in users) {
			if(u.id == UserId)
			   {
					return u;
			   }
		}
		return null;
	}

	void LoadFriends()
    {
        ILocalUser local = Social.localUser;
        local.LoadFriends((bool success)=>{
            Debug.Log(success ? "Loaded " + Social.localUser.friends.Length + " friends" : "Loading friends failed");
        }); 
    }

	public static void ShuffleArray<T>(T[] arr) {
		for (int i = arr.Length - 1; i > 0; i--) {
			int r = UnityEngine.Random.Range(0, i + 1);
			T tmp = arr[i];
			arr[i] = arr[r];
			arr[r] = tmp;
		}
	}

	/// <summary>
	/// Each position i swaps with a random index from i up to the end, since the int range excludes
	/// Count.
	/// </summary>
	void ShuffleList(List<string> list)
 	{
    		 for (var i = 0; i < list.Count; i++)
     		{ 
       			var temp = list[i];
       			var randomIndex = UnityEngine.Random.Range(i, list.Count);
       			list[i] = list[randomIndex];
       			list[randomIndex] = temp;
     		}
  	}


	public bool GetLocalUserDataLoaded()
	{
		return localUserDataLoaded;
	}

	public bool GetScoreLeaderboardLoaded()
	{
		return leaderboardLoaded;
	}
	
	public bool GetUserAuthenticate()
	{		
		if(Social.localUser.authenticated)
		return true;
		else return false;
	}


	public List<UserData> GetUserDataList()
	{
		if(leaderboardData==null) Debug.Log ("leaderboardData == null");
		return leaderboardData;
	}
	
	/// <summary>
	/// Overwrites the shared static player's avatar, rank, score and name with defaults before
	/// returning it; only the id keeps its loaded value.
	/// </summary>
	public UserData GetCurrentUserData()
	{

		currentPlayer.avatar = null;
		currentPlayer.rank = 1;
		currentPlayer.value = 0;
		currentPlayer.name = string.Empty;
		return currentPlayer;
	}

	private void DebugCurrentUser()
	{
		string message = string.Empty;
		message = message +
			 currentPlayer.name +
			" " + currentPlayer.value +
				" " + currentPlayer.rank + 
			" highScoreInt " + highScoreInt + " \n";
		Debug.Log(message);
	}

}
