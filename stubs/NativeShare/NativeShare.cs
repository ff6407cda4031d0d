// Stands in for the NativeShare plugin: no share sheet here, so it prints what it would share.
using UnityEngine;

public class NativeShare : MonoBehaviour
{
	public void ShareScreenshotWithText(string text, string screenshotPath)
	{
		Debug.Log("NativeShare: share \"" + text + "\" with " + screenshotPath);
	}
}
