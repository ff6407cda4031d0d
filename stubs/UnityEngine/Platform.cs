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
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get; set; } = 1f;
		internal static void Advance(float step)
		{
			realtimeSinceStartup += step;
			deltaTime = step * timeScale; time += deltaTime;
		}
		internal static void Reset() { time = deltaTime = realtimeSinceStartup = 0; timeScale = 1; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { None = 0, Escape = 27, RightArrow = 275, LeftArrow = 276 }

	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool multiTouchEnabled { get; set; } = true;
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetButtonDown(string buttonName) => false;
		public static bool GetButtonUp(string buttonName) => false;
		public static float GetAxisRaw(string axisName) => axisName != "Horizontal" ? 0 : (GetKeyDown(KeyCode.RightArrow) ? 1 : 0) - (GetKeyDown(KeyCode.LeftArrow) ? 1 : 0);
		internal static void SetTouch(TouchPhase phase, Vector2 position)
		{
			touches.Clear();
			touches.Add(new Touch { phase = phase, position = position });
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
		// The orientation follows the size; what the game asks for does not turn the device.
		public static ScreenOrientation orientation
		{
			get => height > width ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
			set { }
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

	public static class Application
	{
		public static string dataPath => StandIn.DataPath;
		public static string persistentDataPath => StandIn.PersistentDataPath ?? StandIn.PrefsFolder;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string version { get; set; } = "1.0";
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
