// Stands in for the device side of the engine: Time (simulated clock), Input (touches and keys set by StandIn),
// Screen, Application, QualitySettings and Debug (lines to StandIn.Log).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup => unscaledTime;
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; private set; }
		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step; unscaledTime += step;
			deltaTime = step * timeScale; time += deltaTime;
		}
		internal static void Reset() { time = deltaTime = unscaledTime = unscaledDeltaTime = 0; timeScale = 1; fixedDeltaTime = 0.02f; frameCount = 0; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, A = 97, D = 100, S = 115, W = 119, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319 }

	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool multiTouchEnabled { get; set; } = true;
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetKey(KeyCode key) => keysDown.Contains(key);
		public static bool GetKeyUp(KeyCode key) => false;
		public static bool GetButtonDown(string buttonName) => false;
		public static bool GetButtonUp(string buttonName) => false;
		public static float GetAxisRaw(string axisName) => axisName == "Horizontal" ? Axis(KeyCode.RightArrow, KeyCode.LeftArrow) : axisName == "Vertical" ? Axis(KeyCode.UpArrow, KeyCode.DownArrow) : 0;
		static float Axis(KeyCode plus, KeyCode minus) => (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0);
		internal static void SetTouch(TouchPhase phase, Vector2 position, Vector2 delta)
		{
			touches.Clear();
			touches.Add(new Touch { fingerId = 0, phase = phase, position = position, deltaPosition = delta });
		}
		internal static void Clear() { touches.Clear(); keysDown.Clear(); }
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public static class Screen
	{
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
		public static float dpi { get; set; } = 420f;
		static ScreenOrientation requested = ScreenOrientation.Portrait;
		// The current orientation follows the size; setting it records what the game asked for.
		public static ScreenOrientation orientation
		{
			get => height > width ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
			set => requested = value;
		}
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static string dataPath => StandIn.DataPath;
		public static string persistentDataPath => StandIn.PersistentDataPath ?? StandIn.PrefsFolder;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string version { get; set; } = "1.0";
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static int targetFrameRate { get; set; } = -1;
		public static void OpenURL(string url) => StandIn.Log("OpenURL: " + url);
		public static void Quit() => StandIn.Log("Application.Quit");
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}

	public static class Debug
	{
		public static void Log(object message) => StandIn.Log(message?.ToString() ?? "Null");
		public static void LogWarning(object message) => StandIn.Log("Warning: " + (message?.ToString() ?? "Null"));
		public static void LogError(object message) => StandIn.Log("Error: " + (message?.ToString() ?? "Null"));
		public static void LogException(Exception exception)
		{
			string at = exception.StackTrace?.Split('\n')[0].Trim();
			StandIn.Log(exception.GetType().Name + ": " + exception.Message + (at != null ? " " + at : ""));
		}
	}
}
