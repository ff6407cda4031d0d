using UnityEngine;

/// <summary>
/// One exported enemy: as an element, plus the walk start time and speed from its Data.
/// </summary>
[System.Serializable]
public class EditEnemy {
	public int type;
	public int sprite;
	public Vector3 offset;
	public Vector3 rotation;
	public float time;
	public float speed;
}
