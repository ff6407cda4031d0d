/*
 * Serializable counter made of a current index, a max and a suffle flag, so Unity can show and
 * store it in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class SoundHelper
{
	public int max;
	public int current;
	public bool suffle;
}
