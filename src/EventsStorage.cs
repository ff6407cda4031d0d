using UnityEngine;

/// <summary>
/// Serializable, so entries can be edited in inspector lists.
/// </summary>
[System.Serializable]
public class EventsStorage {

	public GameObject eventElement;
	public int priority1;
	public int priority2;
}
