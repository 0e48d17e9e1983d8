// Stand-in for the rest of the Unity engine API that the scripts use, the sign-in service behind
// Social, and the Android device (AndroidJavaClass prints the Java calls it is given).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.UI { }

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)Math.PI / 180;
		public const float Rad2Deg = 180 / (float)Math.PI;
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public static class Application
	{
		public static void LoadLevel(string name) => Engine.Load(name);
	}

	/// <summary>
	/// Saved as key=value lines in PlayerPrefs.txt in the working folder, read at first use and
	/// written on each change.
	/// </summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> saved;

		static Dictionary<string, string> Values => saved ??= !File.Exists(FileName) ? new Dictionary<string, string>() :
			File.ReadAllLines(FileName).Where(l => l.Contains('=')).ToDictionary(l => l.Split('=')[0].Trim(), l => l.Substring(l.IndexOf('=') + 1).Trim());

		/// <summary>
		/// Each Set here rewrites the whole file at once, while Unity keeps changes in memory until
		/// Save is called or the application quits.
		/// </summary>
		static void Set(string key, IConvertible value)
		{
			Values[key] = value.ToString(CultureInfo.InvariantCulture);
			Save();
		}

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static int GetInt(string key, int defaultValue = 0) => HasKey(key) ? int.Parse(Values[key]) : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => HasKey(key) ? float.Parse(Values[key], CultureInfo.InvariantCulture) : defaultValue;
		public static string GetString(string key, string defaultValue = "") => HasKey(key) ? Values[key] : defaultValue;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}
	}

	public class TextMesh : Component { public string text = ""; }
	public class Renderer : Component { public bool enabled = true; }
	public class Collider : Component { public bool enabled = true; }
	public class ParticleEmitter : Component { public bool emit; }

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// isPlaying stays true until Stop, while in Unity it turns false once the clip ends.
		/// </summary>
		public bool isPlaying { get; private set; }
		public void Play() => Debug.Log("AudioSource: playing " + (isPlaying = true));
		public void Stop() => Debug.Log("AudioSource: playing " + (isPlaying = false));
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForFixedUpdate { }
	public class SerializeField : Attribute { }
	public class UnityException : Exception { }

	/// <summary>
	/// The sign-in service: signing in always succeeds; the views print what was reported.
	/// </summary>
	public static class Social
	{
		static List<string> scores = new List<string>(), achievements = new List<string>();
		public static ILocalUser localUser { get; private set; } = new LocalUser();

		internal static void Reset()
		{
			localUser = new LocalUser();
			scores.Clear();
			achievements.Clear();
		}

		public static void ReportScore(long score, string board, Action<bool> callback) => Report(scores, board + ": " + score, callback);
		public static void ReportProgress(string id, double percent, Action<bool> callback) => Report(achievements, id + ": " + percent + "%", callback);
		public static void ShowLeaderboardUI() => Debug.Log("Social: leaderboard [" + string.Join(", ", scores) + "]");
		public static void ShowAchievementsUI() => Debug.Log("Social: achievements [" + string.Join(", ", achievements) + "]");

		static void Report(List<string> list, string entry, Action<bool> callback)
		{
			Debug.Log("Social: reported " + entry);
			list.Add(entry);
			callback(localUser.authenticated);
		}
	}

	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			Debug.Log("Social: signed in");
			callback(authenticated = true);
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		protected string javaClass;
		public AndroidJavaObject(string className) { javaClass = className; }
		/// <summary>
		/// Instead of reading a Java static field as Unity does, this builds a new T from the
		/// dotted field name, so T needs a constructor that takes one string.
		/// </summary>
		public T GetStatic<T>(string field) => (T)Activator.CreateInstance(typeof(T), javaClass + "." + field);
		public void CallStatic(string method, params object[] args) => Debug.Log("Android: " + javaClass + "." + method + "(" + string.Join(", ", args) + ")");
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class AndroidJNI
	{
		/// <summary>
		/// Always returns 0, Unity's success value, without attaching any thread.
		/// </summary>
		public static int AttachCurrentThread() => 0;
	}
}
