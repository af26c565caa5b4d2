// Plain stand-in for Unity's runtime services (Time, Screen, Application, Debug, Input, PlayerPrefs, asset bundles): only what the scripts and a host call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1f;
		public static double timeAsDouble;
		public static float time => (float)timeAsDouble;
	}

	public static class Screen
	{
		public static int width = 1280;
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		WindowsEditor,
		Android
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
	}

	public static class Handheld
	{
		/// <summary>
		/// Only logs "Vibrate" here, unlike Unity, which vibrates the device.
		/// </summary>
		public static void Vibrate() => Debug.Log("Vibrate");
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public class Gyroscope
	{
		public bool enabled;
		public Quaternion attitude = Quaternion.identity;
	}

	public static class Input
	{
		// The fingers on the touchscreen, set by the host.
		public static Touch[] touches = new Touch[0];
		public static bool multiTouchEnabled;
		public static readonly Gyroscope gyro = new Gyroscope();
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		/// <summary>
		/// Always false in this stub, unlike Unity, which reports a mouse button pressed in this
		/// frame.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => false;
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		private static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteKey(string key) => values.Remove(key);
		public static void DeleteAll() => values.Clear();
		/// <summary>
		/// Does nothing, and values live only in memory for the process, unlike Unity, which writes
		/// them to disk.
		/// </summary>
		public static void Save()
		{
		}
	}

	public class TextAsset : Object
	{
		public readonly string text;
		public TextAsset(string text)
		{
			this.text = text;
		}
	}

	public class AssetBundle : Object
	{
	}

	public static class Caching
	{
		public static bool ready = true;
	}

	// No network: the download is done at once, and the bundle is named after the URL's last part.
	public class WWW
	{
		public bool isDone = true;
		public AssetBundle assetBundle;
		public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW { assetBundle = new AssetBundle { name = url.Substring(url.LastIndexOf('/') + 1) } };
	}
}
