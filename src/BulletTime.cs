/*
 * Rotating pickup that spins 130 degrees per second about its Y axis. When a Player- or
 * PlayerRush-tagged collider touches it, it plays the coin sound, moves itself to the world origin
 * and starts bullet time through SlowMotion.current.
 */
using UnityEngine;

public class BulletTime : MonoBehaviour 
{
	private Transform obj;
	
	private float speed = 130f;
	
	private void Start()
	{
		obj = gameObject.GetComponent<Transform>();
	}

	private void Update()
	{
		obj.Rotate (0, speed*Time.deltaTime, 0);
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("PlayerRush"))
		{
			AudioManager.current.PlayCoin();
			obj.position = Vector3.zero;
			SlowMotion.current.ActiveBulletTime();
		}
	}

}
