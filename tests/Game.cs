/*
 * Sets up one test game. The constructor writes the given prefs JSON to a temp file, points Host
 * at that file and at src/Assets, resets the Common and Scenes list types, seeds Random with 0 and
 * resets Host, then routes every Host report into Log. Tests chain Load, Run and Tap, which step
 * Host frame by frame, and read Screen or Log afterwards. Host, SaveData and Common are static, so
 * the assembly attribute turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// 例のプログラムと同じにシーンを組み立て、フレームを回す
/// </summary>
public class Game
{
	public List<string> Log = new List<string>();
	static Process s_server;

	public Game(string prefs = "{}", string lang = "Japanese", bool android = false, string intent = null)
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, prefs);
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
		{
			// Every ancestor is checked, so the outermost one holding src/Assets ends up in
			// AssetsPath.
			if (Directory.Exists(Path.Combine(d.FullName, "src", "Assets"))) Host.AssetsPath = Path.Combine(d.FullName, "src", "Assets");
		}
		Host.PrefsFile = file;
		Host.SceneBuilder = Scenes.Build;
		Host.Platform = android ? RuntimePlatform.Android : RuntimePlatform.WindowsPlayer;
		Host.IntentUri = intent;
		Common.lang = lang;
		Common.gListType = Common.LIST_TYPE.LIST_TYPE_NONE;
		Scenes.ListType = Common.LIST_TYPE.LIST_TYPE_NONE;
		UnityEngine.Random.InitState(0);
		Host.Reset();
		// Entries read like "12 scene: list", and Logged matches them by substring.
		Host.Output = (kind, text) => Log.Add(Host.Frame + " " + kind + ": " + text);
	}

	public Game Load(string scene)
	{
		Host.LoadScene(scene);
		return this;
	}

	public Game Run(int frames)
	{
		for (int i = 0; i < frames; i++) Host.Step();
		return this;
	}

	/// 押して次のフレームで離す
	public Game Tap(float x, float y)
	{
		Input.Press(x, y);
		Host.Step();
		Input.Release();
		Host.Step();
		return this;
	}

	/// 画面に出ているその文字の所を押す
	public Game Tap(string text)
	{
		Host.Drawn d = Host.Screen.Find(s => s.text == text || s.texture == text);
		Assert.True(d != null, text + " is not on the screen:\n" + Screen);
		return Tap(d.rect.x + d.rect.width / 2, d.rect.y + d.rect.height / 2);
	}

	/// その名前の物がカメラに映っている所を押す
	public Game TapObject(string name)
	{
		Host.Drawn d = Host.Screen.Find(s => s.kind == "object" && s.text == name);
		Assert.True(d != null, name + " is not on the screen:\n" + Screen);
		// Taps the object's drawn position itself, not the centre of its rectangle.
		return Tap(d.rect.x, d.rect.y);
	}

	public string Screen { get { return string.Join("\n", Host.Screen); } }
	public string Output { get { return string.Join("\n", Log); } }
	public bool Logged(string text) { return Log.Exists(l => l.Contains(text)); }

	/// ゲームサーバーの代わりを起こし、SaveData.HOST をそこに向ける
	public static void StartServer()
	{
		if (s_server == null)
		{
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			// Port 0 lets the system pick a free port, which is released so the server can bind
			// it.
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			s_server = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "GameServer.dll") + " " + port) { RedirectStandardOutput = true });
			// Blocks until the server prints its first line, so no request is sent before it
			// listens.
			s_server.StandardOutput.ReadLine();
			AppDomain.CurrentDomain.ProcessExit += (s, e) => s_server.Kill();
			SaveData.HOST = "http://127.0.0.1:" + port + "/poke2/php/";
		}
	}
}
