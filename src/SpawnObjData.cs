/*
 * Holds a per-object z offset value, with no behaviour of its own.
 */
using UnityEngine;

public class SpawnObjData : MonoBehaviour
{
    public float zOffset;
}
