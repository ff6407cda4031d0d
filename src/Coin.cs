/*
 * Rotating coin that spins 130 degrees per second. When a Player- or PlayerRush-tagged collider
 * touches it, it plays the coin sound, adds one coin through GameManager and moves itself to the
 * world origin instead of being destroyed.
 */
using UnityEngine;

public class Coin : MonoBehaviour 
{
	private Transform coin;
	
	private float speed = 130f;
	
	private void Start()
	{
		coin = gameObject.GetComponent<Transform>();
	}

	private void Update()
	{
		coin.Rotate (0, speed*Time.deltaTime, 0);
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("PlayerRush"))
		{
			AudioManager.current.PlayCoin();
			GameManager.current.IncCoins(1);
			coin.position = Vector3.zero;
		}
	}

}
