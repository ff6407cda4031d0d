/*
 * Pairs an item type number with its position, both serialized ints.
 */
using UnityEngine;

[System.Serializable]
public class ShopItems {
	public int type;
	public int pos;
}
