using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public class Options
	{
		public string Language = "English";
		public string ForceLanguage;                   // a forced entry in LanguageManager.forceLanguage, e.g. German
		public string PrefsFolder;
		public bool DeleteSave;
		public string Scene = "Loading";              // or "sec_example", the level designer's example section (SectipnSetup)
		public string DataPath;                        // Application.dataPath (Resources below it); default src/
		public Dictionary<string, object> Engagement;  // the analytics' onGameStart parameters, e.g. checkpointFrequency
		public string ConversionData;                  // attribution JSON handed to AppsFlyerTrackerCallbacks
		public bool RefuseSignIn;
		public string VideoResult = "incentivized_result_complete"; // or incentivized_result_incomplete, failed
	}

	/// <summary>
	/// The engine's part: starts the game from its first scene and runs the typed commands the README lists.
	/// </summary>
	public static class Game
	{
		static readonly StringBuilder output = new StringBuilder();

		public static void Start(Options o)
		{
			StandIn.PrefsFolder = o.PrefsFolder ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile, Environment.SpecialFolderOption.DoNotVerify), ".runner-prefs");
			StandIn.PersistentDataPath = StandIn.PrefsFolder;
			if (o.DataPath != null)
				StandIn.DataPath = o.DataPath;
			else if (!File.Exists(Path.Combine(StandIn.DataPath, "Assembly-CSharp.csproj"))) // not found from here or the build output
				StandIn.DataPath = Path.GetFullPath(typeof(Game).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "SrcFolder").Value);
			StandIn.ResourcesRoot = Path.Combine(StandIn.DataPath, "Resources");
			Directory.CreateDirectory(StandIn.PrefsFolder);
			StandIn.Reset();
			Relaunch();
			Screen.width = 1080;
			Screen.height = 1920;
			Application.systemLanguage = Enum.Parse<SystemLanguage>(o.Language, true);
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Application.version = GlobalVariable.ClientVersion;
			DeltaDNA.DDNA.EngagementAnswer = o.Engagement;
			DeltaDNA.DDNA.Instance.Events.Clear(); // the SDK of a new launch has recorded nothing yet
			AppsFlyer.ConversionData = o.ConversionData;
			GooglePlayGames.PlayGamesPlatform.RefuseSignIn = o.RefuseSignIn;
			Heyzap.HZIncentivizedAd.Result = o.VideoResult;
			UnityEngine.Purchasing.UnityPurchasing.Pay = false;
			StandIn.Log = line => output.AppendLine(line);
			GameScene.DeleteSave = o.DeleteSave;
			GameScene.ForceLanguage = o.ForceLanguage;
			StandIn.RegisterScene("Loading", GameScene.BuildLoading);
			StandIn.RegisterScene("Game", GameScene.BuildGame);
			StandIn.RegisterScene("sec_example", GameScene.BuildExample);
			StandIn.LoadSceneNow(o.Scene);
			// Until the Game scene is loaded and has run its first frame (its Starts).
			for (int i = 0; i < 100 && GameManager.current == null; i++)
				StandIn.Frame();
			StandIn.Frame();
		}

		static Dictionary<FieldInfo, object> launch;

		// The game's statics as a launch finds them: noted at the first start, put back (copied) at the next ones.
		static void Relaunch()
		{
			var clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
			if (launch != null)
			{
				foreach (var (f, v) in launch)
					f.SetValue(null, v == null || v is string || v.GetType().IsValueType ? v : clone.Invoke(v, null));
				return;
			}
			launch = new Dictionary<FieldInfo, object>();
			foreach (var t in typeof(GameManager).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsLiteral && !f.IsInitOnly))
					launch[f] = f.GetValue(null);
			}
		}

		/// <summary>
		/// Runs one console command; returns what it printed and the game's log lines meanwhile.
		/// </summary>
		public static string Run(string line)
		{
			var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string arg = words.Length > 1 ? words[1] : null;
			try
			{
				switch (words.Length == 0 ? "" : words[0])
				{
					case "": break;
					case "show": Show(line.Trim().Length > 4 ? line.Trim().Substring(5) : null); break;
					case "wait": StandIn.Run(Num(arg)); break;
					case "tap": StandIn.Touch(Centre, Centre, 1); break;
					case "swipe":
						float dx = arg == "left" ? -Screen.width / 4f : arg == "right" ? Screen.width / 4f : throw new ArgumentException("swipe left|right");
						StandIn.Touch(Centre, Centre + new Vector2(dx, 0), 5);
						break;
					case "key": StandIn.Key(Enum.Parse<KeyCode>(arg, true)); break;
					case "call": Call(arg, words.Skip(2).ToArray()); break;
					case "focus": StandIn.Focus(bool.Parse(arg)); break;
					case "rotate":
						Screen.width = (int)Num(arg);
						Screen.height = (int)Num(words[2]);
						break;
					case "net":
						Application.internetReachability = arg == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork
							: arg == "off" ? NetworkReachability.NotReachable : throw new ArgumentException("net on|off");
						break;
					case "quit": StandIn.Quit(); break;
					default: throw new ArgumentException("unknown command: " + words[0]);
				}
			}
			catch (Exception e) // a mistyped command; the game's own exceptions are caught by the stand-in or in Call
			{
				output.AppendLine("error: " + e.Message);
			}
			return TakeOutput();
		}

		// What was printed and logged since the last command (the first one gets the start's log lines too).
		public static string TakeOutput()
		{
			string s = output.ToString();
			output.Clear();
			return s;
		}

		static Vector2 Centre => new Vector2(Screen.width / 2f, Screen.height / 2f);

		static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

		// Each active object, indented under its parent, with its Text's text, and the tag and place of the
		// tagged ones and those with a collider; a filter prints the matching objects by their paths.
		static void Show(string filter)
		{
			foreach (var root in StandIn.AllObjects.Where(g => g.transform.parent == null && g.activeSelf).ToList())
				Show(root, 0, "", filter);
		}

		static void Show(GameObject g, int depth, string path, string filter)
		{
			path = path.Length == 0 ? g.name : path + "/" + g.name;
			var text = g.GetComponent<Text>();
			string desc = (text != null && text.text.Length > 0 ? ": " + text.text.Replace("\n", " / ") : "")
				+ (g.tag != "Untagged" ? " [" + g.tag + "]" : "")
				+ (g.tag != "Untagged" || g.GetComponent<Collider>() != null ? " " + g.transform.position : "");
			if (filter == null)
				output.AppendLine(new string(' ', depth * 2) + g.name + desc);
			else if ((path + desc).Contains(filter, StringComparison.OrdinalIgnoreCase))
				output.AppendLine(path + desc);
			foreach (Transform c in g.transform)
				if (c.gameObject.activeSelf)
					Show(c.gameObject, depth + 1, path, filter);
		}

		// What a button or an animation event calls: the method on the active component of that type (or a static one).
		static void Call(string target, string[] args)
		{
			int dot = target?.LastIndexOf('.') ?? -1;
			if (dot < 0)
				throw new ArgumentException("call Type.Method [args]");
			string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
			var type = typeof(GameManager).Assembly.GetTypes().Concat(typeof(StandIn).Assembly.GetTypes()).FirstOrDefault(t => t.Name == typeName)
				?? throw new ArgumentException("no type " + typeName);
			var method = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length)
				?? throw new ArgumentException("no method " + typeName + "." + methodName + " with " + args.Length + " arguments");
			object obj = null;
			if (!method.IsStatic)
				obj = UnityEngine.Object.FindObjectOfType(type) ?? throw new ArgumentException("no active " + typeName);
			var values = method.GetParameters().Select((p, i) => Parse(args[i], p.ParameterType)).ToArray();
			try
			{
				object result = method.Invoke(obj, BindingFlags.DoNotWrapExceptions, null, values, null);
				if (method.ReturnType != typeof(void))
					output.AppendLine("= " + (result is System.Collections.IEnumerable e && !(result is string) ? string.Join(", ", e.Cast<object>()) : result));
			}
			catch (Exception e)
			{
				StandIn.Exceptions.Add(e); // as the engine logs an exception in a click handler
				Debug.LogException(e);
			}
			StandIn.Frame();
		}

		static object Parse(string s, Type t)
		{
			if (t == typeof(string))
				return s;
			if (t == typeof(bool))
				return bool.Parse(s);
			if (t.IsEnum)
				return Enum.Parse(t, s, true);
			return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
		}
	}
}
