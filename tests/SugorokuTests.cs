/*
 * Exercises the board scene. Board() seeds the prefs and language, loads "Sugoroku" and runs 40
 * frames so the cells exist; Grid() finds a cell by its award id, and TapGrid() taps that cell's
 * point on screen. The first tap on a cell selects it and a second opens its popup, so most tests
 * call TapGrid twice. Tests cover cell textures and the model's place, getting an award whose
 * condition is met, locked awards, switching to an award already held, sharing and English text.
 */
using UnityEngine;
using Xunit;

public class SugorokuTests
{
	static Game Board(string prefs = "{}", string lang = "Japanese")
	{
		return new Game(prefs, lang).Load("Sugoroku").Run(40);
	}

	static GameObject Grid(int award)
	{
		return Host.Objects.Find(o => o.name == "Grid(Clone)" && o.GetComponent<Grid>().m_AwardId == award);
	}

	// カメラに映るマスを押す (一度目で選び、二度目でポップアップ)
	static Game TapGrid(Game game, int award)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(Grid(award).transform.position);
		// WorldToScreenPoint counts y up from the bottom while taps count down from the top, hence
		// Screen.height - p.y.
		return game.Tap(p.x, Screen.height - p.y).Run(30);
	}

	[Fact]
	public void BoardLaysOutTheAwardsAndHerPlace()
	{
		Game game = Board("{\"Award\": 3, \"Award1\": 1}");
		Assert.Equal(12, Host.Objects.FindAll(o => o.name == "Grid(Clone)").Count);
		// The texture shows a cell's state: held award 1 uses grid_tex0, current award 3 uses
		// grid_tex1 and award 2, neither held nor current, uses grid_tex2.
		Assert.Equal("grid_tex0", Grid(1).renderer.material.mainTexture.name);
		Assert.Equal("grid_tex2", Grid(2).renderer.material.mainTexture.name);
		Assert.Equal("grid_tex1", Grid(3).renderer.material.mainTexture.name);
		Assert.NotEqual(Grid(1).transform.position, Grid(2).transform.position);
		Vector3 she = GameObject.Find("model2d").transform.position;
		Assert.Equal(Grid(3).transform.position.x, she.x);
		Assert.Contains("object \"Grid(Clone)\" [grid_tex1] (360,", game.Screen);
		Assert.Contains("label \"条件を達成してアイテムを手に入れてね！\"", game.Screen);
	}

	[Fact]
	public void MetConditionGetsTheAwardAndItsItem()
	{
		// KP 150 meets award 3's condition of 100 total heart points, so ゲット！ makes it current,
		// records it held and grants its cake.
		Game game = TapGrid(TapGrid(Board("{\"KP\": 150}"), 3), 3);
		Assert.Contains("label \"仲良しさん\"", game.Screen);
		Assert.Contains("label \"累計ハートポイント100獲得\"", game.Screen);
		Assert.Contains("label \"ケーキ\"", game.Screen);
		game.Tap("ゲット！").Run(2);
		Assert.Equal(3, SaveData.Award);
		Assert.True(SaveData.GetAwardList(3));
		Assert.Equal(1, SaveData.Cake);
		Assert.Contains("label \"ケーキ\"", game.Screen);
		Assert.Equal(GameObject.Find("model2d").transform.position.x, Grid(3).transform.position.x);
	}

	[Fact]
	public void UnmetConditionIsLocked()
	{
		// With KP 50 the button reads 未達成 and only closes the window; the award stays at 1.
		Game game = TapGrid(TapGrid(Board("{\"KP\": 50}"), 3), 3);
		game.Tap("未達成").Run(2);
		Assert.DoesNotContain("window", game.Screen);
		Assert.False(SaveData.GetAwardList(3));
		Assert.Equal(1, SaveData.Award);
	}

	[Fact]
	public void AwardAlreadyGotBecomesCurrentAndKeepsItsDress()
	{
		Game game = TapGrid(TapGrid(Board("{\"Award2\": 1}"), 2), 2);
		// やめる keeps award 1; 称号変更 then switches to award 2 and sets its dress flag without setting
		// dress 1.
		game.Tap("やめる").Run(2);
		Assert.Equal(1, SaveData.Award);
		game = TapGrid(game, 2).Tap("称号変更").Run(2);
		Assert.Equal(2, SaveData.Award);
		Assert.True(SaveData.GetFlag("Dress2"));
		Assert.False(SaveData.GetFlag("Dress1"));
		Assert.DoesNotContain("window", game.Screen);
	}

	[Fact]
	public void ShareCountsAndReportsTheAward()
	{
		Game game = TapGrid(Board(), 1);
		Host.Drawn window = Host.Screen.Find(d => d.kind == "window");
		// The share button lies 50,60 into the window; the phone log shows an Android SEND intent
		// carrying the award text, and SNSCount counts it.
		game.Tap(window.rect.x + 50, window.rect.y + 60);
		Assert.True(game.Logged("phone: android.app.Activity.startActivity android.content.Intent setAction(android.intent.action.SEND) setType(text/plain) putExtra(android.intent.extra.TEXT, 称号「はじめまして」になりました！ #ポケカノ)"));
		Assert.Equal(1, SaveData.SNSCount);
	}

	[Fact]
	public void EnglishBoardSpeaksEnglish()
	{
		Game game = TapGrid(Board("{\"LoginCount\": 1}", "English"), 1);
		Assert.Contains("Attain conditions and get an item! ", game.Screen);
		Assert.Contains("label \"Nice to Meet You\"", game.Screen);
		// The seeded LoginCount 1 feeds the English condition text.
		Assert.Contains("label \"LoginCount 1 times\"", game.Screen);
		Assert.Contains("button \"Get!\"", game.Screen);
		Host.Drawn window = Host.Screen.Find(d => d.kind == "window");
		game.Tap(window.rect.x + 50, window.rect.y + 60);
		Assert.True(game.Logged("Award [Nice to Meet You] Get! #ポケカノ"));
	}
}
