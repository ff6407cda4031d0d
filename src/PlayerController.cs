using UnityEngine;

/// <summary>
/// The runner. This object carries the "Player" tag and the collider and runs forward along z; the
/// character model is its child. Three lanes sit laneWidth apart around the start x, and a swipe
/// moves one lane. An enemy ends the run, the finish completes the level, and a rush is a timed
/// faster run under the tag "PlayerRush".
/// </summary>
public class PlayerController : MonoBehaviour {

	public static PlayerController current;

	public float speed = 8f; //скорость бега
	public float rushSpeed = 16f;
	public float rushTime = 3f;
	public float laneWidth = 2f;
	public float laneChangeSpeed = 20f;

	public bool isDead;
	public bool gamover = true; //уровень пройден (и до первого забега: меню не ставит паузу)

	GameObject model;
	Animator anim;
	Vector3 startPos;
	int lane; // -1 левая, 0 средняя, 1 правая
	bool run;
	bool rush;
	float rushEnd;

	void Awake() {
		current = this;
		startPos = transform.position;
		gameObject.tag = "Player";
	}

	/// <summary>
	/// Replaces the model with the selected character, or the rented one while a rent runs, and
	/// points the camera and the destroyer at the runner.
	/// </summary>
	public void Create() {
		if (model != null) {
			Destroy (model);
		}

		string path;
		if (Characters.current.GetIfrentedCharacterExist ()) {
			path = Characters.current.GetRentedCharToInstantiate ();
		} else {
			path = Characters.current.GetCharToInstantiate ();
		}

		model = Instantiate (Resources.Load (path)) as GameObject;
		model.transform.SetParent (transform);
		model.transform.localPosition = Vector3.zero;
		model.transform.localRotation = Quaternion.identity;
		anim = model.GetComponent<Animator> ();

		CameraMain.current.SetTarget ();
		Destroyer.current.SetTarget ();
	}

	/// <summary>
	/// A new run starts back at the start in the middle lane with the start score; a continue goes on
	/// from where the player fell.
	/// </summary>
	public void Reset(bool continueRun) {
		isDead = false;
		gamover = false;
		rush = false;
		gameObject.tag = "Player";

		if (!continueRun) {
			lane = 0;
			transform.position = startPos;
			GameManager.current.ResetScore ();
			Tutorial.current.Reset ();
		}
		run = true;
	}

	/// <summary>
	/// After a completed level the run goes on from the finish and the camera leaves its orbit.
	/// </summary>
	public void GamoverFlagFalse() {
		gamover = false;
		run = true;
		CameraMain.current.ResetContinue ();
	}

	public float GetPlayerZPosition() {
		return transform.position.z;
	}

	public void PlayerMoveLeft() {
		Move (-1, "left");
	}

	public void PlayerMoveRight() {
		Move (1, "right");
	}

	void Move(int dir, string trigger) {
		if (!run || Mathf.Abs (lane + dir) > 1) {
			return;
		}
		lane += dir;
		AudioManager.current.PlaySwipeSound ();
		if (anim != null) {
			anim.SetTrigger (trigger);
		}
	}

	/// <summary>
	/// A second pickup during a rush extends it.
	/// </summary>
	public void ActivateRush() {
		if (!run) {
			return;
		}
		if (!rush) {
			rush = true;
			gameObject.tag = "PlayerRush";
			AudioManager.current.PlayDoubleSpeedInSound ();
		}
		rushEnd = Time.time + rushTime;
	}

	void StopRush() {
		if (!rush) {
			return;
		}
		rush = false;
		gameObject.tag = "Player";
		AudioManager.current.PlayDoubleSpeedOutSound ();
	}

	void Update() {
		if (!run) {
			return;
		}

		if (rush && Time.time >= rushEnd) {
			StopRush ();
		}

		Vector3 pos = transform.position;
		pos.z += (rush ? rushSpeed : speed) * Time.deltaTime;
		pos.x = Mathf.MoveTowards (pos.x, startPos.x + lane * laneWidth, laneChangeSpeed * Time.deltaTime);
		transform.position = pos;
	}

	void OnTriggerEnter(Collider other) {
		if (isDead || gamover) {
			return;
		}

		GameObject obj = other.gameObject;

		if (obj.CompareTag ("Enemy") || obj.CompareTag ("EnemyLive")) {
			// A rush runs through enemies.
			if (rush || GameManager.current.disablePlayerCollision) {
				return;
			}
			isDead = true;
			run = false;
			GameManager.current.GameOver ();
		} else if (obj.CompareTag ("FinishTrigger")) {
			gamover = true;
			run = false;
			StopRush ();
			CameraMain.current.ZoomCamera (transform.position);
			GameManager.current.LevelComplete ();
		} else if (obj.CompareTag ("TutorialTrigger")) {
			Tutorial.current.ShowNextHint ();
		}
	}
}
