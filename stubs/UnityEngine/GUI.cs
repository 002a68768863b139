// Stand-in for Unity's immediate-mode GUI: no pixels. Each call records what it shows (text, texture
// names, rect on the screen) in Host.Screen; a button answers true when this frame's press falls inside it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class RectOffset
	{
		public int left;
		public int right;
		public int top;
		public int bottom;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState();
		public GUIStyleState onHover = new GUIStyleState();
		public RectOffset padding = new RectOffset();
		public RectOffset margin = new RectOffset();
		public Font font;
		public int fontSize;
		public float fixedWidth;
		public float fixedHeight;
		public TextAnchor alignment;
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
		public GUIStyle button = new GUIStyle();
		public GUIStyle box = new GUIStyle();
		public GUIStyle window = new GUIStyle();
		public GUIStyle textField = new GUIStyle();
		public GUIStyle toggle = new GUIStyle();
	}

	public class GUILayoutOption
	{
		internal bool width;
		internal float value;
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		// 座標の入れ子 (Group, Area, ScrollView, Window): 原点と画面上の切り抜き
		class Clip
		{
			public Vector2 origin;
			public Rect screen;
		}

		static GUISkin s_default = new GUISkin();
		static GUISkin s_skin;
		static List<Clip> s_clips = new List<Clip>();
		static int s_frame = -1;
		static bool s_used;

		public static Color color = Color.white;
		public static bool enabled = true;
		/// <summary>
		/// It is kept but never read, so it orders nothing here. Unity uses it to order the OnGUI
		/// output of different scripts.
		/// </summary>
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static GUISkin skin
		{
			get { return s_skin ?? s_default; }
			set { s_skin = value; }
		}

		internal static void Reset() { s_default = new GUISkin(); s_frame = -1; BeginCall(); }

		/// OnGUI を呼ぶたびに Unity と同じく状態を戻す
		internal static void BeginCall()
		{
			if (s_frame != Host.Frame) { s_frame = Host.Frame; s_used = false; }
			s_skin = null;
			color = Color.white;
			enabled = true;
			matrix = Matrix4x4.identity;
			s_clips.Clear();
			GUILayout.BeginCall();
		}

		static Vector2 Origin { get { return s_clips.Count > 0 ? s_clips[s_clips.Count - 1].origin : new Vector2(0, 0); } }

		internal static Rect ToScreen(Rect r)
		{
			Vector3 p = matrix.MultiplyPoint(new Vector3(r.x + Origin.x, r.y + Origin.y, 0));
			Vector3 s = matrix.MultiplyVector(new Vector3(r.width, r.height, 0));
			return new Rect(p.x, p.y, s.x, s.y);
		}

		static bool Visible(Rect s)
		{
			if (s_clips.Count == 0) return true;
			Rect c = s_clips[s_clips.Count - 1].screen;
			return s.x < c.x + c.width && c.x < s.x + s.width && s.y < c.y + c.height && c.y < s.y + s.height;
		}

		internal static void Record(string kind, string text, Texture tex, Rect r, bool always = false)
		{
			Rect s = ToScreen(r);
			if (!Visible(s) || (!always && (color.a <= 0.01f || (string.IsNullOrEmpty(text) && tex == null)))) return;
			Host.Drawn d = new Host.Drawn();
			d.kind = kind;
			d.text = text;
			d.texture = tex ? tex.name : null;
			d.rect = s;
			Host.Screen.Add(d);
		}

		/// このフレームの押した点がこの中にあるか (最初に当たったものだけが受け取る)
		internal static bool Hit(Rect r)
		{
			Vector2 p;
			// A press counts in the frame it happens, and the first control it falls in takes it.
			// A Unity button returns true when the mouse is released over it.
			if (s_used || !enabled || !Input.Pressed(out p)) return false;
			if (!ToScreen(r).Contains(p)) return false;
			if (s_clips.Count > 0 && !s_clips[s_clips.Count - 1].screen.Contains(p)) return false;
			s_used = true;
			return true;
		}

		internal static void PushClip(Rect r, Vector2 origin)
		{
			Rect s = ToScreen(r);
			Clip c = new Clip();
			c.origin = new Vector2(Origin.x + origin.x, Origin.y + origin.y);
			c.screen = s;
			s_clips.Add(c);
		}
		internal static void PopClip() { if (s_clips.Count > 0) s_clips.RemoveAt(s_clips.Count - 1); }

		static Texture2D Background(GUIStyle style) { return style.normal.background; }

		public static void Label(Rect position, string text) { Record("label", text, string.IsNullOrEmpty(text) ? Background(skin.label) : null, position); }
		public static void Label(Rect position, Texture image) { Record("label", null, image, position); }
		public static void Box(Rect position, string text) { Record("box", text, string.IsNullOrEmpty(text) ? Background(skin.box) : null, position); }
		public static bool Button(Rect position, string text)
		{
			Record("button", text, string.IsNullOrEmpty(text) ? Background(skin.button) : null, position, true);
			return Hit(position);
		}
		public static void DrawTexture(Rect position, Texture image) { Record("texture", null, image, position); }
		/// <summary>
		/// texCoords and alphaBlend are ignored, and the whole texture is recorded. Unity shows
		/// only the texCoords part of the texture.
		/// </summary>
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend = true) { Record("texture", null, image, position); }

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return Window(id, clientRect, func, text, null); }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, Texture image) { return Window(id, clientRect, func, null, image); }
		static Rect Window(int id, Rect clientRect, WindowFunction func, string text, Texture image)
		{
			Record("window", text, image, clientRect, true);
			PushClip(clientRect, new Vector2(clientRect.x, clientRect.y));
			try { func(id); }
			finally { PopClip(); }
			return clientRect;
		}

		/// viewRect の角の点を position の角に、スクロール位置だけずらして見せる
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			scrollPosition = Clamp(scrollPosition, new Vector2(viewRect.width - position.width, viewRect.height - position.height));
			PushClip(position, new Vector2(position.x - viewRect.x - scrollPosition.x, position.y - viewRect.y - scrollPosition.y));
			return scrollPosition;
		}
		public static void EndScrollView() { PopClip(); }

		/// スクロール位置は中身の外に出ない
		internal static Vector2 Clamp(Vector2 scroll, Vector2 max)
		{
			return new Vector2(Math.Max(0, Math.Min(scroll.x, max.x)), Math.Max(0, Math.Min(scroll.y, max.y)));
		}
	}

	/// GUILayout: 要素を順に並べる (縦に、横グループの中では横に)。fixedWidth/fixedHeight があれば使う
	public static class GUILayout
	{
		class Group
		{
			public float width;
			public bool horizontal;
			public bool clip;
			public GUIStyle style;
			public float x;
			public float y;
			public float cx;
			public float cy;
			public float maxW;
			public float maxH;
			public Rect view;
		}

		static List<Group> s_groups = new List<Group>();
		// 前のフレームで測ったスクロールビューの中身の大きさ
		static Dictionary<Rect, Vector2> s_content = new Dictionary<Rect, Vector2>();

		static Group Top { get { return s_groups[s_groups.Count - 1]; } }

		internal static void BeginCall()
		{
			s_groups.Clear();
			Push(0, 0, Screen.width, false, false, null);
		}

		static void Push(float x, float y, float width, bool horizontal, bool clip, GUIStyle style)
		{
			Group g = new Group();
			g.x = x; g.y = y; g.width = width; g.horizontal = horizontal; g.clip = clip; g.style = style;
			s_groups.Add(g);
		}

		static Group Pop()
		{
			Group g = Top;
			if (s_groups.Count > 1) s_groups.RemoveAt(s_groups.Count - 1);
			if (g.clip) GUI.PopClip();
			return g;
		}

		static Rect Next(float w, float h)
		{
			Group g = Top;
			Rect r = new Rect(g.x + g.cx, g.y + g.cy, w, h);
			if (g.horizontal) { g.cx += w; g.maxW = g.cx; g.maxH = Math.Max(g.maxH, h); }
			else { g.cy += h; g.maxH = g.cy; g.maxW = Math.Max(g.maxW, w); }
			return r;
		}

		static Rect Layout(GUIStyle style, string text, GUILayoutOption[] options)
		{
			int size = style.fontSize > 0 ? style.fontSize : 14;
			int lines = text == null ? 1 : text.Split('\n').Length;
			// Width is guessed as characters times font size plus padding, so "Hello" at the
			// default 14 with no padding is 70. Height is lines times size times 1.3, at least 20.
			// Unity measures the text with the style's font.
			float w = style.fixedWidth > 0 ? style.fixedWidth : Top.horizontal ? (text == null ? 0 : text.Length) * size + style.padding.left + style.padding.right : Top.width;
			float h = style.fixedHeight > 0 ? style.fixedHeight : Math.Max(20, lines * size * 1.3f + style.padding.top + style.padding.bottom);
			if (options != null)
			{
				foreach (GUILayoutOption o in options) { if (o.width) w = o.value; else h = o.value; }
			}
			return Next(w, h);
		}

		public static GUILayoutOption Width(float width) { GUILayoutOption o = new GUILayoutOption(); o.width = true; o.value = width; return o; }
		public static GUILayoutOption Height(float height) { GUILayoutOption o = new GUILayoutOption(); o.value = height; return o; }

		public static void BeginArea(Rect screenRect)
		{
			GUI.PushClip(screenRect, new Vector2(screenRect.x, screenRect.y));
			Push(0, 0, screenRect.width, false, true, null);
		}
		public static void EndArea() { Pop(); }

		/// <summary>
		/// The options are ignored here. Unity applies width and height options to the group.
		/// </summary>
		public static void BeginHorizontal(params GUILayoutOption[] options) { BeginHorizontal((GUIStyle)null); }
		public static void BeginHorizontal(string style, params GUILayoutOption[] options)
		{
			BeginHorizontal(style == "box" ? GUI.skin.box : GUI.skin.label);
		}
		static void BeginHorizontal(GUIStyle style)
		{
			Group p = Top;
			Push(p.x + p.cx, p.y + p.cy, p.width, true, false, style);
			if (style != null)
			{
				float w = style.fixedWidth > 0 ? style.fixedWidth : p.width;
				GUI.Record("box", null, style.normal.background, new Rect(Top.x, Top.y, w, style.fixedHeight));
			}
		}
		public static void EndHorizontal()
		{
			Group g = Pop();
			float w = g.style != null && g.style.fixedWidth > 0 ? g.style.fixedWidth : g.maxW;
			float h = g.style != null && g.style.fixedHeight > 0 ? g.style.fixedHeight : g.maxH;
			Next(w, h);
		}
		/// <summary>
		/// Empty, so no space is added and the elements stay packed together. Unity's flexible
		/// space pushes the elements around it apart.
		/// </summary>
		public static void FlexibleSpace()
		{
		}

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			Rect r = Layout(new GUIStyle(), null, options);
			Vector2 size;
			s_content.TryGetValue(r, out size);
			scrollPosition = GUI.Clamp(scrollPosition, new Vector2(size.x - r.width, size.y - r.height));
			GUI.PushClip(r, new Vector2(r.x - scrollPosition.x, r.y - scrollPosition.y));
			Push(0, 0, r.width, false, true, null);
			Top.view = r;
			return scrollPosition;
		}
		public static void EndScrollView()
		{
			Group g = Pop();
			s_content[g.view] = new Vector2(g.maxW, g.maxH);
		}

		public static void Label(string text)
		{
			GUIStyle s = GUI.skin.label;
			GUI.Record("label", text, string.IsNullOrEmpty(text) ? s.normal.background : null, Layout(s, text, null));
		}
		public static void Box(string text)
		{
			GUIStyle s = GUI.skin.box;
			GUI.Record("box", text, string.IsNullOrEmpty(text) ? s.normal.background : null, Layout(s, text, null));
		}
		public static bool Button(string text)
		{
			GUIStyle s = GUI.skin.button;
			Rect r = Layout(s, text, null);
			GUI.Record("button", text, string.IsNullOrEmpty(text) ? s.normal.background : null, r, true);
			return GUI.Hit(r);
		}
		/// 入力された文字 (Host.Typed) があればそれを返す
		public static string TextField(string text)
		{
			// The keyboard is not read, and only Host.Typed replaces the text. Unity's field edits
			// its text from the keyboard while it has focus.
			if (Host.Typed != null) text = Host.Typed;
			GUI.Record("textfield", text, null, Layout(GUI.skin.textField, text, null), true);
			return text;
		}
		public static int Toolbar(int selected, string[] texts)
		{
			GUIStyle s = GUI.skin.button;
			int size = s.fontSize > 0 ? s.fontSize : 14;
			float[] w = new float[texts.Length];
			float all = 0;
			for (int i = 0; i < texts.Length; i++)
			{
				w[i] = s.fixedWidth > 0 ? s.fixedWidth : texts[i].Length * size + 8;
				all += w[i];
			}
			Rect r = Next(all, s.fixedHeight > 0 ? s.fixedHeight : size * 1.5f);
			for (int i = 0; i < texts.Length; i++)
			{
				Rect b = new Rect(r.x, r.y, w[i], r.height);
				GUI.Record(i == selected ? "tab*" : "tab", texts[i], null, b, true);
				if (GUI.Hit(b)) selected = i;
				r.x += w[i];
			}
			return selected;
		}
	}
}
