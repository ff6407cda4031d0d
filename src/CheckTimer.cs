/*
 * Compares a saved DateTime with the local clock in minutes, through one instance kept across
 * scenes. Check says whether more than targetTime minutes have passed; GetTimeLeft subtracts the
 * elapsed span from the target, and IfTimeLeft is true once that remainder is zero or less.
 */
using UnityEngine;


public class CheckTimer : MonoBehaviour {

    public static CheckTimer current;

    private System.TimeSpan difference;

    private void Awake()
    {
        // The first instance claims current and survives scene loads; any later copy destroys its
        // own object.
        if (current == null)
        {
            current = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public bool Check(System.DateTime lastDate, double targetTime)
    {
        System.DateTime now = System.DateTime.Now;

        difference = now.Subtract(lastDate);
        double mins = difference.TotalMinutes;

        // Strict comparison: at exactly targetTime minutes Check is false while IfTimeLeft is
        // already true.
        if (mins > targetTime)
        {
            return true;
        }

        return false;

    }

    public System.TimeSpan GetDifference(System.DateTime lastDate)
    {
        System.DateTime now = System.DateTime.Now;

        return now.Subtract(lastDate);
    }

    public System.TimeSpan GetTimeLeft(System.DateTime lastDate, double targetTime)
    {
        System.TimeSpan targetDate = System.TimeSpan.FromMinutes(targetTime);
        return targetDate.Subtract(GetDifference(lastDate));
    }

    public bool IfTimeLeft(System.DateTime lastDate, double targetTime)
    {
        System.TimeSpan zero = System.TimeSpan.Zero;
        System.TimeSpan timeLeft = GetTimeLeft(lastDate, targetTime);

        if(timeLeft <= zero)
        {
            return true;
        }

        return false;
    }


}
