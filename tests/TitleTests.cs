/*
 * Runs the title scene, once through Program.Main with the console captured and otherwise through
 * Game with seeded prefs, a local server, typed input or an Android present link. Checks cover
 * name entry and the move to login, registration filling a UID and resetting KP, present links
 * granting a dress or nothing for an unknown item, and the balloon that types out its message.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void StartPrintsTheTitleScreen()
	{
		StringWriter output = new StringWriter();
		TextWriter console = System.Console.Out;
		System.Console.SetOut(output);
		// A new temp prefs path keeps earlier saved data out of this run; finally restores
		// Console.Out even if Main throws.
		try { Program.Main(new string[] { "title", "--frames", "30", "--prefs", Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".json") }); }
		finally { System.Console.SetOut(console); }
		Assert.Contains("textfield \"あなたの名前\"", output.ToString());
		Assert.Contains("[logo]", output.ToString());
		Assert.DoesNotContain("exception", output.ToString());
	}

	[Fact]
	public void NewPlayerRegistersWithTheServer()
	{
		Game.StartServer();
		Game game = new Game("{\"KP\": 50}", "English").Load("title").Run(30);
		Assert.Contains("textfield \"YourName\"", game.Screen);
		// 返事が来たらすぐ登録する (5秒待たない)
		Assert.Equal(36, SaveData.UID.Length);
		// Registration replaces the seeded KP 50 with 0.
		Assert.Equal(0, SaveData.KP);
		Assert.DoesNotContain("Connecting...", game.Screen);
	}

	[Fact]
	public void TypedNameIsKeptAndTheGameGoesToLogin()
	{
		Game game = new Game("{\"UID\": \"u1\", \"Name\": \"はなこ\"}").Load("title").Run(2);
		Assert.Contains("textfield \"はなこ\"", game.Screen);
		Host.Typed = "たろう";
		game.Run(1).Tap("OK").Run(40);
		Assert.Equal("たろう", SaveData.Name);
		Assert.True(game.Logged("scene: login"));
	}

	[Fact]
	public void PresentLinkGivesItsItem()
	{
		Game game = new Game("{\"UID\": \"u1\"}", android: true, intent: "pokekano://present?item=8").Load("title").Run(90);
		Assert.Contains("label \"メイド服\"", game.Screen);
		Assert.True(SaveData.GetFlag("Dress8"));
		game.Tap(360, 640).Run(2);
		Assert.DoesNotContain("メイド服", game.Screen);
		// Dress8 must already be in the prefs file once the popup closes, so the grant has been
		// saved.
		Assert.Contains("Dress8", File.ReadAllText(Host.PrefsFile));
	}

	[Fact]
	public void LinkWithoutAKnownItemOpensNothing()
	{
		Game game = new Game("{\"UID\": \"u1\"}", android: true, intent: "pokekano://present?item=5").Load("title").Run(90);
		Assert.DoesNotContain("window", game.Screen);
		Assert.False(SaveData.GetFlag("Dress5"));
	}

	[Fact]
	public void MessageTextTypesItsLineInABalloon()
	{
		Game game = new Game("{\"UID\": \"u1\"}").Load("title").Run(3);
		// After three frames the balloon shows only the first character; after 60 more the whole
		// line is out.
		Assert.Contains("label \"も\"", game.Screen);
		Assert.Contains("texture [] (360,640 120x25)", game.Screen);
		game.Run(60);
		Assert.Contains("も・・・もう少しだけ一緒にいてもいいですか？", game.Screen);
		Assert.False(game.Logged("exception"));
	}
}
