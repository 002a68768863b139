/*
 * Command-line entry that builds a scene through Scenes.Build, replays scripted input and prints
 * what is drawn. Main parses options into a Run holding per-frame actions and into static Host
 * settings. It then sets the asset folder, prefs file and scene builder, resets Host, and only
 * after the reset sets the output writer before loading the scene. Each frame runs the actions
 * scheduled for it before Host.Step, so input given for frame F is seen during step F.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// ゲームの起動: Unity の代わりにシーンを作り、台本どおりの入力でフレームを回す
/// dotnet run --project example -- SCENE [--frames N] [--tap X,Y@F] [--drag X1,Y1>X2,Y2@F-G] [--tap-object NAME@F]
///   [--type TEXT@F] [--key KEY@F] [--android] [--intent URI] [--lang Japanese|English] [--list TYPE]
///   [--seed N] [--prefs FILE] [--screen F]
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		// The scene name must come first; an empty argument list or a leading option prints usage
		// and exits with code 2.
		if (args.Length == 0 || args[0].StartsWith("--"))
		{
			Console.WriteLine("usage: SCENE [--frames N] [--tap X,Y@F] [--drag X1,Y1>X2,Y2@F-G] [--tap-object NAME@F] [--type TEXT@F] [--key KEY@F] [--android] [--intent URI] [--lang Japanese|English] [--list TYPE] [--seed N] [--prefs FILE] [--screen F]");
			return 2;
		}
		Run run = new Run();
		int frames = 300;
		string prefs = "prefs.json";
		// Japanese is the default unless --lang appears later in the loop.
		Host.Language = SystemLanguage.Japanese;
		for (int i = 1; i < args.Length; i++)
		{
			// v is the next argument, or empty at the end of the list; each option that takes a
			// value advances i past it.
			string v = i + 1 < args.Length ? args[i + 1] : string.Empty;
			switch (args[i])
			{
			case "--frames": frames = int.Parse(v); i++; break;
			case "--tap": run.Tap(v); i++; break;
			case "--drag": run.Drag(v); i++; break;
			case "--tap-object": run.TapObject(v); i++; break;
			case "--type": run.Type(v); i++; break;
			case "--key": run.Key(v); i++; break;
			case "--screen": run.Screens.Add(int.Parse(v)); i++; break;
			case "--android": Host.Platform = RuntimePlatform.Android; break;
			case "--intent": Host.IntentUri = v; i++; break;
			case "--lang": Host.Language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), v); i++; break;
			// The value is upper-cased and prefixed, e.g. "none" becomes LIST_TYPE_NONE.
			case "--list": Scenes.ListType = (Common.LIST_TYPE)Enum.Parse(typeof(Common.LIST_TYPE), "LIST_TYPE_" + v.ToUpper()); i++; break;
			case "--seed": UnityEngine.Random.InitState(int.Parse(v)); i++; break;
			case "--prefs": prefs = v; i++; break;
			default: Console.WriteLine("unknown option " + args[i]); return 2;
			}
		}
		Host.AssetsPath = FindAssets();
		Host.PrefsFile = prefs;
		Host.SceneBuilder = Scenes.Build;
		Host.Reset();
		// Each line is the frame number right-aligned in five columns, then kind and text, e.g. "
		// 12 input: tap Logo at 300,400".
		Host.Output = (kind, text) => Console.WriteLine(string.Format("{0,5} {1}: {2}", Host.Frame, kind, text));
		Host.LoadScene(args[0]);
		// Frames are numbered from 1 through frames inclusive, 300 unless --frames is given.
		for (int f = 1; f <= frames; f++)
		{
			run.Before(f);
			Host.Step();
			// --screen may be repeated, and the final frame is printed regardless.
			if (run.Screens.Contains(f) || f == frames) Print();
		}
		Host.Quit();
		return 0;
	}

	/// src/Assets をこのフォルダか上のフォルダから探す
	static string FindAssets()
	{
		// Walks from the working directory up through each parent and returns the first src/Assets
		// found. If none is found, it falls back to src/Assets beside the executable without
		// checking that it exists.
		for (DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
		{
			string path = Path.Combine(d.FullName, "src", "Assets");
			if (Directory.Exists(path)) return path;
		}
		return Path.Combine(AppContext.BaseDirectory, "src", "Assets");
	}

	static void Print()
	{
		Console.WriteLine(string.Format("{0,5} screen:", Host.Frame));
		// Each drawn item is printed through its ToString, indented eight spaces.
		foreach (Host.Drawn d in Host.Screen) Console.WriteLine("        " + d);
	}
}

/// <summary>
/// 台本: フレームごとの入力
/// </summary>
public class Run
{
	/// <summary>
	/// Frames at which Main prints the screen.
	/// </summary>
	public List<int> Screens = new List<int>();
	/// <summary>
	/// Frame number to the actions run at the start of that frame, in the order they were added.
	/// </summary>
	Dictionary<int, List<Action>> m_steps = new Dictionary<int, List<Action>>();

	void At(int frame, Action a)
	{
		if (!m_steps.ContainsKey(frame)) m_steps[frame] = new List<Action>();
		m_steps[frame].Add(a);
	}

	/// <summary>
	/// The text after the last '@' is the frame, so a name containing '@' still works, e.g. "a@b@7"
	/// gives 7.
	/// </summary>
	static int Frame(string v) { return int.Parse(v.Substring(v.LastIndexOf('@') + 1)); }
	/// <summary>
	/// Parses "X,Y" with float.Parse under the current culture.
	/// </summary>
	static float[] Point(string v) { string[] p = v.Split(','); return new float[] { float.Parse(p[0]), float.Parse(p[1]) }; }

	/// X,Y@F: F で押し、次のフレームで離す
	public void Tap(string v)
	{
		float[] p = Point(v.Substring(0, v.LastIndexOf('@')));
		int f = Frame(v);
		At(f, () => Input.Press(p[0], p[1]));
		// The release is queued for the next frame, so a tap at F is held for exactly one step.
		At(f + 1, () => Input.Release());
	}

	/// X1,Y1>X2,Y2@F-G: F で押し、G まで動かし、その後で離す
	public void Drag(string v)
	{
		string[] ps = v.Substring(0, v.LastIndexOf('@')).Split('>');
		string[] fs = v.Substring(v.LastIndexOf('@') + 1).Split('-');
		float[] a = Point(ps[0]), b = Point(ps[1]);
		int f = int.Parse(fs[0]), g = int.Parse(fs[1]);
		At(f, () => Input.Press(a[0], a[1]));
		for (int i = f + 1; i <= g; i++)
		{
			// t is declared inside the loop so each queued lambda keeps its own value. t runs from
			// 1/(G-F) to 1, e.g. 0,0>100,0@10-14 moves to 25, 50, 75 and 100 on frames 11 to 14
			// and releases at 15. If F equals G, no moves are queued.
			float t = (float)(i - f) / (g - f);
			At(i, () => Input.Move(a[0] + (b[0] - a[0]) * t, a[1] + (b[1] - a[1]) * t));
		}
		At(g + 1, () => Input.Release());
	}

	/// NAME@F: その名前かタグの物が画面に出ている所を押す
	public void TapObject(string v)
	{
		string name = v.Substring(0, v.LastIndexOf('@'));
		int f = Frame(v);
		At(f, () =>
		{
			// Camera and objects are looked up when the action runs on frame F, not when it is
			// scheduled.
			Camera cam = Camera.main;
			foreach (GameObject go in Host.Objects)
			{
				// Matches by name or tag and skips inactive objects; with no main camera nothing
				// matches.
				if ((go.name != name && go.tag != name) || !go.activeInHierarchy || cam == null) continue;
				Vector3 s = cam.WorldToScreenPoint(go.transform.position);
				// Skips points behind the camera (z <= 0) or off screen; only the first visible
				// match is pressed.
				if (s.z <= 0 || s.x < 0 || s.x >= Screen.width || s.y < 0 || s.y >= Screen.height) continue;
				Host.Report("input", "tap " + go.name + " at " + (int)s.x + "," + (int)(Screen.height - s.y));
				// Screen y is flipped to a top-left origin, e.g. s.y = 100 on a 1280-high screen
				// presses y 1180.
				Input.Press(s.x, Screen.height - s.y);
				return;
			}
			Host.Report("input", "no " + name + " on the screen");
		});
		At(f + 1, () => Input.Release());
	}

	public void Type(string v)
	{
		string text = v.Substring(0, v.LastIndexOf('@'));
		// The text is handed to Host.Typed on frame F.
		At(Frame(v), () => Host.Typed = text);
	}

	public void Key(string v)
	{
		// The key name must match a KeyCode member exactly, or Enum.Parse throws while the options
		// are read.
		KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), v.Substring(0, v.LastIndexOf('@')));
		At(Frame(v), () => Input.PressKey(key));
	}

	public void Before(int frame)
	{
		List<Action> list;
		// Frames with nothing scheduled do nothing.
		if (m_steps.TryGetValue(frame, out list)) foreach (Action a in list) a();
	}
}
