/*
 * Component that stores a single public string field, sec, with no behaviour.
 */
using UnityEngine;

public class SectionName : MonoBehaviour
{
    public string sec;
}
