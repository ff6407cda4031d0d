/*
 * Deactivates its own GameObject once the attached ParticleSystem has stopped emitting and has no
 * live particles left.
 */
using UnityEngine;

public class DisablePart : MonoBehaviour {

	private ParticleSystem ps;
	
	public void Start()
	{
		ps = GetComponent<ParticleSystem> ();
	}
	
	public void Update()
	{
		if (ps && !ps.IsAlive())
		{
			gameObject.SetActive(false);
		}
	}
}
