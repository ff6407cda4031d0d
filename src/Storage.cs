using UnityEngine;

/// <summary>
/// [items serializable].
/// </summary>
[System.Serializable]
public class Items  
{
	/// <summary>
	/// The identifier.
	/// </summary>
	public string id;
	/// <summary>
	/// The purchased.
	/// </summary>
	public int purchased;
}
/// <summary>
/// Storage.
/// </summary>
public class Storage : MonoBehaviour {
    /// <summary>
    /// The balance.
    /// </summary>
	public static int CoinsBalance;
	/// <summary>
	/// The no ads purchase identifier.
	/// </summary>
	public static int NoAds;

    private const string PlayerPrefsKey = "Players";
    /// <summary>
    /// Set to 24 in Start; items stays null until then.
    /// </summary>
    private static int TotalItems;
    /// <summary>
    /// The items.
    /// </summary>
    private static Items[] items;

    /// <summary>
    /// Awake this instance.
    /// Get balance
    /// </summary>
    void Awake() {

        // A missing key counts as a balance of 0.
        if (PlayerPrefs.HasKey("CoinsBalance"))
        {
            CoinsBalance = PlayerPrefs.GetInt("CoinsBalance");
        }
        else
        {
            CoinsBalance = 0;
        }


        //purchase noAds is persistent
        if (PlayerPrefs.HasKey("com.dorverel.zcmc.noads"))
        {
            NoAds = PlayerPrefs.GetInt("com.dorverel.zcmc.noads");
        }
        else
        {
            NoAds = 0;
        }
    }


    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // AddItem and IfItemPurchased for character ids need this loop to have run first.
        TotalItems = 24;
        items = new Items[TotalItems];

        for (int i = 0; i < TotalItems; i++)
        {
            items[i] = new Items();
            items[i].id = Characters.current.GetCharPurchaseName(i);

            if(PlayerPrefs.HasKey(items[i].id))
            {
                items[i].purchased = PlayerPrefs.GetInt(items[i].id);
            }
            else
            {
                items[i].purchased = 0;
            }
            
        }
        // The ad-removal state loaded in Awake decides whether the shop keeps its no-ads offer.
        if (IfItemPurchased("com.dorverel.zcmc.noads"))
        {
            BonusShop.current.DestroyNoAds();
        }
    }

    /// <summary>
    /// Gets the money balance.
    /// </summary>
    /// <returns>The money balance.</returns>
    public static int GetMoneyBalance() {
        return CoinsBalance;
    }

    /// <summary>
    /// Gives the money.
    /// </summary>
    /// <param name="value">Value.</param>
	public static void GiveMoney(int value) {
		CoinsBalance += value;
        PlayerPrefs.SetInt("CoinsBalance", CoinsBalance);
        PlayerPrefs.Save();
        GameManager.current.SetInGameCoins();
	}

    /// <summary>
    /// Takes the money.
    /// </summary>
    /// <returns><c>true</c>, if money was taken, <c>false</c> otherwise.</returns>
    /// <param name="value">Value.</param>
    public static bool TakeMoney(int value) {
		// The balance never drops below zero here: with 30 coins, taking 50 returns false and
		// leaves 30, while taking exactly 30 succeeds.
		if (CoinsBalance - value >= 0) {
			CoinsBalance -= value;
            PlayerPrefs.SetInt("CoinsBalance", CoinsBalance);
            PlayerPrefs.Save();
            GameManager.current.SetInGameCoins();
			return true;
		}
		return false;
	}

    /// <summary>
    /// Clears the money balance.
    /// </summary>
    public static void ClearMoney() {
        CoinsBalance = 0;
        PlayerPrefs.SetInt("CoinsBalance", CoinsBalance);
        PlayerPrefs.Save();
        GameManager.current.SetInGameCoins();
    }

    /// <summary>
    /// Adds the item.
    /// </summary>
    /// <param name="item_name">Item_name.</param>
    /// <param name="amount">Amount.</param>
    public static void AddItem(string item_name, int amount) {
        if (item_name == "com.dorverel.zcmc.noads")
        {
            NoAds = 1;
            PlayerPrefs.SetInt("com.dorverel.zcmc.noads", NoAds);
        }
        else
        {
            for (int i = 0; i < TotalItems; i++)
            {
                if (items[i].id == item_name)
                {
                    items[i].purchased = amount;
                    PlayerPrefs.SetInt(item_name, amount);
                    break;
                }
            }

        }

	}

    /// <summary>
    /// Debugs the items and save fr
    /// </summary>
    /// <param name="fr">Fr.</param>
    private static void DebugItems(string fr)
    {
        string message = string.Empty;

        for (int i = 0; i < TotalItems; i++)
        {

            message += fr +": "+ items[i].id + " " + items[i].purchased + "\n";
            
        }
        Debug.Log(message);
    }

    /// <summary>
    /// Ifs the Item is purchased.
    /// </summary>
    /// <returns><c>true</c> the Item is purchased, <c>false</c> otherwise.</returns>
    /// <param name="item_name">Item name.</param>
    public static bool IfItemPurchased(string item_name) {
        if (item_name == "com.dorverel.zcmc.noads")
        {
            if (NoAds > 0)
            {
                return true;
            }
        }
        else
        {
            for (int i = 0; i < TotalItems; i++)
            {
                if (items[i].id == item_name && items[i].purchased > 0)
                {
                    return true;
                }
            }
        }
        return false;
	}
}
