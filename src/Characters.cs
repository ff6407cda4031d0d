/*
 * Manages the character roster as a singleton that survives scene loads. It holds localized names,
 * store prices from IAPManager, purchase flags from Storage, the selected character saved in
 * PlayerPrefs, and a rotating free-rent offer. charactersForRent lists unowned characters drawn
 * from rent. CalculateRentAvalible picks one as currentRent, and RentCharacter lends it and makes
 * it current. Each IncRentCount call uses one of rentMaxCount rounds, until
 * GetIfrentedCharacterEventExist hands the character back through UnRentCharacter.
 * currentCharacter, lastSelectedChar and currentRent index characters, with -1 meaning none.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One rent-list entry: num is an index into characters, and rented marks it as currently lent.
/// </summary>
[Serializable]
public class Rent
{
	public bool rented;
	public int num;

}


public class Characters : MonoBehaviour {
	
	public static Characters current;
    public CharacterObject[] characters;
	public CharacterObject[] rent;


	public List<Rent> charactersForRent;

	/// <summary>
	/// Index of the character in play; while a rent runs it points at the lent one.
	/// </summary>
	int currentCharacter = -1;

	/// <summary>
	/// Compared with currentCharacter by ifSelectedNewCharacter; it also holds the pre-rent choice
	/// that UnRentCharacter restores.
	/// </summary>
	int lastSelectedChar = -1;

	/// <summary>
	/// Index of the character offered or lent, or -1 when no offer is picked.
	/// </summary>
	int currentRent = -1;

	int rentCount = 0;
	int rentMaxCount = 3;

	/// <summary>
	/// Makes CalculateRentAvalible rotate the offer only once per selection; SelectChar and
	/// UnRentCharacter clear it.
	/// </summary>
	bool calculated = false;

    bool priceSetted = false;

    /// <summary>
    /// Set to characters.Length in Start and zero before then.
    /// </summary>
    public static int TotalChars;

	void Awake()
	{
		
		
		
		if (current == null) {
			current = this;
			DontDestroyOnLoad (gameObject);

            // The stored index is used as is, so it must still fit the characters array;
            // SelectChar writes it back.
            if (PlayerPrefs.HasKey("currentCharacter"))
            {
                SelectChar(PlayerPrefs.GetInt("currentCharacter"));
            }
            else
            {
                SelectChar(0);
            }
			

		} else {

            Destroy(gameObject);

		}
	
	}

	// Use this for initialization
	void Start () {

        // Names are localized only when a LanguageManager exists; otherwise characterName keeps
        // its inspector value. Both Chinese variants use ZH, and everything else falls back to
        // English.
        if(LanguageManager.current != null)
        {
            string language = LanguageManager.current.GetLanguage();

            for (int i = 0; i < characters.GetLength(0); i++)
            {
                if (language != null)
                {
                    switch (language)
                    {
                        case "Russian":
                            characters[i].characterName = characters[i].characterNameRUS;
                            break;
                        case "English":
                            characters[i].characterName = characters[i].characterNameENG;
                            break;
                        case "Spanish":
                            characters[i].characterName = characters[i].characterNameES;
                            break;
                        case "German":
                            characters[i].characterName = characters[i].characterNameDE;
                            break;
                        case "French":
                            characters[i].characterName = characters[i].characterNameFR;
                            break;
                        case "Portuguese":
                            characters[i].characterName = characters[i].characterNameBR;
                            break;
                        case "Italian":
                            characters[i].characterName = characters[i].characterNameIT;
                            break;
                        case "ChineseSimplified":
                            characters[i].characterName = characters[i].characterNameZH;
                            break;
                        case "ChineseTraditional":
                            characters[i].characterName = characters[i].characterNameZH;
                            break;
                        case "Unknown":
                            characters[i].characterName = characters[i].characterNameENG;
                            break;

                        default:
                            characters[i].characterName = characters[i].characterNameENG;
                            break;
                    }
                }
                else
                {
                    characters[i].characterName = characters[i].characterNameENG;
                }

                
            }
        }

        TotalChars = characters.Length;

        for (int i = 0; i < characters.Length; i++)
        {
            characters[i].pos = i;
        }


    }

    /// <summary>
    /// Counts from Storage records rather than purchased flags, so it includes purchases not yet
    /// applied to characters.
    /// </summary>
    public int GetTotalUnlockedCharacters()
    {
        int k = 0;
        for (int i = 0; i < characters.Length; i++)
        {
            if (Storage.IfItemPurchased(characters[i].purchaseName))
            {
                k++;
            }
        }
            return k;
    }

	public void DebugFreeArray(){

		string str = string.Empty;

		for (int i = 0; i < charactersForRent.Count; i++) {

			str += charactersForRent [i].num.ToString () + "\n";

		}

	}

	/// <summary>
	/// Rebuilds state from Storage: rented flags are cleared and stored purchases marked, though
	/// flags already true are not cleared here. The rent list is then remade from rent entries
	/// whose character is unowned. rent[i].pos is read as an index into characters and is not
	/// assigned in this class.
	/// </summary>
	public void SetCharacters()
	{
		for (int i = 0; i < characters.GetLength (0); i++) {
			characters [i].rented = false;

			if (Storage.IfItemPurchased (characters [i].purchaseName)) {
				characters [i].purchased = true;
			}

		}

		charactersForRent.Clear ();

		for (int i = 0; i < rent.GetLength (0); i++) {
		
			if (!characters [rent [i].pos].purchased) {
				Rent r = new Rent ();
				r.num = rent [i].pos;
				charactersForRent.Add (r);
			}


		}

	}

    public bool GetPriceSetted()
    {
        return priceSetted;
    }

    /// <summary>
    /// A null price keeps the previous cost string; priceSetted becomes true after the full pass.
    /// </summary>
    public void AddPriceToObjects()
    {
        priceSetted = false;

        int j = 0;

        for (int i = 0; i < characters.Length; i++)
        {
            string price = IAPManager.current.GetPriceListElementPrice(characters[i].purchaseName);
            if (price != null)
            {
                characters[i].cost = price;
                j++;


            }
        }

        priceSetted = true;
    }

	/// <summary>
	/// Only index 0 stays owned; the rent list is then rebuilt, and character 0 is selected and
	/// saved.
	/// </summary>
	public void ResetCharacters()
	{
		for (int i = 0; i < characters.GetLength (0); i++)
		{
			characters[i].purchased = false;
		}

        characters[0].purchased = true;

        SetCharacters();

        currentCharacter = -1;

        lastSelectedChar = -1;

        SelectChar(0);
	}

	/// <summary>
	/// Needs a non-empty charactersForRent. An entry already lent stays the offer. Otherwise the
	/// list rotates by one and the new head is offered: [5, 7, 9] becomes [7, 9, 5] and currentRent
	/// is 7. A one-entry list keeps offering the same character.
	/// </summary>
	public void CalculateRentAvalible(){

		if ((calculated)) {

			return;

		}

		for (int i = 0; i < charactersForRent.Count; i++) {

			if (charactersForRent [i].rented) {

				currentRent = charactersForRent [i].num;

				return;
			}
		}

		Rent r = new Rent ();

		r = charactersForRent [0];

		charactersForRent.RemoveAt (0);

		charactersForRent.Add (r);

		currentRent = charactersForRent [0].num;

		rentCount = 0;

		calculated = true;


	}

	/// <summary>
	/// Turns false once rentMaxCount rounds are used, and that call also ends the rent. With
	/// rentMaxCount 3, RentCharacter followed by three IncRentCount calls leaves rentCount at 3, so
	/// the next call unrents and returns false.
	/// </summary>
	public bool GetIfrentedCharacterEventExist(){

		if (!GetIfrentedCharacterExist ()) {
			return false;

		}

		if (rentCount < rentMaxCount) {

			return true;
		} else {

			rentCount = rentMaxCount;
			if (currentRent >= 0) {
				UnRentCharacter ();
			}
			return false;
		}
	}

	/// <summary>
	/// Goes through GetIfrentedCharacterEventExist, so a call at the limit ends the rent instead of
	/// counting.
	/// </summary>
	public void IncRentCount(){

		if (!GetIfrentedCharacterEventExist ()) {
			return;

		}

		if (rentCount < rentMaxCount) {
			rentCount += 1;
		}

	}

	public bool GetIfrentedCharacterExist(){
		for (int i = 0; i < charactersForRent.Count; i++) {

			if (charactersForRent [i].rented) {

				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Starts the round count at 0: the restart that follows counts the first run. The previous
	/// character is kept so UnRentCharacter can bring it back.
	/// </summary>
	public void RentCharacter(int pos){
		// Saves the current time as the lastPlayerGift stat before lending.
		GameManager.current.SavePlayerStats("lastPlayerGift",System.DateTime.Now,0,0);
		characters[pos].rented = true;

		rentCount = 0;

		for (int i = 0; i < charactersForRent.Count; i++) {

			if (charactersForRent [i].num == pos) {
				charactersForRent [i].rented = true;
			}
		}

		lastSelectedChar = currentCharacter;
		currentCharacter = pos;


	}

	/// <summary>
	/// Returns to the character chosen before the rent, when one was running. lastSelectedChar then
	/// points at the lent one, so ifSelectedNewCharacter reports a change. An offer alone is only
	/// cleared.
	/// </summary>
	public void UnRentCharacter(){

		// Nothing to undo when no offer is set.
		if (currentRent < 0) {
			return;
		}

		bool wasRented = characters[currentRent].rented;
		characters[currentRent].rented = false;

		for (int i = 0; i < charactersForRent.Count; i++) {

			if (charactersForRent [i].num == currentRent) {
				charactersForRent [i].rented = false;
			}
		}

		if (wasRented) {
			currentCharacter = lastSelectedChar;
			lastSelectedChar = currentRent;
		}

		currentRent = -1;

		// Lets the next CalculateRentAvalible pick a new offer.
		calculated = false;



	}

	public bool GetCharacterForRentAvalibleInList(){

		if (charactersForRent.Count > 0) {

			return true;
		} else {
			return false;
		}
	}

	public string GetCharacterForPurchaseAfterRent(){

		if (currentRent >= 0) {

			return characters[currentRent].purchaseName;
		} else {
			return null;
		}

	}

	/// <summary>
	/// Returns 0 when no offer is set, which is also a valid character index.
	/// </summary>
	public int GetCharacterForRent(){

		if (currentRent >= 0) {
			return currentRent;
		} else {

			return 0;
		}
	}

	public bool GetIfRented(int pos)
	{
		return characters[pos].rented;
	}

    public int GetCharLenght()
    {
        return characters.GetLength(0);
    }

    public string GetCharPath(int pos)
    {
        return characters[pos].path;
    }

    public string GetHeadPath(int pos)
    {
        return characters[pos].shop;
    }

    public string GetCharSkin(int pos)
    {
        return characters[pos].skin;
    }

    public string GetCharName(int pos)
    {
        return characters[pos].characterName;
    }

    public string GetCharPurchaseName(int pos)
    {
        return characters[pos].purchaseName;
    }

    public string GetCharCost(int pos)
    {
        return characters[pos].cost;
    }

    public int GetCurrentChar()
    {
        return currentCharacter;
    }

    public bool GetIfPurchaced(int pos)
    {
        return characters[pos].purchased;
    }

    /// <summary>
    /// Syncs lastSelectedChar, so ifSelectedNewCharacter reports false until the selection changes.
    /// </summary>
    public string GetCharToInstantiate()
    {
       
		lastSelectedChar = currentCharacter;

        return characters[currentCharacter].path;
       
    }

	/// <summary>
	/// currentRent is set as soon as an offer is picked, so this returns the offered character's
	/// path even before RentCharacter.
	/// </summary>
	public string GetRentedCharToInstantiate()
	{

		if (currentRent >= 0) {
		
			return characters [currentRent].path;
		} else {
			return characters [currentCharacter].path;
		}
	}

	/// <summary>
	/// Returns null for owned characters; only unowned ones are handed out.
	/// </summary>
	public CharacterObject GetObjectByPosition(int pos){

		if (! characters [pos].purchased ) {

			return characters [pos];
		} else {
			return null;
		}
	}

	public bool ifSelectedNewCharacter(){

		if (lastSelectedChar == currentCharacter) {
			return false;
		} else {
			return true;
		}
	}

    /// <summary>
    /// Saves at once and clears calculated, so the next CalculateRentAvalible rotates in a new
    /// offer.
    /// </summary>
    public void SelectChar(int pos)
    {
        currentCharacter = pos;
        calculated = false;
        PlayerPrefs.SetInt("currentCharacter", currentCharacter);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Drops the character from the rent list and pays GlobalVariable.FreePlayerRewardCoins if it
    /// was the lent one. It then ends whatever rent or offer is current before marking it owned.
    /// SetPurchace only sets the two flags.
    /// </summary>
    public void PurchaceChar(int pos)
    {
		for (int i = 0; i < charactersForRent.Count; i++) {

			if (charactersForRent [i].num == pos) {

				if (charactersForRent [i].rented) {
					
					Storage.GiveMoney (GlobalVariable.FreePlayerRewardCoins);

				}

				charactersForRent.RemoveAt (i);

			}
		}

		UnRentCharacter ();

        characters[pos].purchased = true;
		characters[pos].rented = false;
    }

	public void SetPurchace(int pos)
	{
		characters[pos].purchased = true;
		characters[pos].rented = false;
	}

    /// <summary>
    /// Writes a per-index flag under purchacedCharacter plus the index; this class never reads it
    /// back.
    /// </summary>
    public void SaveChar(int pos)
    {
        PlayerPrefs.SetInt("purchacedCharacter" + pos.ToString(), 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns -1 when no character has that purchase name.
    /// </summary>
    public int GetCharPosition(string nm)
    {
        for (int i = 0; i < characters.GetLength(0); i++)
        {
            if (characters[i].purchaseName == nm)
            {
                return i;
            }
        }

        return -1;
    }

    public bool CompareObjectWithPurchased(string itemname)
    {
        for (int j = 0; j < characters.Length; j++)
        {
            if (characters[j].purchaseName == itemname)
            {
                if (characters[j].purchased)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// After stored purchases are marked, owned characters are removed from the rent list. Setting
    /// i to -1 restarts the scan at 0 after each removal, so the shift skips no entry.
    /// </summary>
    public void RestoreAction()
    {
		for (int i = 0; i < characters.Length; i++) {

			if (Storage.IfItemPurchased (characters [i].purchaseName)) {

				characters [i].purchased = true;
			}
		}

		for (int i = 0; i < charactersForRent.Count; i++) {
		
			if (characters [charactersForRent[i].num].purchased) {
			
				charactersForRent.RemoveAt (i);
				i = -1;
			
			}
		
		}
    }

}
