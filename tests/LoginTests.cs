/*
 * Drives the login bonus board in the login scene and on the main screen. Tapping the first cell
 * asks for confirmation: はい grants its 10 points and marks day 0, and いいえ leaves both unchanged.
 * An already-taken cell asks nothing, and a month of 16 taken days grants 50 points with a message
 * in the chosen language.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LoginTests
{
	// 1マス目 (10ポイント) の上
	const float CELL_X = 147, CELL_Y = 375;

	[Fact]
	public void PickedCellGivesItsItemAndGoesOn()
	{
		Game game = new Game().Load("login").Run(5).Tap(CELL_X, CELL_Y).Run(30);
		Assert.Contains("window \"これでいいですか？\"", game.Screen);
		game.Tap("はい").Run(90);
		Assert.Contains("label \"ハッピーポイント×10\"", game.Screen);
		Assert.DoesNotContain("はい", game.Screen);
		Assert.Equal(10, SaveData.KP);
		Assert.True(SaveData.GetLogin(0));
		// A tap in the screen centre moves on to the 3dmoe scene. By then KP 10 must be written in
		// the prefs file.
		game.Tap(360, 640).Run(30);
		Assert.True(game.Logged("scene: 3dmoe"));
		Assert.Contains("\"KP\": 10", File.ReadAllText(Host.PrefsFile));
	}

	[Fact]
	public void NoGivesNothing()
	{
		Game game = new Game().Load("login").Run(5).Tap(CELL_X, CELL_Y).Run(30).Tap("いいえ").Run(5);
		Assert.DoesNotContain("window", game.Screen);
		Assert.Equal(0, SaveData.KP);
		Assert.False(SaveData.GetLogin(0));
	}

	[Fact]
	public void CellAlreadyGotDoesNotAnswer()
	{
		Game game = new Game();
		SaveData.SetLogin(0);
		game.Load("login").Run(5).Tap(CELL_X, CELL_Y).Run(30);
		Assert.DoesNotContain("これでいいですか？", game.Screen);
		Assert.Contains("label [got]", game.Screen);
	}

	[Theory]
	[InlineData("Japanese", "今月分は全部受け取ったよ！")]
	[InlineData("English", "All presents this month were received.")]
	public void FullMonthGivesFiftyPoints(string lang, string message)
	{
		Game game = new Game(lang: lang);
		// Marking days 0 to 15 before loading makes the scene treat the month as complete.
		for (int i = 0; i < 16; i++) SaveData.SetLogin(i);
		game.Load("login").Run(60);
		Assert.Contains(message, game.Screen);
		Assert.Equal(50, SaveData.KP);
	}

	[Fact]
	public void MainScreenBoardClosesOnYes()
	{
		Game game = new Game().Load("3dmoe").Run(5);
		Assert.Contains("今月のログインボーナス", game.Screen);
		game.Tap(CELL_X, CELL_Y).Run(30).Tap("はい").Run(15);
		Assert.DoesNotContain("今月のログインボーナス", game.Screen);
		Assert.True(SaveData.GetLogin(0));
		Assert.False(SaveData.GetLoginBonusFlg());
	}
}
