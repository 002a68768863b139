// Stand-in for Unity's player services: input from the run's script, screen, time, application,
// log, resources under src/Assets, PlayerPrefs kept in a JSON file, and WWW as a real HTTP GET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsPlayer, IPhonePlayer, Android }
	public enum SystemLanguage { English, Japanese, Unknown }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape, Home, Menu }
	public enum EventType { Repaint }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static Vector3 s_mouse = new Vector3(-1, -1, 0);
		static bool s_held;
		static bool s_down;
		static bool s_up;
		static bool s_touch;
		static TouchPhase s_phase;
		static List<KeyCode> s_keys = new List<KeyCode>();

		public static Vector3 mousePosition { get { return s_mouse; } }
		/// <summary>
		/// Acceleration is always zero here, while Unity reads the device accelerometer.
		/// </summary>
		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static bool GetMouseButton(int button) { return button == 0 && s_held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_up; }
		public static bool GetKey(KeyCode key) { return s_keys.Contains(key); }
		/// キーは押したフレームだけ押されている
		public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key); }
		/// <summary>
		/// Reports at most one touch, and only when the platform is Android. Unity counts every
		/// finger on any touch device.
		/// </summary>
		public static int touchCount { get { return s_touch && Application.platform == RuntimePlatform.Android ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			Touch t = new Touch();
			t.position = s_mouse;
			t.phase = s_phase;
			return t;
		}

		/// この画面の点 (GUI の座標、左上が原点) を押す
		public static void Press(float x, float y) { Move(x, y); s_held = true; s_down = true; s_touch = true; s_phase = TouchPhase.Began; }
		public static void Move(float x, float y)
		{
			s_mouse = new Vector3(x, Screen.height - y, 0);
			if (s_touch && s_phase != TouchPhase.Began) s_phase = TouchPhase.Moved;
		}
		public static void Release() { s_held = false; s_up = true; s_phase = TouchPhase.Ended; }
		public static void PressKey(KeyCode key) { s_keys.Add(key); }
		/// いまのフレームで押された点 (GUI の座標)
		internal static bool Pressed(out Vector2 point)
		{
			point = new Vector2(s_mouse.x, Screen.height - s_mouse.y);
			return s_down;
		}

		internal static void EndFrame()
		{
			s_down = false;
			s_up = false;
			s_keys.Clear();
			if (s_phase == TouchPhase.Ended) s_touch = false;
			else if (s_touch) s_phase = TouchPhase.Stationary;
		}
		internal static void Clear() { EndFrame(); s_held = false; s_touch = false; s_mouse = new Vector3(-1, -1, 0); }
	}

	public static class Screen
	{
		/// <summary>
		/// Width and height are fixed at 720 by 1280 here, while Unity gives the real screen or
		/// window size.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public static class Time
	{
		public static float time { get { return Host.Time; } }
		public static float realtimeSinceStartup { get { return Host.Time; } }
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; }
		public static RuntimePlatform platform { get { return Host.Platform; } }
		public static SystemLanguage systemLanguage { get { return Host.Language; } }
		public static string dataPath { get { return Path.GetFullPath(Host.AssetsPath); } }

		public static void LoadLevel(string name) { Host.RequestLoad(name); }
		public static void LoadLevel(int index) { Host.RequestLoad(index.ToString()); }
		public static void OpenURL(string url) { Host.Report("url", url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Report("log", message == null ? "Null" : message.ToString()); }
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture) { GUI.DrawTexture(screenRect, texture); }
	}

	public class Event
	{
		/// <summary>
		/// The event type is always Repaint here, while Unity's Event.current changes with each
		/// input and layout event.
		/// </summary>
		public EventType type = EventType.Repaint;
		public static Event current = new Event();
	}

	/// src/Assets の下のすべての Resources フォルダを合わせて読む
	public static class Resources
	{
		static Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

		internal static void Clear() { s_cache.Clear(); }

		public static Object Load(string path)
		{
			Object found;
			if (s_cache.TryGetValue(path, out found)) return found;
			found = null;
			foreach (string dir in Directory.GetDirectories(Host.AssetsPath, "Resources", SearchOption.AllDirectories))
			{
				foreach (string ext in new string[] { ".txt", ".json", ".png", ".wav" })
				{
					string file = Path.Combine(dir, path + ext);
					if (File.Exists(file) && found == null) found = Read(file, ext);
				}
			}
			s_cache[path] = found;
			return found;
		}

		static Object Read(string file, string ext)
		{
			Object o;
			if (ext == ".png")
			{
				Texture2D tex = new Texture2D(0, 0);
				tex.LoadImage(File.ReadAllBytes(file));
				o = tex;
			}
			else if (ext == ".wav")
			{
				byte[] b = File.ReadAllBytes(file);
				int channels = BitConverter.ToInt16(b, 22), rate = BitConverter.ToInt32(b, 24), bits = BitConverter.ToInt16(b, 34);
				o = AudioClip.Create(string.Empty, (b.Length - 44) * 8 / bits / channels, channels, rate, false);
			}
			else
			{
				o = new TextAsset(File.ReadAllText(file));
			}
			o.name = Path.GetFileNameWithoutExtension(file);
			return o;
		}
	}

	/// 端末の保存データ: JSON ファイルに残す
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_values;

		internal static void Load()
		{
			s_values = new Dictionary<string, object>();
			if (Host.PrefsFile == null || !File.Exists(Host.PrefsFile)) return;
			foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(Host.PrefsFile)).RootElement.EnumerateObject())
			{
				if (p.Value.ValueKind == JsonValueKind.String) s_values[p.Name] = p.Value.GetString();
				else if (p.Value.TryGetInt32(out int i)) s_values[p.Name] = i;
				else s_values[p.Name] = (float)p.Value.GetDouble();
			}
		}
		static Dictionary<string, object> Values { get { if (s_values == null) Load(); return s_values; } }
		static string Key(string key) { return key ?? string.Empty; }

		public static bool HasKey(string key) { return Values.ContainsKey(Key(key)); }
		public static int GetInt(string key, int defaultValue = 0) { object v; return Values.TryGetValue(Key(key), out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { Values[Key(key)] = value; }
		public static string GetString(string key, string defaultValue = "") { object v; return Values.TryGetValue(Key(key), out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { Values[Key(key)] = value; }
		public static void DeleteKey(string key) { Values.Remove(Key(key)); }
		public static void Save()
		{
			if (Host.PrefsFile == null) return;
			File.WriteAllText(Host.PrefsFile, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
		}
	}

	/// 本当の HTTP GET。作ったときに読み終える (フレームの時間は実時間と関係ないので)
	public class WWW : IDisposable
	{
		static HttpClient s_client = new HttpClient() { Timeout = TimeSpan.FromSeconds(10) };
		byte[] m_bytes = new byte[0];
		string m_error;

		/// <summary>
		/// The body is read to the end inside the constructor, so isDone is always true. Unity's
		/// WWW downloads in the background and sets isDone only when it finishes.
		/// </summary>
		public WWW(string url)
		{
			Host.Report("www", "GET " + url);
			try { m_bytes = s_client.GetByteArrayAsync(url).Result; }
			catch (Exception e) { m_error = e.GetBaseException().Message; Host.Report("www", "error " + m_error); }
		}

		public bool isDone { get { return true; } }
		public byte[] bytes { get { return m_bytes; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(m_bytes); } }
		public string error { get { return m_error; } }
		public void Dispose() { }
	}
}
