/*
 * Holds a price Text and a label Text, serializable so both can be assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class DailyRewardRaw{
  
	public Text price;
	public Text label;

}
