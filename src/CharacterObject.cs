using System;
using UnityEngine.UI;
using UnityEngine;

[System.Serializable]
public class CharacterObject : ScriptableObject{
	// CharacterName CHANGE THIS TO THE NAME OF YOUR CHARACTER (NO SPACES)
	public string characterName = "Character name";
	/// <summary>
	/// purchaseName is what PrizeMachine.RemoveFromArray compares against.
	/// </summary>
	public string purchaseName = "Character name";
	public string characterNameRUS = "Имя здесь", characterNameENG = "Name Here", characterNameES = "Name Here", characterNameDE = "Name Here", characterNameFR = "Name Here", characterNameBR = "Name Here", characterNameIT = "Name Here", characterNameZH = "Name Here";
	public string description, path, shop, skin;

	//COST how much is the character worth 
	public string cost = "0";
	// bool purchased to see if the player purchased the character yet.
	public bool purchased = false;
	/// <summary>
	/// pos is also the value written after "c" in the saved prize machine queue.
	/// </summary>
	public bool rented = false;
	//int pos is the position in the list in the character shop
	public int pos;
}
