/*
 * Walks an enemy in a straight line. SetVariables stores speed, delay and a velocity from the
 * heading; a StartTrigger contact starts the walk after the delay, and a StopTrigger or Player
 * contact halts it. StopWalkEnemy clears all of this, so SetVariables must run again before the
 * next walk.
 */
using UnityEngine;

public class WalkEnemy : MonoBehaviour {

	public Transform enemy;
	public Rigidbody rgb;
	public Animator anim;
	private Vector3 velocity;
	
	public float speed;
	public float startTime;
	bool firstStart = true;
	private bool ifAnimatorExist = true;
	int startSoundType;
	bool started;

	void OnEnable()
	{
		// The sound type is read, and the animator checked, only on the first enable.
		if(firstStart)
		{
			firstStart = false;
			startSoundType = gameObject.GetComponent<Data>().startSound;


			if(anim==null)
			{
				ifAnimatorExist = false;
			}
			if(ifAnimatorExist)
			{
				anim.enabled = true;
				anim.SetBool("idle", true);
			}
			rgb.velocity = Vector3.zero;
		}
		else
		{
			if(ifAnimatorExist)
			{
				anim.SetBool("idle", true);
			}
			rgb.velocity = Vector3.zero;
		}
	}

	void OnDisable()
	{
		StopWalkEnemy();
	}

	void OnTriggerEnter (Collider other) 
	{
		if (other.gameObject.CompareTag ("StopTrigger")) 
		{
			if(ifAnimatorExist)
			{
				anim.SetBool("idle", true);
			}
			rgb.velocity = Vector3.zero;
		}
		if (!started && other.gameObject.CompareTag ("StartTrigger")) 
		{
			started = true;
			// A speed of zero never starts moving, yet started stays set, so later StartTrigger
			// contacts are ignored until a stop.
			if(speed!=0)
			{
				Invoke("SimulateMove", startTime);
			}
		}	
		if (other.gameObject.CompareTag ("Player"))
		{
			StopWalkEnemy();
		}
	}

	void SimulateMove()
	{
		CancelInvoke();
		if(ifAnimatorExist)
		{
			anim.SetBool("idle", false);
		}
		rgb.velocity = velocity;
		PlayStartSound();
	}

	public void SetVariables(float sp, float stTime)
	{
		speed = sp;

		float heading = enemy.eulerAngles.y;
		float x = Mathf.Sin (Mathf.Deg2Rad * heading);
		float z = Mathf.Cos (Mathf.Deg2Rad * heading);
		// Heading 90 with speed 3 gives (3, 0, 0); heading 0 gives (0, 0, 3).
		velocity = new Vector3 (x * sp,0, z * sp);
		startTime = stTime;

	}

	void PlayStartSound()
	{
		if(startSoundType!=0)
		{
			AudioManager.current.PlayStartSound(startSoundType);
		}
	}

	public void StopWalkEnemy()
	{
		CancelInvoke();
		started = false;
		if(ifAnimatorExist && anim.isInitialized)
		{
			anim.SetBool("idle", true);
		}
		velocity = Vector3.zero;
		rgb.velocity = Vector3.zero;
		startTime = 0;
		speed = 0;
	}
}
