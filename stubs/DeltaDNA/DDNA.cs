// Stands in for the deltaDNA analytics SDK: records events, Upload prints and clears them, engagements answer from a setting.
// Setting: DDNA.EngagementAnswer (Dictionary<string, object>): the "parameters" every engagement answers with; null answers none.
// Kept: DDNA.Instance.Events (the recorded events not yet uploaded).
using System;
using System.Collections.Generic;
using System.Linq;

namespace DeltaDNA
{
	public class DDNA
	{
		public static Dictionary<string, object> EngagementAnswer;
		public static DDNA Instance { get; } = new DDNA();

		public string ClientVersion { get; set; }
		public Settings Settings { get; } = new Settings();
		public readonly List<GameEvent> Events = new List<GameEvent>();

		/// <summary>
		/// The key and both URLs are ignored in this stub, while the deltaDNA SDK uses them to
		/// reach its Collect and Engage services.
		/// </summary>
		public void StartSDK(string envKey, string collectURL, string engageURL)
		{
			if (Settings.OnInitSendGameStartedEvent)
				RecordEvent("gameStarted");
		}

		public void RecordEvent(GameEvent gameEvent) { Events.Add(gameEvent); }

		public void RecordEvent(string eventName) { RecordEvent(new GameEvent(eventName)); }

		public void Upload()
		{
			foreach (GameEvent e in Events)
				UnityEngine.Debug.Log("DeltaDNA upload: " + e);
			Events.Clear();
		}

		/// <summary>
		/// Answers at once with no request, while the deltaDNA SDK asks its Engage service about
		/// the decision point.
		/// </summary>
		public void RequestEngagement(Engagement engagement, Action<Dictionary<string, object>> callback)
		{
			var response = new Dictionary<string, object>();
			if (EngagementAnswer != null)
				response["parameters"] = new Dictionary<string, object>(EngagementAnswer);
			callback(response);
		}
	}

	public class Settings
	{
		public bool OnInitSendGameStartedEvent = true;
	}

	public class Engagement
	{
		public Engagement(string decisionPoint) { }
	}

	public class GameEvent
	{
		public readonly string Name;
		public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();
		public GameEvent(string name) { Name = name; }

		public GameEvent AddParam(string key, object value)
		{
			Parameters[key] = value;
			return this;
		}

		public override string ToString()
		{
			return Name + " {" + string.Join(", ", Parameters.Select(p => p.Key + ": " + p.Value)) + "}";
		}
	}

	public class Product
	{
		readonly List<string> parts = new List<string>();

		public Product AddItem(string name, string type, int amount)
		{
			parts.Add("item " + name + " (" + type + ") x" + amount);
			return this;
		}

		public Product SetRealCurrency(string type, int amount)
		{
			parts.Add("real currency " + type + " " + amount);
			return this;
		}

		public override string ToString() { return "[" + string.Join("; ", parts) + "]"; }
	}

	public class PopupEventArgs : EventArgs { }
}
