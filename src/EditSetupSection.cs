using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A section being exported by SectipnSetup: its start object, its length along z, and the elements
/// and enemies it holds.
/// </summary>
[System.Serializable]
public class EditSetupSection {
	public GameObject obj;
	public float zOffset;
	public List<EditBgElements> bgElements = new List<EditBgElements>();
	public List<EditEnemy> editEnemy = new List<EditEnemy>();
}
