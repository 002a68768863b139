/*
 * Creates named blank textures of a given size, mono 8000 Hz audio clips, GUI skins and fonts, and
 * loads text resources. Fill walks a component's public instance fields, from its own class up to
 * but not including MonoBehaviour. It puts a made object into each null or destroyed field and
 * each null array slot, naming it after the field.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// 置き換えのアート: 名前と大きさだけの白紙の画像、スキン、音、フォント
/// </summary>
public static class Art
{
	public static Texture2D Tex(string name, int w = 128, int h = 128)
	{
		Texture2D t = new Texture2D(w, h);
		t.name = name;
		return t;
	}

	public static Texture2D[] Texs(string name, int count, int w = 128, int h = 128)
	{
		Texture2D[] list = new Texture2D[count];
		for (int i = 0; i < count; i++) list[i] = Tex(name + i, w, h);
		return list;
	}

	public static AudioClip Clip(string name, float seconds = 1f)
	{
		// Sample count is seconds × 8000 at 8000 Hz mono, so the default 1 s gives 8000 samples
		// and 0.2 s gives 1600.
		return AudioClip.Create(name, (int)(seconds * 8000), 1, 8000, false);
	}

	public static TextAsset Text(string path)
	{
		return Resources.Load(path) as TextAsset;
	}

	/// エディタで入れる絵・スキン・音・フォントのうち、空のものを埋める (名前はフィールド名)
	public static T Fill<T>(T c) where T : Component
	{
		for (Type type = c.GetType(); type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
		{
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
			{
				object v = f.GetValue(c);
				Array a = v as Array;
				if (a != null)
				{
					// Array slots are named field name plus index, e.g. m_icons0. An array field
					// that is itself null is not an Array here and goes to the branch below, where
					// Make returns null for array types, so the field stays null.
					for (int i = 0; i < a.Length; i++) if (a.GetValue(i) == null) a.SetValue(Make(a.GetType().GetElementType(), f.Name + i), i);
				}
				else if (v == null || (v is UnityEngine.Object && !(UnityEngine.Object)v))
				{
					object n = Make(f.FieldType, f.Name);
					if (n != null) f.SetValue(c, n);
				}
			}
		}
		return c;
	}

	/// <summary>
	/// Texture fields get a Texture2D. Any type other than Texture, Texture2D, AudioClip, GUISkin
	/// and Font gives null, which leaves the field untouched.
	/// </summary>
	static object Make(Type t, string name)
	{
		if (t == typeof(Texture) || t == typeof(Texture2D)) return Tex(name);
		if (t == typeof(AudioClip)) return Clip(name);
		UnityEngine.Object o = null;
		if (t == typeof(GUISkin)) o = new GUISkin();
		if (t == typeof(Font)) o = new Font();
		if (o != null) o.name = name;
		return o;
	}
}
