using UnityEngine;

/// <summary>
/// One exported element: pool type and sprite from its Data, offset and euler rotation.
/// </summary>
[System.Serializable]
public class EditBgElements {
	public int type;
	public int sprite;
	public Vector3 offset;
	public Vector3 rotation;
}
