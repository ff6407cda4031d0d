/*
 * Keeps the follower 30 units behind the target on z while moving is allowed; Reset returns it to
 * its Start position.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour
{
	public static Destroyer current;
	public Transform target;
	public Transform follower;
	private Vector3 offset = new Vector3 (0.0f, 0.0f, -30.0f);
	Vector3 newPos;
	Vector3 startPos;


	bool canMove;

	void Awake()
	{
		current = this;
	}

	void Start()
	{
		startPos = follower.position;
		canMove = true;
	}

	public void SetTarget()
	{
		target = null;
		target = GameObject.FindGameObjectWithTag("Player").transform;
	}



	public void StopMove()
	{
		canMove = false;
	}
	
	public void StartMove()
	{
		canMove = true;
	}
	
	void LateUpdate()
	{
		if(canMove && target != null)
		{
			newPos = follower.position;
			// Mathf.Lerp clamps t to 1, so a t of 5 puts z exactly at target z minus 30 each frame
			// with no easing.
			newPos.z = Mathf.Lerp(follower.position.z, target.position.z + offset.z, 5);
			follower.position = newPos;
		}
	}

	public void Reset()
	{
		follower.position = startPos;
	}
}
