// Stand-in for the Unity player loop. Unity itself can't be had: this runs the scene's frames for the
// program that does Unity's part (example/), which builds each scene and feeds it input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// 画面の一行: GUI の呼び出しが描いたもの
		public class Drawn
		{
			public string kind;
			public string text;
			public string texture;
			public Rect rect;

			public override string ToString()
			{
				string s = kind;
				if (text != null) s += " \"" + text.Replace("\n", "\\n") + "\"";
				if (texture != null) s += " [" + texture + "]";
				return s + " " + rect;
			}
		}

		public static List<GameObject> Objects = new List<GameObject>();
		public static int Frame;
		public static float Time;
		public static RuntimePlatform Platform = RuntimePlatform.WindowsPlayer;
		public static SystemLanguage Language = SystemLanguage.Japanese;
		public static string IntentUri;
		public static string AssetsPath = "src/Assets";
		public static string PrefsFile;
		/// シーン名から Unity のシーンを組み立てる (見つからなければ false)
		public static Func<string, bool> SceneBuilder;
		/// 表示する行: (種類, 内容)
		public static Action<string, string> Output = (kind, text) => Console.WriteLine(Frame + " " + kind + ": " + text);
		public static List<Drawn> Screen = new List<Drawn>();
		public static string Typed;

		static List<Component> s_components = new List<Component>();
		static int s_order;
		static int s_defer;
		static List<Component> s_deferred = new List<Component>();
		static List<Coroutine> s_coroutines = new List<Coroutine>();
		static List<KeyValuePair<float, Object>> s_destroy = new List<KeyValuePair<float, Object>>();
		static string s_load;
		static bool s_prefab;
		static Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

		public static void Report(string kind, string text) { Output(kind, text); }

		/// 状態をすべて捨てる (テスト用)
		public static void Reset()
		{
			Objects.Clear(); s_components.Clear(); s_coroutines.Clear(); s_destroy.Clear(); s_deferred.Clear();
			Screen.Clear();
			Frame = 0; Time = 0; s_order = 0; s_defer = 0; s_load = null; Typed = null;
			Input.Clear();
			GUI.Reset();
			Resources.Clear();
			PlayerPrefs.Load();
		}

		/// プレハブ: シーンに置かれず、Instantiate されるまで動かない物
		public static GameObject Prefab(string name, params Type[] components)
		{
			s_prefab = true;
			try { return new GameObject(name, components); }
			finally { s_prefab = false; }
		}

		internal static void Register(GameObject go)
		{
			go.m_inScene = !s_prefab;
			if (go.m_inScene) Objects.Add(go);
		}

		internal static void Added(Component c)
		{
			c.m_order = ++s_order;
			s_components.Add(c);
			if (!c.gameObject.m_inScene || !c.gameObject.activeInHierarchy) return;
			if (s_defer > 0) s_deferred.Add(c);
			else Awake(c);
		}

		internal static void Activated(GameObject go)
		{
			if (!go.m_inScene || !go.activeInHierarchy) return;
			foreach (Component c in go.m_components.ToArray())
			{
				if (!c.m_awoken) Awake(c);
				else Send(c, "OnEnable");
			}
			foreach (Transform t in go.transform.m_children.ToArray()) Activated(t.gameObject);
		}

		static void Awake(Component c)
		{
			if (c.m_awoken || c.m_destroyed) return;
			c.m_awoken = true;
			Send(c, "Awake");
			Send(c, "OnEnable");
		}

		/// 組み立ての間は Awake を待たせる (エディタの値が入ってから呼ぶ)
		public static void BeginBuild() { s_defer++; }
		public static void EndBuild()
		{
			if (--s_defer > 0) return;
			List<Component> list = new List<Component>(s_deferred);
			s_deferred.Clear();
			foreach (Component c in list) if (c.gameObject.activeInHierarchy) Awake(c);
		}

		/// シーンを作る: いまのシーンの物を消し、example に組み立てさせる
		public static bool LoadScene(string name)
		{
			foreach (GameObject go in Objects.ToArray())
			{
				if (!IsKept(go)) DestroyNow(go);
			}
			Report("scene", name);
			BeginBuild();
			bool found;
			try { found = SceneBuilder != null && SceneBuilder(name); }
			finally { EndBuild(); }
			if (!found) Report("scene", "'" + name + "' is not part of this code");
			return found;
		}
		internal static void RequestLoad(string name) { s_load = name; }

		static bool IsKept(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parent) if (t.gameObject.m_keep) return true;
			return false;
		}

		/// 一フレーム進める
		public static void Step()
		{
			Frame++;
			Time = Frame / 30f;
			// FixedUpdate runs exactly once per frame, and time moves a fixed 1/30 s per frame.
			// Unity steps time by the real frame length and runs FixedUpdate zero or more times
			// per frame.
			Phase("FixedUpdate");
			Phase("Update");
			RunCoroutines();
			DestroyDue();
			Screen.Clear();
			DrawRenderers();
			// OnGUI is called once per component per frame. Unity calls it several times a frame,
			// once for each event such as layout, repaint and input.
			Phase("OnGUI");
			DrawGUITextures();
			if (s_load != null)
			{
				string name = s_load;
				s_load = null;
				LoadScene(name);
			}
			Input.EndFrame();
			Typed = null;
		}

		// 3D の物: メインカメラに映るレンダラーを、画面の点で
		static void DrawRenderers()
		{
			Camera cam = Camera.main;
			if (cam == null) return;
			foreach (Component c in s_components)
			{
				Renderer r = c as Renderer;
				if (r == null || !r.gameObject.activeInHierarchy) continue;
				Vector3 p = cam.WorldToScreenPoint(r.transform.position);
				if (p.z <= 0 || p.x < 0 || p.x >= UnityEngine.Screen.width || p.y < 0 || p.y >= UnityEngine.Screen.height) continue;
				Drawn d = new Drawn();
				d.kind = "object";
				d.text = r.gameObject.name;
				d.texture = r.material.mainTexture ? r.material.mainTexture.name : null;
				d.rect = new Rect(p.x, UnityEngine.Screen.height - p.y, 0, 0);
				Screen.Add(d);
			}
		}

		// GUITexture は画面の上に pixelInset の位置で出る
		static void DrawGUITextures()
		{
			foreach (Component c in s_components)
			{
				GUITexture g = c as GUITexture;
				if (g == null || !g.texture || !g.gameObject.activeInHierarchy) continue;
				Drawn d = new Drawn();
				d.kind = "guitexture";
				d.texture = g.texture.name;
				d.rect = g.pixelInset;
				Screen.Add(d);
			}
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (Component c in s_components.ToArray())
				{
					if (c.m_started || !c.m_awoken || !Object.Alive(c) || !c.gameObject.activeInHierarchy) continue;
					c.m_started = true;
					any = true;
					IEnumerator routine = Send(c, "Start") as IEnumerator;
					if (routine != null) StartCoroutine((MonoBehaviour)c, routine);
				}
			}
		}

		static void Phase(string message)
		{
			RunStarts();
			foreach (Component c in s_components.ToArray())
			{
				if (!c.m_started || !Object.Alive(c) || !c.gameObject.activeInHierarchy) continue;
				if (message == "OnGUI") GUI.BeginCall();
				Send(c, message);
			}
			DestroyDue();
		}

		static MethodInfo Find(Type type, string message)
		{
			string key = type.FullName + "." + message;
			MethodInfo m;
			if (s_methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) break;
			}
			s_methods[key] = m;
			return m;
		}

		/// Unity と同じくメッセージを送る: 例外は表示してフレームは続ける
		internal static object Send(Component c, string message)
		{
			MethodInfo m = Find(c.GetType(), message);
			if (m == null) return null;
			try { return m.Invoke(c, null); }
			catch (TargetInvocationException e) { Exception(e.InnerException); }
			return null;
		}

		internal static void Exception(Exception e)
		{
			string at = e.StackTrace == null ? string.Empty : e.StackTrace.Split('\n')[0].Trim();
			Report("exception", e.GetType().Name + ": " + e.Message + " " + at);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, routine);
			s_coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
				c.wait = c.routine.Current;
				WaitForSeconds ws = c.wait as WaitForSeconds;
				if (ws != null) c.until = Time + ws.seconds;
			}
			catch (Exception e)
			{
				c.done = true;
				Exception(e);
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (c.done) continue;
				if (!Object.Alive(c.owner) || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				// Any yielded value other than WaitForSeconds or a Coroutine resumes on the next
				// frame's pass, and that includes WaitForEndOfFrame. Unity resumes
				// WaitForEndOfFrame at the end of the same frame.
				object w = c.wait;
				if (w is WaitForSeconds && Time < c.until) continue;
				if (w is Coroutine && !((Coroutine)w).done) continue;
				Advance(c);
			}
			s_coroutines.RemoveAll(c => c.done);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (!Object.Alive(obj)) return;
			s_destroy.Add(new KeyValuePair<float, Object>(Time + t, obj));
		}

		static void DestroyDue()
		{
			foreach (KeyValuePair<float, Object> d in s_destroy.ToArray())
			{
				if (d.Key > Time) continue;
				s_destroy.Remove(d);
				if (d.Value is GameObject) DestroyNow((GameObject)d.Value);
				else if (d.Value is Component) DestroyComponent((Component)d.Value);
			}
		}

		static void DestroyNow(GameObject go)
		{
			if (go.m_destroyed) return;
			foreach (Transform t in go.transform.m_children.ToArray()) DestroyNow(t.gameObject);
			foreach (Component c in go.m_components.ToArray()) DestroyComponent(c);
			go.m_destroyed = true;
			go.transform.m_destroyed = true;
			Objects.Remove(go);
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_destroyed) return;
			// Only OnDestroy is sent. Unity sends OnDisable before it to a component that was
			// enabled.
			if (c.m_awoken) Send(c, "OnDestroy");
			c.m_destroyed = true;
			s_components.Remove(c);
			c.gameObject.m_components.Remove(c);
		}

		/// Instantiate: 子とコンポーネントのエディタの値を写す
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			BeginBuild();
			try
			{
				GameObject copy = CloneTree(original, null, map);
				copy.name = original.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> p in map)
				{
					if (p.Key is Component && !(p.Key is Transform)) CopyFields((Component)p.Key, (Component)p.Value, map);
				}
				return copy;
			}
			finally { EndBuild(); }
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.m_active = src.m_active;
			go.transform.parent = parent;
			go.transform.position = src.transform.position;
			go.transform.rotation = src.transform.rotation;
			go.transform.localScale = src.transform.localScale;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.m_components)
			{
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = go;
				go.m_components.Add(n);
				map[c] = n;
			}
			foreach (Transform t in src.transform.m_children) CloneTree(t.gameObject, go.transform, map);
			foreach (Component n in go.m_components) Added(n);
			return go;
		}

		// Unity が保存する値 (public な値・文字列・列挙・Unity の物・構造体とその配列) だけを写す
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Only public fields are copied. Unity also copies private fields marked
					// SerializeField, as well as serializable Lists, classes and structs outside
					// UnityEngine, which Saved turns down.
					if (!f.IsPublic || !Saved(f.FieldType)) continue;
					object v = f.GetValue(src);
					Array a = v as Array;
					if (a != null)
					{
						Array n = (Array)a.Clone();
						for (int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), map), i);
						v = n;
					}
					f.SetValue(dst, Remap(v, map));
				}
			}
		}

		static bool Saved(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Saved(t.GetElementType());
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && t.Namespace == "UnityEngine");
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object n;
			if (!ReferenceEquals(o, null) && map.TryGetValue(o, out n)) return n;
			return v;
		}

		/// 全体の終わり: アプリを閉じるときのように PlayerPrefs を残す
		public static void Quit() { PlayerPrefs.Save(); }
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float until;
		internal bool done;

		internal Coroutine(MonoBehaviour _owner, IEnumerator _routine) { owner = _owner; routine = _routine; }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float _seconds) { seconds = _seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
