using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One sector of an exported section: its position, the z range (x from, y to) whose objects it
/// takes, and those objects with offsets from pos.
/// </summary>
[System.Serializable]
public class StartSections {
	public Vector3 pos;
	public Vector2 range;
	public List<EditBgElements> bgElements = new List<EditBgElements>();
	public List<EditEnemy> editEnemy = new List<EditEnemy>();
}
