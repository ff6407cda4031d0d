/*
 * Rotating weapon pickup that passes its weapon number to PlayerShooting.current when touched,
 * then moves itself to the world origin. It passes true for a Player-tagged collider and false for
 * a PlayerRush-tagged one.
 */
using UnityEngine;

public class Weapon : MonoBehaviour 
{
	private Transform weapon;
	private int weaponNumber;
	private float speed = 130f;
	
	private void Start()
	{
		weapon = gameObject.GetComponent<Transform>();
		// Takes the first character of the object's name, so a name such as 3Pistol gives 3. A
		// name starting with a non-digit makes int.Parse throw, and an empty name makes Substring
		// throw.
		weaponNumber = int.Parse (gameObject.name.Substring (0, 1));
	}

	private void Update()
	{
		weapon.Rotate (0, speed * Time.deltaTime, 0);
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Player"))
		{
			AudioManager.current.PlayWeapon();
			PlayerShooting.current.AddWeapon (weaponNumber, true);
			weapon.position = Vector3.zero;
		}

		if (other.gameObject.CompareTag("PlayerRush"))
		{
			AudioManager.current.PlayWeapon();
			PlayerShooting.current.AddWeapon (weaponNumber, false);
			weapon.position = Vector3.zero;
		}
	}
}
