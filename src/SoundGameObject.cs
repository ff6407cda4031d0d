/*
 * Plays its clip through AudioManager, delay seconds after a StartTrigger-tagged collider enters
 * its trigger.
 */
using UnityEngine;

public class SoundGameObject : MonoBehaviour
{
	public float delay;
	public AudioClip au;
	
	private void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.CompareTag ("StartTrigger"))
		{
			Invoke ("Play", delay);
		}
		
	}
	
	private void Play ()
	{
		// Cancels every pending Play, so several trigger entries before the first one fires give a
		// single sound.
		CancelInvoke();
		AudioManager.current.PlayReferenceSound (au);
	}
}
