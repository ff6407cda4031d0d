/*
 * Moves the camera found by the MainCamera tag, not this object. While following, it damps only z
 * to trail the player, and orientation events from DeviceChange ease the orthographic size toward
 * a portrait or landscape value over two seconds. ZoomCamera switches to perspective and makes
 * LateUpdate orbit the target and face it until Reset or ResetContinue restores orthographic
 * following. Awake must find the camera before Start records its pose.
 */
using UnityEngine;

public class CameraMain : MonoBehaviour
{
	public static CameraMain current;
	public Transform target;
	public Transform follower;
	/// <summary>
	/// Only z of this offset is used, so the follow step keeps the camera 15 units behind the
	/// target on z.
	/// </summary>
	private Vector3 offset = new Vector3(4, 20, -15);
	public float Distance = 20.0f;
	public float DistanceSmooth = 0.05f;
	public float X_Smooth = 0.05f;
	public float Y_Smooth = 0.1f;
	public float height = 35.0f;
	public GameObject red;
	
	private float cameraPortraitSize = 10.4f;
	private float cameraLanscapeSize = 8;
	
	Camera mycam;
	
	float timeTakenDuringLerp = 2f;
	float smoothTime = 0.3f;
	float yVelocity = 0.001f;

	Vector3 newFollowerPosition;

	
	bool cameraCanMove;
	bool cameraZoom;
	
	Vector3 startPos;
	Vector3 posBeforeZoom;
	Quaternion startRot;
	bool changeZoom;
	
	private float _timeStartedLerping;
	private float percentageComplete;
	private float timeSinceStarted;
	
	
	private float startOrtho;
	private float endOrtho;
	private Quaternion zeroRot;
	
	private float rotX;
	
	private float speed = 20.0f;
	
	private float velX;
	private float velY;
	private float velZ;

	private Vector3 desiredPosition = Vector3.zero;
	private Vector3 position = Vector3.zero;

	void OnEnable()
	{
		DeviceChange.OnOrientationChange += MyOrientationChangeCode;
	}

	void OnDisable()
	{
		DeviceChange.OnOrientationChange -= MyOrientationChangeCode;
	}

	void Awake()
	{
		current = this;
		follower = null;
		follower = GameObject.FindGameObjectWithTag("MainCamera").transform;
		mycam = follower.GetComponent<Camera>();
	}

	void Start()
	{
		zeroRot = follower.rotation;
		startPos = follower.position;
		startRot = follower.rotation;
		// This overrides the field initializer, so portrait size is 11.8 at runtime; landscape
		// size takes the Settings value when a Settings instance exists.
		cameraPortraitSize = 11.8f;
		newFollowerPosition = follower.position;
		if(Settings.current!=null)
		{
			cameraLanscapeSize = Settings.cameraLandscapeSize;
		}
	}

	public void SetTarget()
	{
		target = null;
		target = GameObject.FindGameObjectWithTag("Player").transform;
	}

	public void CameraStart()
	{
		MyOrientationChangeCode(DeviceChange.current.GetOrientation());
		cameraCanMove = true;
	}

	public void StopMove()
	{
		cameraCanMove = false;
	}

	public void StartMove()
	{
		cameraCanMove = true;
	}

	void LateUpdate()
	{
		if(changeZoom)
		{
			// Progress is linear. For a change from 8 to 11.8, one second in gives 0.5 and a size
			// of 9.9; at 1 or more the end value is set exactly and the lerp stops.
			timeSinceStarted = Time.time - _timeStartedLerping;
			percentageComplete = timeSinceStarted / timeTakenDuringLerp;
			
			if(percentageComplete >= 1.0f)
			{
				changeZoom = false;
				mycam.orthographicSize = endOrtho;
			}
			else
			{
				mycam.orthographicSize = Mathf.Lerp(startOrtho,endOrtho,percentageComplete);
			}
		}
		if (cameraCanMove && target!=null)
		{
			// Only z is damped; x and y keep the pose stored in Start, so the camera does not move
			// sideways or vertically while following.
			newFollowerPosition.z = Mathf.SmoothDamp (follower.position.z, target.position.z + offset.z, ref yVelocity, smoothTime);

			follower.position = newFollowerPosition;
		}
		else if(cameraZoom)
		{
			AngleCalc();
			CalculateDesiredPosition();

			float posX = Mathf.SmoothDamp(position.x, desiredPosition.x, ref velX, X_Smooth);
			float posY = Mathf.SmoothDamp(position.y, desiredPosition.y, ref velY, Y_Smooth);
			float posZ = Mathf.SmoothDamp(position.z, desiredPosition.z, ref velZ, X_Smooth);  
			position = new Vector3(posX, posY, posZ);
			
			follower.position = position;
			
			follower.LookAt(target);
		}
	}

	/// <summary>
	/// Face-up, face-down and unknown orientations match no case and leave the size unchanged.
	/// </summary>
	void MyOrientationChangeCode(DeviceOrientation orientation)
	{
		switch (orientation)
		{
		case DeviceOrientation.LandscapeLeft:
			LandscapeCamera();
			break;
		case DeviceOrientation.LandscapeRight:
			LandscapeCamera();
			break;
		case DeviceOrientation.Portrait:
			PortraitCamera();
			break;
		case DeviceOrientation.PortraitUpsideDown:
			PortraitCamera();
			break;
		}
	}

	void LandscapeCamera()
	{
		startOrtho = mycam.orthographicSize;

		endOrtho = cameraLanscapeSize;
		
		if(startOrtho == endOrtho)
			return;
		
		_timeStartedLerping = Time.time;
		changeZoom = true;
	}
	
	void PortraitCamera()
	{
		
		startOrtho = mycam.orthographicSize;
		endOrtho = cameraPortraitSize;
		
		if(startOrtho == endOrtho)
			return;
		
		_timeStartedLerping = Time.time;
		changeZoom = true;
	}
	
	/// <summary>
	/// Seeds the damped position from the camera's current spot so the orbit starts there instead
	/// of jumping.
	/// </summary>
	public void ZoomCamera(Vector3 targ)
	{
		Camera.main.orthographic = false;
		cameraCanMove = false;
		position = follower.position;
		cameraZoom = true;
	}

	/// <summary>
	/// Restores the pose captured in Start and resumes following; ResetContinue does the same but
	/// leaves the position where it is.
	/// </summary>
	public void Reset()
	{
		follower.rotation = zeroRot;
		Camera.main.orthographic = true;
		follower.position = startPos;
		follower.rotation = startRot;
		cameraZoom = false;
		MyOrientationChangeCode(DeviceChange.current.GetOrientation());
		cameraCanMove = true;
	}

	public void ResetContinue()
	{
		follower.rotation = zeroRot;
		Camera.main.orthographic = true;
		cameraZoom = false;
		MyOrientationChangeCode(DeviceChange.current.GetOrientation());
		cameraCanMove = true;
	}

	public void ActiveBulletTime()
	{
		red.SetActive(true);
	}
	
	void AngleCalc()
	{
		// The orbit yaw grows by 20 degrees per second and is not reset, so each zoom continues
		// from the last angle.
		rotX += Time.deltaTime * speed;	
	}
	
	void CalculateDesiredPosition()
	{
		desiredPosition = CalculatePosition(height, rotX, Distance);
	}
	
	/// <summary>
	/// Pitch comes from height and yaw from the orbit angle. With pitch 35, yaw 0 and distance 20,
	/// the offset from the target is about (0, 11.5, -16.4).
	/// </summary>
	Vector3 CalculatePosition(float rotationX, float rotationY, float distance)
	{
		Vector3 direction = new Vector3(0, 0, -distance);
		Quaternion rotation = Quaternion.Euler(rotationX, rotationY, 0);
		return target.position + rotation * direction;
	}
}
