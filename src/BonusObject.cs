/*
 * Stores one bonus item's editable data as a ScriptableObject asset: per-language names,
 * descriptions and expiry labels, shop price text, reward amount, duration, and purchase and
 * shop-availability flags.
 */
using UnityEngine;

[System.Serializable]
public class BonusObject : ScriptableObject {
	public string bonusName = "",bonusPurchaseName = "", priceInShop = "";
	public int rewardValue, duration;
	public bool purchased;
	public string bonusNameRUS = "Имя здесь", bonusNameENG = "Name Here", bonusNameES = "Name Here", bonusNameDE = "Name Here", bonusNameFR = "Name Here", bonusNameBR = "Name Here", bonusNameIT = "Name Here", bonusNameZH = "Name Here";
	public string path = "Bonus/";
	[Multiline]
	public string description = "Add",
				 	 descriptionRUS = "Добавляет",
				 	 descriptionENG = "Add",
				 	 descriptionES = "Add",
				 	 descriptionDE = "Add",
				 	 descriptionFR = "Add",
				 	 descriptionBR = "Add",
				 	 descriptionIT = "Add",
				 	 descriptionZH = "Add";
	public string addedDate = "", timeLeft = "", timeLeftText = "", 
	              timeLeftTextRUS = "Истекает через:", timeLeftTextENG = "Expiers in:", timeLeftTextES = "Expiers in:", timeLeftTextDE = "Expiers in:", timeLeftTextFR = "Expiers in:", timeLeftTextBR = "Expiers in:", timeLeftTextIT = "Expiers in:", timeLeftTextZH = "Expiers in:";
	public bool avalibleInShop = true;
	/// <summary>
	/// PrizeMachine saves pos after a "b" prefix, then passes it back to
	/// BonusShop.GetObjectByPosition and Shop.GetBonus to find and grant this bonus.
	/// </summary>
	public int pos;
}
