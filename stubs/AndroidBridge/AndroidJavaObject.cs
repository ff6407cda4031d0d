// Stands in for the engine's Android bridge (AndroidJavaClass, AndroidJavaObject): no device here; it answers only the
// advertising-id chain (UnityPlayer.currentActivity, AdvertisingIdClient.getAdvertisingIdInfo, Info.getId) with an id
// made once for this install and kept in PlayerPrefs.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		const string AdvertisingIdClient = "com.google.android.gms.ads.identifier.AdvertisingIdClient";
		const string AdvertisingIdKey = "AndroidBridge.advertisingId";
		readonly string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName); }
		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName); }
		public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName); }

		T Answer<T>(string member)
		{
			switch (className + "." + member)
			{
				case "com.unity3d.player.UnityPlayer.currentActivity":
					return (T)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
				case AdvertisingIdClient + ".getAdvertisingIdInfo":
					return (T)(object)new AndroidJavaObject(AdvertisingIdClient + "$Info");
				case AdvertisingIdClient + "$Info.getId":
					if (!PlayerPrefs.HasKey(AdvertisingIdKey))
					{
						PlayerPrefs.SetString(AdvertisingIdKey, Guid.NewGuid().ToString());
						PlayerPrefs.Save();
					}
					return (T)(object)PlayerPrefs.GetString(AdvertisingIdKey);
			}
			throw new NotSupportedException("No Android device here: " + className + "." + member);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
