/*
 * Holds the scene's ladder rows, each pairing a UserAvatar display with its GameObject, and
 * exposes them through the static current.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class PlayerLadder
{
	public UserAvatar ava;
	public GameObject obj;
}

public class Ladder : MonoBehaviour {
	
	public static Ladder current;
	public PlayerLadder[] ladder;
	
	void Awake()
	{
		current = this;
	}
}
