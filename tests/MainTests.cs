/*
 * Tests the main 3dmoe scene. Main loads it with a name set and the login bonus flag cleared, then
 * runs 30 frames. The tests tap her, the hearts tagged Enemy, the footer at (635, 1095) and its
 * buttons, and check SaveData, the Host log and what is drawn. WaitHeart is shared by the heart
 * tests to wait for one heart to spawn.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MainTests
{
	// 今日のボーナスは受け取り済み: 盤は出ない
	static Game Main(string prefs = "{\"Name\": \"たろう\"}")
	{
		Game game = new Game(prefs);
		SaveData.LoginBonusFlg = false;
		return game.Load("3dmoe").Run(30);
	}

	[Fact]
	public void TappedSheTalks()
	{
		Game game = Main().Tap(360, 500).Run(60);
		Assert.True(game.Logged("Live2D motion"));
		Assert.True(game.Logged("sound: voice_"));
		string heard = null;
		string[] lines = null;
		// Finds the first message index marked as heard. B is checked after C, so if both are set
		// at one index the B line is expected.
		for (int i = 0; i < 20; i++)
		{
			if (SaveData.GetMessageC(i)) { heard = "c"; lines = Art.Text("text_jp/pokekano_txt_c").text.Split('\n'); }
			if (SaveData.GetMessageB(i)) { heard = "b"; lines = Art.Text("text_jp/pokekano_txt_b").text.Split('\n'); }
			if (heard != null) { Assert.Contains("box \"" + lines[i].Replace("[NAME]", "たろう") + "\"", game.Screen); break; }
		}
		Assert.NotNull(heard);
		// 200 more frames must be enough for the message box to disappear.
		game.Run(200);
		Assert.DoesNotContain("box", game.Screen);
	}

	static GameObject WaitHeart(Game game)
	{
		// Waits up to 400 frames for a heart, then 10 more. If none came, the [0] index throws
		// IndexOutOfRangeException and the test fails.
		for (int i = 0; i < 400 && GameObject.FindGameObjectsWithTag("Enemy").Length == 0; i++) game.Run(1);
		game.Run(10);
		return GameObject.FindGameObjectsWithTag("Enemy")[0];
	}

	[Fact]
	public void TappedHeartBurstsForKp()
	{
		Game game = Main();
		WaitHeart(game);
		game.TapObject("Heart(Clone)").Run(1);
		Assert.Equal(1, SaveData.KP);
		Assert.Contains("label \"1\"", game.Screen);
		Assert.Contains("[point_1]", game.Screen);
		Assert.True(game.Logged("Live2D motion: fun"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
	}

	[Fact]
	public void RainbowHeartStartsTheRush()
	{
		Game game = Main();
		// Category 3 is set on the spawned heart before the tap. The tap must then give 10 KP and
		// start the special time.
		WaitHeart(game).GetComponent<Heart>().category = 3;
		game.TapObject("Heart(Clone)").Run(1);
		Assert.Equal(10, SaveData.KP);
		Assert.True(GameObject.Find("Shoot").GetComponent<ShootHearts>().CheckSpTime());
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
		Assert.Contains("[point_10]", game.Screen);
	}

	[Fact]
	public void FooterWorksWithoutTheSugorokuFrontIcon()
	{
		Game game = new Game("{\"Name\": \"たろう\"}");
		SaveData.LoginBonusFlg = false;
		game.Load("3dmoe");
		// The field is cleared after Load but before any frame runs, so every frame runs without
		// it.
		GameObject.Find("footer").GetComponent<Footer>().m_sugoroku_icon_front = null;
		game.Run(30).Tap(635, 1095).Run(30);
		Assert.Contains("[btn_rhythm]", game.Screen);
		Assert.False(game.Logged("exception"));
	}

	[Fact]
	public void HeartsGoAwayByThemselves()
	{
		Game game = Main();
		GameObject heart = WaitHeart(game);
		game.Run(300);
		// A destroyed Unity object converts to false, so this shows the heart was removed without
		// a tap.
		Assert.False(heart);
	}

	[Fact]
	public void MenuShowsHeaderAndFooterAndLeadsOn()
	{
		Game game = Main().Tap(635, 1095).Run(30);
		Assert.Contains("label \"はじめまして\"", game.Screen);
		Assert.Contains("label \"絶好調(*´∀｀*)\"", game.Screen);
		Assert.Contains("[btn_rhythm]", game.Screen);
		Assert.Contains("[tention3]", game.Screen);
		game.Tap("btn_voice").Run(30);
		Assert.True(game.Logged("scene: list"));
		Assert.Contains("tab* \"Friend\"", game.Screen);
		game = Main().Tap(635, 1095).Run(30).Tap("btn_rhythm").Run(30);
		Assert.True(game.Logged("scene: rhytm"));
	}

	[Fact]
	public void FooterButtonsChooseTheList()
	{
		Game game = Main().Tap(635, 1095).Run(30);
		Dictionary<string, Common.LIST_TYPE> buttons = new Dictionary<string, Common.LIST_TYPE>
		{
			{ "btn_present", Common.LIST_TYPE.LIST_TYPE_PRESENT }, { "btn_ranking", Common.LIST_TYPE.LIST_TYPE_RANKING }, { "btn_custom", Common.LIST_TYPE.LIST_TYPE_CUSTOM },
		};
		foreach (KeyValuePair<string, Common.LIST_TYPE> b in buttons)
		{
			// FindLast with y above 1050 takes the footer copy of each icon. The tap lands 65
			// across and 100 down inside it.
			Host.Drawn d = Host.Screen.FindLast(s => s.texture == b.Key && s.rect.y > 1050);
			game.Tap(d.rect.x + 65, d.rect.y + 100);
			Assert.Equal(b.Value, Common.gListType);
		}
	}

	[Fact]
	public void ListBarOpensWithTheMenu()
	{
		Game game = Main();
		Assert.DoesNotContain("[btn_award]", game.Screen);
		game.Tap(635, 1095).Run(30);
		Assert.Contains("[btn_award]", game.Screen);
		Host.Drawn award = Host.Screen.Find(s => s.texture == "btn_award");
		game.Tap(award.rect.x + 75, award.rect.y + 40).Run(30);
		Assert.Equal(Common.LIST_TYPE.LIST_TYPE_AWARD, Common.gListType);
		Assert.Contains("tab* \"normal\"", game.Screen);
	}

	[Fact]
	public void LoveChancePulsesOnlyWhileThereIsOne()
	{
		Game game = Main("{\"LoveChance\": 1}");
		Host.Drawn a = Host.Screen.Find(s => s.texture == "lovechance");
		game.Run(5);
		Host.Drawn b = Host.Screen.Find(s => s.texture == "lovechance");
		// Different widths five frames apart show the icon pulsing. After LoveChance goes to 0 the
		// icon must vanish, and a fresh Main without LoveChance never draws it.
		Assert.NotEqual(a.rect.width, b.rect.width);
		SaveData.LoveChance = 0;
		game.Run(2);
		Assert.DoesNotContain("lovechance", game.Screen);
		Assert.DoesNotContain("lovechance", Main().Screen);
	}
}
