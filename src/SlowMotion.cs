using UnityEngine;

/// <summary>
/// Bullet time: slows Time.timeScale for duration (scaled seconds) with the red overlay of
/// CameraMain; a second pickup starts the time again.
/// </summary>
public class SlowMotion : MonoBehaviour {

	public static SlowMotion current;

	public float slowTimeScale = 0.5f;
	public float duration = 2f;

	bool active;
	float endTime;

	void Awake() {
		current = this;
	}

	public void ActiveBulletTime() {
		if (!active) {
			active = true;
			AudioManager.current.PlaySlowMoInSound ();
			CameraMain.current.ActiveBulletTime ();
		}
		Time.timeScale = slowTimeScale;
		endTime = Time.time + duration;
	}

	public void StopBulletTime() {
		if (!active) {
			return;
		}
		active = false;
		Time.timeScale = 1;
		CameraMain.current.red.SetActive (false);
		AudioManager.current.PlaySlowMoOutSound ();
	}

	void Update() {
		if (active && Time.time >= endTime) {
			StopBulletTime ();
		}
	}
}
