using UnityEngine;

/// <summary>
/// The runner's automatic gun. While firing it hits the nearest live enemy ahead in range at the
/// weapon's fire rate. weapons[0] is the starting gun with endless bullets; a picked weapon (its
/// number is the index) lasts for its bullets, shown on the ammo counter, then the first comes back.
/// </summary>
public class PlayerShooting : MonoBehaviour {

	public static PlayerShooting current;

	public WeaponObject[] weapons;
	public AudioSource gunAudio;
	public float aimWidth = 1.5f; //половина ширины прицела по x

	int currentWeapon;
	int bullets;
	bool fire;
	float nextFire;

	void Awake() {
		// AudioManager sets the gun volume from its own Awake, so this one has to wake first.
		current = this;
	}

	public void StartFire() {
		fire = true;
		nextFire = Time.time;
	}

	public void StopFire() {
		fire = false;
	}

	public void Reset() {
		fire = false;
		currentWeapon = 0;
		bullets = 0;
	}

	/// <summary>
	/// fireNow is false for a pickup during a rush: the weapon is taken, but it keeps to its rate
	/// instead of firing at once.
	/// </summary>
	public void AddWeapon(int weaponNumber, bool fireNow) {
		if (weaponNumber < 1 || weaponNumber >= weapons.Length) {
			return;
		}
		currentWeapon = weaponNumber;
		bullets = weapons[weaponNumber].bullets;
		GuiManager.current.ActivateAmmoGui ();
		GuiManager.current.SetAmmoText (bullets);
		if (fireNow) {
			nextFire = Time.time;
		}
	}

	public void SetGunAudioVolume(float val) {
		gunAudio.volume = val;
	}

	void Update() {
		if (!fire || weapons.Length == 0 || Time.time < nextFire) {
			return;
		}
		if (PlayerController.current.isDead || PlayerController.current.gamover) {
			return;
		}

		WeaponObject weapon = weapons[currentWeapon];
		EnemyHealth target = FindTarget (weapon.range);
		if (target == null) {
			return;
		}

		nextFire = Time.time + weapon.fireRate;
		gunAudio.Play ();
		target.TakeDamage (weapon.damage, target.transform.position);

		if (currentWeapon > 0) {
			bullets--;
			GuiManager.current.SetAmmoText (bullets);
			if (bullets <= 0) {
				currentWeapon = 0;
				GuiManager.current.DeactivateAmmoGui ();
			}
		}
	}

	/// <summary>
	/// Live enemies are the active "EnemyLive" objects with health left; the nearest one in front of
	/// the player within range and aimWidth of its x is taken.
	/// </summary>
	EnemyHealth FindTarget(float range) {
		Vector3 pos = PlayerController.current.transform.position;
		EnemyHealth nearest = null;
		float best = range;

		foreach (GameObject obj in GameObject.FindGameObjectsWithTag ("EnemyLive")) {
			if (!obj.activeInHierarchy) {
				continue;
			}
			float dist = obj.transform.position.z - pos.z;
			if (dist < 0 || dist > best || Mathf.Abs (obj.transform.position.x - pos.x) > aimWidth) {
				continue;
			}
			EnemyHealth health = obj.GetComponent<EnemyHealth> ();
			if (health != null && health.currentHealth > 0) {
				nearest = health;
				best = dist;
			}
		}
		return nearest;
	}
}
