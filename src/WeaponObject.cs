/*
 * Stores one weapon's tunable stats as a ScriptableObject asset: cost, damage, ammo, fire rate,
 * range, scatter and colour.
 */
using UnityEngine;

[System.Serializable]
public class WeaponObject : ScriptableObject {
	public string weaponName = "Weapon Name Here",description;
	public int cost = 50, damage = 10,bullets = 100;
	public float fireRate = 0.5f,range = 100.0f;
	public Vector2 rangeWidth = new Vector2(0.1f,0.1f);
	public Vector3 fireScatter = new Vector3(0,0,1.0f);
	public Color color = Color.yellow;
}
