/*
 * Tracks an enemy's health for pooled reuse. TakeDamage and Kill both end in Death, which pushes
 * the body, fires the death trigger, adds score and, after half a second, resets the body's
 * physics at the origin. OnEnable restores full health and the collider so a reused enemy can be
 * hit again.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
	public int startingHealth = 100;
	public int currentHealth;
	public int scoreValue = 10;

	bool isDead;

	private Rigidbody rgb;
	Vector3 force;
	Vector3 rotforce;
	Vector3 rothitParticles;

	private BoxCollider coll;

	Vector3 eulerAngleVelocity;



	private Animator anim;
	
	
	void Awake()
	{
		coll = GetComponent <BoxCollider>();
		rgb = GetComponentInChildren<Rigidbody>();
		anim = gameObject.GetComponent <Animator> ();
		currentHealth = startingHealth;
		rothitParticles = new Vector3(0,180,0);
		force = new Vector3(0,100,500);
	}
	
	
	void OnEnable ()
	{
		startingHealth = 100;
		currentHealth = startingHealth;
		coll.enabled = true;
		isDead = false;
	}
	
	
	public void TakeDamage (int amount, Vector3 hitPoint)
	{
		// isDead keeps a later hit or Kill from adding score twice.
		if(isDead)
			return;


		AudioManager.current.PlayZombiHitSoundSound ();
		
		// From 100, hits of 40 leave 60, then 20, then -20, which triggers Death.
		currentHealth -= amount;
		
		ObjectPool.current.GetPooledObject(4,3, transform.position, rothitParticles);
		
		
		if(currentHealth <= 0)
		{
			Death(true);
		}		
	}
		
	public void Kill(bool needsound)
	{
		if(isDead)
			return;

		
		currentHealth = 0;

		// needsound controls both the hit sound here and the death sound in Death.
		if(needsound)
			AudioManager.current.PlayZombiHitSoundSound ();

		Death(needsound);
	}
	
	
	
	void Death (bool needsound)
	{
		isDead = true;
		coll.enabled = false;
		if(needsound)
			AudioManager.current.PlayZombiDeathSoundSound ();


		rgb.AddForce(force, ForceMode.Impulse);
		if (anim != null)
		{
			anim.SetTrigger ("death");
		}


		GameManager.current.UpdateScore ();

		Invoke("DisableEnemy", 0.5f);
	}
	
	void DisableEnemy()
	{
		ObjectPool.current.GetPooledObject(4,0, transform.position, Vector3.zero);


		gameObject.transform.position = new Vector3(0, 0, 0);
		rgb.velocity = Vector3.zero;
		rgb.angularVelocity = Vector3.zero;
		rgb.rotation = Quaternion.Euler(0,0,0);

		
		
	} 
}
