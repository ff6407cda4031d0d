/*
 * Generates synthetic leaderboard rows. SetFakeLadder fills userFakeData from the inspector avatar
 * entries, in shuffled order and with rising scores. SetFakeFriendsLadder fills
 * userFriendsFakeData once, with evenly spaced scores. Both clear the ready flag while building
 * and set it again afterwards. Callers poll GetFakeDataReady, then read the lists by reference
 * through the getters.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AvatarList
{
	public Texture2D avatar;
	public string label;
}

public class FakeLadder : MonoBehaviour {
	
	public static FakeLadder current;
	public int fakeFriendsDataSize = 1;
	public List<UserData> userFakeData= new List<UserData>();
	public List<UserData> userFriendsFakeData = new List<UserData>();

	private bool fakeladderCalculated = false;
	/// <summary>
	/// Set from avatarList.Length in Start, so a SetFakeLadder call made before Start builds no
	/// rows.
	/// </summary>
	private int fakeDataSize;
	public AvatarList[] avatarList;
	/// <summary>
	/// Once true, later SetFakeFriendsLadder calls return at once and keep the earlier rows.
	/// </summary>
	private bool friendsSetted =false;
	
	void Awake() {
		current = this;
	}
	
	void Start () {
		fakeDataSize = avatarList.Length;
	}

	public void SetFakeLadder(int rank, long value, bool reverse){
		fakeladderCalculated = false;
		userFakeData.Clear();

		long newValue = value;
		int baseRank = rank;

		int[] avatarListIndex = new int[fakeDataSize];
		for(int i = 0; i < fakeDataSize; ++i ){
			avatarListIndex [i] = i;
		}
			
		// Shuffling the indices gives each call a different avatar order, and each avatar entry is
		// still used exactly once.
		ShuffleArray<int>(avatarListIndex);

		List<UserData> UserFakeDataList = new List<UserData>();

		for (int i = 0; i < fakeDataSize; i++ ){

			UserData userData = new UserData();
			userData.avatar = avatarList[avatarListIndex[i]].avatar;
			userData.name =  avatarList[avatarListIndex[i]].label;

			// The inner ranges give 10–19 and 25–29, and the outer int range excludes its upper
			// end, so each step adds between 10 and 28. Starting from 100, the scores could run
			// 112, 135, 150.
			newValue = newValue + Random.Range(Random.Range(10,20),Random.Range(25,30));
			userData.value = newValue;
			
			// Ranks follow just after the given rank: with rank 5 the rows get 6, 7 and 8.
			userData.rank =  i + baseRank+1;
			UserFakeDataList.Add(userData);
		}

		// Reversing puts the highest score, and the highest rank number, first.
		if(reverse)
			UserFakeDataList.Reverse();
			
			userFakeData.AddRange (UserFakeDataList);
		fakeladderCalculated = true;

	}

	

	public void SetFakeFriendsLadder(int rank, long value, bool reverse){	
		if(friendsSetted) return;
		fakeladderCalculated = false;
		userFriendsFakeData.Clear();
		long newValue = value;
		int baseRank = rank;
		List<UserData> UserFriendsFakeDataList = new List<UserData>();
		// Scores ignore the passed value and run 2, 17, 32 for rows 0, 1, 2, and row names stay
		// null.
		long tempvalue = 2;
		for (int i = 0; i < fakeFriendsDataSize; i++ ){
			UserData userData = new UserData();
			userData.avatar = null;

			newValue = tempvalue;
			userData.value = newValue;
			
			userData.rank =  i + baseRank+1;
			UserFriendsFakeDataList.Add(userData);
			tempvalue = tempvalue + 15;
		}

		if(reverse)
			UserFriendsFakeDataList.Reverse();


			userFriendsFakeData.AddRange (UserFriendsFakeDataList);
			friendsSetted =true;

			fakeladderCalculated = true;

	}

	public List<UserData> GetFakeData(){
		return userFakeData;
	}

	public List<UserData> GetFriendsFakeData(){
		return userFriendsFakeData;
	}

	public bool GetFakeDataReady()
	{		
		return fakeladderCalculated;
	}

	/// <summary>
	/// Shuffles the array in place from the last slot down; arrays of length 0 or 1 are left
	/// untouched.
	/// </summary>
	public static void ShuffleArray<T>(T[] arr) {
		for (int i = arr.Length - 1; i > 0; i--) {
			// Int Random.Range excludes its upper bound, so r runs 0 to i and an element may stay.
			int r = UnityEngine.Random.Range(0, i + 1);
			T tmp = arr[i];
			arr[i] = arr[r];
			arr[r] = tmp;
		}
	}
}
