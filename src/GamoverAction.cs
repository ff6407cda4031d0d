/*
 * On the first Player trigger contact, it halts a WalkEnemy on the same object and fires the catch
 * animation; OnDisable clears the flag for reuse.
 */
using UnityEngine;

public class GamoverAction : MonoBehaviour {

	private bool collided;
	private Animator anim;
	
	void Awake(){
		anim = gameObject.GetComponent <Animator> ();	
	}

	void OnDisable()
	{
		collided = false;
	}
	
	public void ActiveEnemyGamoverAction()
	{
		if(gameObject.GetComponent<WalkEnemy>()!=null)
		{
			gameObject.GetComponent<WalkEnemy>().StopWalkEnemy();
		}
		anim.SetTrigger ("catch");
	}

	void OnTriggerEnter (Collider other) 
	{
		if (collided)
			return;
		
		if (other.gameObject.CompareTag ("Player"))
		{
			collided = true;
			ActiveEnemyGamoverAction();
		}
	}
}
