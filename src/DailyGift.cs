/*
 * Like BoxGift: restarts the gift idle animation on enable and hands Deactivate to FreeGift.
 */
using UnityEngine;

public class DailyGift : MonoBehaviour {
	public Animator anim;

	void OnEnable()
	{
		anim.Play ("free_gift_idle",-1,0);
	}

	public void Deactivate()
	{
		FreeGift.current.Deactivate ();
	}
}
