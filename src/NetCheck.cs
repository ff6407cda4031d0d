/*
 * Reports true for any reachability other than NotReachable, which reflects the network type and
 * not a working connection.
 */
using UnityEngine;

public class NetCheck : MonoBehaviour {

    public static bool InternetExist()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
