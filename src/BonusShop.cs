/*
 * Keeps the shop's bonus list as a singleton that survives scene loads. It sets each BonusObject's
 * texts for the language LanguageManager reports, copies store prices from IAPManager, and tracks
 * which bonuses are purchased. A bonus with an empty purchase name is timed: buying it stamps the
 * current time, which is saved under one PlayerPrefs key and reloaded into index 3 on Awake.
 * CheckExpiredTime then turns that stamp plus the bonus duration into either an expired reset or a
 * countdown label. Index 4 is handled as the no-ads item until DestroyNoAds trims the array to
 * four entries.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;



public class BonusShop : MonoBehaviour
{
    /// <summary>
    /// Filled in the inspector. The code takes index 3 as the timed bonus restored from PlayerPrefs
    /// and index 4 as the no-ads item, so reordering the array changes which entries those paths
    /// touch.
    /// </summary>
    public BonusObject[] bonus;
    /// <summary>
    /// Set by the first Awake; any later copy destroys itself.
    /// </summary>
    public static BonusShop current;

    string sysLanguage;
    /// <summary>
    /// False while AddPriceToObjects fills prices and true after a full pass; read through
    /// GetPriceSetted.
    /// </summary>
    bool priceSetted = false;

    /// <summary>
    /// Set by DestroyNoAds so AddPriceToObjects no longer reads index 4, which the trimmed array
    /// lacks.
    /// </summary>
    bool noAdsDeleted;

    void Awake()
    {

        if (current == null)
        {
            {

                current = this;
                DontDestroyOnLoad(gameObject);

            }
        }
        else
        {

            Destroy(gameObject);

        }

		// Unity defers Destroy to the end of the frame, so this restore also runs on a duplicate.
		// With no saved stamp, the string "0" is stored, the binary form of a zero-tick DateTime,
		// and CheckExpiredTime finds it long expired.
		if (PlayerPrefs.HasKey ("gainX2BonusTime")) {
			bonus [3].addedDate = PlayerPrefs.GetString ("gainX2BonusTime");
		} else {
			DateTime currentTimee = DateTime.FromBinary(0);


			bonus [3].addedDate = currentTimee.ToBinary ().ToString ();
		}
    }

    public void DestroyNoAds()
    {
        // Keeps entries 0 to 3 and drops the no-ads entry at index 4 and anything after it.
        GroupResize(4, ref bonus);
        noAdsDeleted = true;
    }

    public void GroupResize(int Size, ref BonusObject[] Group)
    {
        // Copies the first min(Size, length) references into a new array and swaps it in through
        // ref. Size 4 on six entries keeps 0 to 3; Size 6 on four entries leaves slots 4 and 5
        // null. The BonusObjects are shared, not cloned.
        BonusObject[] resized = new BonusObject[Size];

        for (int i = 0; i < Mathf.Min(Size, Group.Length); i++)
        {
            resized[i] = Group[i];
        }

        Group = resized;
    }

    void Start()
    {

        // Both Chinese variants share the ZH texts; null, Unknown and any unlisted language fall
        // back to English.
        string language = LanguageManager.current.GetLanguage();


        for (int i = 0; i < bonus.GetLength(0); i++)
        {
            if (language != null)
            {
                switch (language)
                {
                    case "Russian":
                        SetRussian(i);
                        break;
                    case "English":
                        SetEnglish(i);
                        break;
                    case "Spanish":
                        SetSpain(i);
                        break;
                    case "German":
                        SetGerman(i);
                        break;
                    case "French":
                        SetFrench(i);
                        break;
                    case "Portuguese":
                        SetPortuguese(i);
                        break;
                    case "Italian":
                        SetItalian(i);
                        break;
                    case "ChineseSimplified":
                        SetChinese(i);
                        break;
                    case "ChineseTraditional":
                        SetChinese(i);
                        break;
                    case "Unknown":
                        SetEnglish(i);
                        break;

                    default:
                        SetEnglish(i);
                        break;
                }
            }
            else
            {
                SetEnglish(i);
            }


        }

        // pos mirrors the array index, so code holding a BonusObject, such as one from
        // GetActiveBonus, can find its slot.
        for (int i = 0; i < bonus.Length; i++)
        {
            bonus[i].pos = i;
        }

        // Refreshes the timed bonus restored in Awake: it is marked purchased with a countdown if
        // still running, otherwise cleared.
        CheckExpiredTime(3);
    }



    /// <summary>
    /// A null price from IAPManager leaves the previous priceInShop in place. After pricing, the
    /// no-ads entry's purchased flag is reloaded from Storage, and when it is owned its bonusName
    /// is replaced by its description.
    /// </summary>
    public void AddPriceToObjects()
    {
        int j = 0;
        priceSetted = false;

        for (int i = 0; i < bonus.Length; i++)
        {
            string price = IAPManager.current.GetPriceListElementPrice(bonus[i].bonusPurchaseName);
            if (price != null)
            {
                bonus[i].priceInShop = price;
                j++;


            }

        }

        priceSetted = true;

        if (!noAdsDeleted)
        {
            if (Storage.IfItemPurchased(bonus[4].bonusPurchaseName))
            {
                bonus[4].purchased = true;
                bonus[4].bonusName = bonus[4].description;
            }
            else
            {
                bonus[4].purchased = false;
            }

        }
    }

    public bool GetPriceSetted()
    {
        return priceSetted;
    }

    /// <summary>
    /// Each Set* helper copies one language's name, description and countdown prefix into the
    /// active fields of bonus i; Start picks one helper per entry.
    /// </summary>
    void SetRussian(int i)
    {
        bonus[i].bonusName = bonus[i].bonusNameRUS;
        bonus[i].description = bonus[i].descriptionRUS;
        bonus[i].timeLeftText = bonus[i].timeLeftTextRUS;
    }

    void SetEnglish(int i)
    {
        bonus[i].bonusName = bonus[i].bonusNameENG;
        bonus[i].description = bonus[i].descriptionENG;
        bonus[i].timeLeftText = bonus[i].timeLeftTextENG;
    }

    void SetSpain(int i)
    {
        bonus[i].bonusName = bonus[i].bonusNameES;
        bonus[i].description = bonus[i].descriptionES;
        bonus[i].timeLeftText = bonus[i].timeLeftTextES;
    }

    void SetGerman(int i)
    {
        bonus[i].bonusName = bonus[i].bonusNameDE;
        bonus[i].description = bonus[i].descriptionDE;
        bonus[i].timeLeftText = bonus[i].timeLeftTextDE;
    }

    void SetFrench(int i)
    {
        bonus[i].bonusName = bonus[i].bonusNameFR;
        bonus[i].description = bonus[i].descriptionFR;
        bonus[i].timeLeftText = bonus[i].timeLeftTextFR;
    }

    void SetPortuguese(int i)
    {
        bonus[i].bonusName = bonus[i].bonusNameBR;
        bonus[i].description = bonus[i].descriptionBR;
        bonus[i].timeLeftText = bonus[i].timeLeftTextBR;
    }

    void SetItalian(int i)
    {
        bonus[i].bonusName = bonus[i].bonusNameIT;
        bonus[i].description = bonus[i].descriptionIT;
        bonus[i].timeLeftText = bonus[i].timeLeftTextIT;
    }

    void SetChinese(int i)
    {
        bonus[i].bonusName = bonus[i].bonusNameZH;
        bonus[i].description = bonus[i].descriptionZH;
        bonus[i].timeLeftText = bonus[i].timeLeftTextZH;
    }

    /// <summary>
    /// Clears memory only. The gainX2BonusTime key stays in PlayerPrefs, so the Awake of a later
    /// launch still restores its stamp.
    /// </summary>
    public void ResetBonus()
    {
        for (int i = 0; i < bonus.GetLength(0); i++)
        {
            bonus[i].purchased = false;
            bonus[i].addedDate = "";
            bonus[i].timeLeft = "";
        }
    }

    /// <summary>
    /// An empty bonusPurchaseName marks a timed bonus, which gets a fresh start time; entries with
    /// a purchase name only get the flag.
    /// </summary>
    public void SetPurchased(int pos)
    {
        bonus[pos].purchased = true;

		if (bonus [pos].bonusPurchaseName == string.Empty) {
				SetAddedDate (pos);
		} 
    }

    public void UnSetPurchased(int pos)
    {
        bonus[pos].purchased = false;
    }

    public bool GetIfPurchased(int pos)
    {
        if (bonus[pos].purchased)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public int GetBonusLenght()
    {
        return bonus.GetLength(0);
    }

    public string GetPath(int pos)
    {
        return bonus[pos].path;
    }

    public string GetName(int pos)
    {
        return bonus[pos].bonusName;
    }

    public string GetPrice(int pos)
    {
        return bonus[pos].priceInShop;
    }

    public bool GetAvalibleInShop(int pos)
    {
        if (bonus[pos].avalibleInShop)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public string GetDescription(int pos)
    {
        return bonus[pos].description;
    }

    public void ChangeItemName(int pos)
    {
        bonus[pos].bonusName = bonus[pos].description;
    }

    /// <summary>
    /// Every timed bonus writes the same gainX2BonusTime key, and Awake reloads that key into index
    /// 3 only. CheckExpiredTime then fills the countdown text at once.
    /// </summary>
    void SetAddedDate(int pos)
    {
        bonus[pos].addedDate = DateTime.Now.ToBinary().ToString();
        PlayerPrefs.SetString("gainX2BonusTime", bonus[pos].addedDate);
        PlayerPrefs.Save();

        CheckExpiredTime(pos);
    }

    /// <summary>
    /// Re-checks each purchased entry except the no-ads product, so an expired one gets purchased
    /// set back to false.
    /// </summary>
    public void CheckActiveBonus()
    {
        for (int i = 0; i < bonus.GetLength(0); i++)
        {
            if (bonus[i].purchased)
            {
                if (bonus[i].bonusPurchaseName != "com.dorverel.zcmc.noads")
                {
                    CheckExpiredTime(i);
                }


            }
        }
    }

    /// <summary>
    /// Returns the first purchased entry that is not the no-ads product, by its current flag,
    /// without re-checking time. Call CheckActiveBonus first for an up-to-date answer. Returns null
    /// when none qualifies.
    /// </summary>
    public BonusObject GetActiveBonus()
    {
        for (int i = 0; i < bonus.GetLength(0); i++)
        {
            if (bonus[i].purchased)
            {
                if (bonus[i].bonusPurchaseName != "com.dorverel.zcmc.noads")
                {
                    return bonus[i];
                }
            }
        }


        return null;
    }

    public string GetBonusPurchaseName(int pos)
    {
        return bonus[pos].bonusPurchaseName;
    }

    public int GetBonusRewardValue(int pos)
    {
        return bonus[pos].rewardValue;
    }

    public BonusObject GetObjectByPosition(int pos)
    {



        return bonus[pos];

    }

    /// <summary>
    /// A true result from CheckTimer.IfTimeLeft is handled as expiry and clears the bonus.
    /// Otherwise purchased is forced true, so a running stamp alone reactivates a bonus.
    /// </summary>
    void CheckExpiredTime(int pos)
    {
        // An empty addedDate, as after ResetBonus or expiry, reads as the binary of DateTime 0, so
        // the bonus is found expired.
        DateTime addedTime = System.DateTime.FromBinary(string.IsNullOrEmpty(bonus[pos].addedDate) ? 0 : Convert.ToInt64(bonus[pos].addedDate));

        if (CheckTimer.current.IfTimeLeft(addedTime, bonus[pos].duration))
        {
            bonus[pos].purchased = false;
            bonus[pos].addedDate = string.Empty;
            bonus[pos].timeLeft = string.Empty;
        }
        else
        {
            TimeSpan timeLeft = CheckTimer.current.GetTimeLeft(addedTime, bonus[pos].duration);
            bonus[pos].purchased = true;
            // Whole hours, days included: 26h5m shows "26H 5M".
            bonus[pos].timeLeft = bonus[pos].timeLeftText + " " + ((int)timeLeft.TotalHours).ToString() + "H" + " " + timeLeft.Minutes.ToString() + "M";
        }


    }

    /// <summary>
    /// Re-checks expiry first, so the text is current and is empty once the bonus has run out.
    /// </summary>
    public string GetTimeLeft(int pos)
    {
        CheckExpiredTime(pos);

        return bonus[pos].timeLeft;
    }

    public void RestoreAction()
    {

    }
}
