/*
 * Decides when to show the rating window by counting game overs against a ladder of thresholds
 * from GlobalVariable.RateUsGameoverCounts. The count, the current threshold index and the rated
 * flag persist in PlayerPrefs. CheckRateTimer counts and spawns the window under content, and
 * RateUs ends it through SaveRateTime, which resets the count and moves to the next threshold.
 */
using UnityEngine;

public class StartRate : MonoBehaviour {

    /// <summary>
    /// Set by every Awake, so the newest instance wins; the object is not kept across scene loads.
    /// </summary>
    public static StartRate current;
    public GameObject rateUs;

    public Transform content;


    int[] rateUsGameoverCounts;
    /// <summary>
    /// Index into rateUsGameoverCounts; it stops at the last entry, which then repeats.
    /// </summary>
    int rateUsGameoverCountsMarker;
    int currentGameoverCounts;

    /// <summary>
    /// Nonzero once the rating link was opened, and it disables any further prompt.
    /// </summary>
    int appIsRated;

    void Awake()
    {
        current = this;
    }

	void Start () {

        rateUsGameoverCounts = GlobalVariable.RateUsGameoverCounts;

        if(PlayerPrefs.HasKey("currentGameoverCounts"))
        {
            currentGameoverCounts = PlayerPrefs.GetInt("currentGameoverCounts");
        }
        else
        {
            currentGameoverCounts = 0;
        }

        if (PlayerPrefs.HasKey("rateUsGameoverCountsMarker"))
        {
            rateUsGameoverCountsMarker = PlayerPrefs.GetInt("rateUsGameoverCountsMarker");
        }
        else
        {
            rateUsGameoverCountsMarker = 0;
        }

        if (PlayerPrefs.HasKey("appIsRated"))
        {
          
            appIsRated = PlayerPrefs.GetInt("appIsRated");
        }
        else
        {
            appIsRated = 0;
        }
	}

    /// <summary>
    /// Any nonzero state marks the app rated. With thresholds {3, 5}, the window shows on the third
    /// game over. After it closes the marker moves to 1, and five more game overs are needed, then
    /// five each time after.
    /// </summary>
    public void SaveRateTime(int state)
    {
        if (state != 0)
        {
            appIsRated = 1;
            PlayerPrefs.SetInt("appIsRated", appIsRated);
            PlayerPrefs.Save();
        }

        currentGameoverCounts = 0;
        if (rateUsGameoverCountsMarker < rateUsGameoverCounts.GetLength(0) - 1)
        {
            rateUsGameoverCountsMarker++;
            PlayerPrefs.SetInt("rateUsGameoverCountsMarker", rateUsGameoverCountsMarker);
        }
        

        PlayerPrefs.SetInt("currentGameoverCounts", currentGameoverCounts);
        PlayerPrefs.Save();

        // Destroys the spawned window and clears the reference, so a repeat call skips this step.
        if (rateUs != null)
        {
            Destroy(rateUs);
            rateUs = null;
            Resources.UnloadAsset(rateUs);
        }
        
    }

    

    /// <summary>
    /// Call once per game over. When the threshold is reached the count is not saved here;
    /// SaveRateTime resets it once the window closes.
    /// </summary>
    public void CheckRateTimer()
    {

        
        if (appIsRated != 0)
        {
            return;
        }

        currentGameoverCounts++;
        // Needs a non-empty threshold array; a fresh install compares against its first entry.
        if (currentGameoverCounts >= rateUsGameoverCounts[rateUsGameoverCountsMarker])
        {
            rateUs = Instantiate(Resources.Load("windows/RateUS")) as GameObject;
            rateUs.transform.SetParent(content, false);
        }
        else
        {
            PlayerPrefs.SetInt("currentGameoverCounts", currentGameoverCounts);
            PlayerPrefs.Save();
        }
    }
}
