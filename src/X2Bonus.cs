using UnityEngine;

/// <summary>
/// Has no behaviour; only its type is present.
/// </summary>
public class X2Bonus : MonoBehaviour {
	public X2Bonus()
	{

		
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
