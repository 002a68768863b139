/*
 * Checks each list screen. List sets Scenes.ListType from a name, loads the list scene with the
 * given prefs and runs three frames. Each test then reads the drawn screen and SaveData after
 * tapping tabs and buttons. The ranking tests either start the local game server or point HOST at
 * a loopback port where nothing is expected to answer.
 */
using UnityEngine;
using Xunit;

public class ListTests
{
	static Game List(string type, string prefs = "{}")
	{
		Game game = new Game(prefs);
		// "VOICE" becomes LIST_TYPE_VOICE. A name outside the enum makes Enum.Parse throw
		// ArgumentException.
		Scenes.ListType = (Common.LIST_TYPE)System.Enum.Parse(typeof(Common.LIST_TYPE), "LIST_TYPE_" + type);
		return game.Load("list").Run(3);
	}

	[Fact]
	public void VoiceListShowsHeardLines()
	{
		Game game = List("VOICE", "{\"Name\": \"たろう\", \"MessageC1\": 1, \"MessageB0\": 1}");
		// MessageC1 is set, so line index 1 of the C text, with [NAME] replaced, must appear.
		string line = Art.Text("text_jp/pokekano_txt_c").text.Split('\n')[1].Replace("[NAME]", "たろう");
		Assert.Contains("label \"" + line + "\"", game.Screen);
		Assert.Contains("box [locked] (0,180 640x150)", game.Screen);
		Assert.Contains("box \"1/20\"", game.Screen);
		game.Tap("Like").Run(1);
		Assert.Contains("button \"\" [TexFaceB] (0,180 150x150)", game.Screen);
	}

	[Fact]
	public void AwardListShowsMetAndNextCondition()
	{
		Game game = List("AWARD", "{\"LoginCount\": 3}");
		Assert.Contains("label \"はじめまして\"", game.Screen);
		Assert.Contains("label \"顔なじみ\"", game.Screen);
		Assert.Contains("label \"ログイン7回\"", game.Screen);
		Assert.Contains("label \"?????\"", game.Screen);
		Assert.Contains("box \"2/5\"", game.Screen);
		game.Tap("tech").Run(1);
		Assert.Contains("box \"0/5\"", game.Screen);
	}

	[Fact]
	public void PictureListShowsPricesAndNotReady()
	{
		Game game = List("PICTURE");
		Assert.Contains("button \"\" [pic_00_m]", game.Screen);
		Assert.Contains("button \"100\"", game.Screen);
		game.Tap("夜").Run(1);
		Assert.Contains("button \"\" [pic_00_n]", game.Screen);
		Assert.Contains("button \"準備中\"", game.Screen);
	}

	[Fact]
	public void PictureIsBoughtWithKpAndChosen()
	{
		Game game = List("PICTURE", "{\"KP\": 300, \"Cake\": 1, \"Tention\": 100}");
		// The 30 frames let the confirmation window appear. Paying 150 of 300 KP must leave Cake
		// and Tention untouched.
		game.Tap("150").Run(30).Tap("はい").Run(2);
		Assert.Equal(150, SaveData.KP);
		Assert.Equal(1, SaveData.Cake);
		Assert.Equal(100, SaveData.Tention);
		game.Tap("変更する").Run(1);
		Assert.Equal("朝ごはん", SaveData.Picture);
		Assert.DoesNotContain("button \"150\"", game.Screen);
	}

	[Fact]
	public void PresentListChangesDressAndUsesCake()
	{
		Game game = List("PRESENT", "{\"Dress8\": 1, \"Cake\": 2, \"Tention\": 100}");
		Assert.Contains("label \"メイド服\"", game.Screen);
		game.Tap("変更する").Run(1);
		Assert.Equal(8, SaveData.Dress);
		Assert.Contains("box [NowBox]", game.Screen);
		game.Tap("アイテム").Run(1);
		Assert.Contains("label \"ケーキ ×2\"", game.Screen);
		// Answering いいえ keeps both cakes. Answering はい uses one and fills Tention to TENTION_MAX.
		game.Tap("使う").Run(30).Tap("いいえ").Run(2);
		Assert.Equal(2, SaveData.Cake);
		game.Tap("使う").Run(30).Tap("はい").Run(2);
		Assert.Equal(1, SaveData.Cake);
		Assert.Equal(Common.TENTION_MAX, SaveData.Tention);
		Assert.True(game.Logged("sound: kounyu on voice1"));
		Assert.Contains("label \"ケーキ ×1\"", game.Screen);
	}

	[Fact]
	public void PrizeIsReceivedOnce()
	{
		Game game = List("PRIZE", "{\"Ranking\": 3, \"KP\": 5}");
		// Rank 3 pays 80, so 5 KP becomes 85. Ranking then drops to 0, so the prize cannot be
		// taken twice.
		Assert.Contains("週間ランキング3位\n80ポイント", Host.Screen.Find(d => d.kind == "label").text);
		game.Tap("受け取る").Run(1);
		Assert.Equal(85, SaveData.KP);
		Assert.Equal(0, SaveData.Ranking);
		Assert.Contains("label \"受け取れるプライズがありません\"", game.Screen);
		Assert.DoesNotContain("受け取る\"", game.Screen);
		Assert.False(game.Logged("exception"));
	}

	[Fact]
	public void RankingRowsComeFromTheServer()
	{
		Game.StartServer();
		Game game = List("RANKING", "{\"UID\": \"abc\"}");
		// The first request asks for rank_type=1, and tapping Total must send rank_type=0.
		Assert.True(game.Logged("getrankingj.php?&uid=YWJj&rank_type=1"));
		Assert.Contains("label \"すごろく名人\\n1位 さくら\\n9820ポイント\"", game.Screen);
		game.Tap("Total").Run(1);
		Assert.True(game.Logged("rank_type=0"));
		Assert.Contains("1位 たろう", game.Screen);
	}

	[Fact]
	public void RankingWithTheServerAwayStaysQuiet()
	{
		string host = SaveData.HOST;
		SaveData.HOST = "http://127.0.0.1:9/poke2/php/";
		Game game = List("RANKING");
		// HOST is restored only after the three frames in List, and the failing request was
		// already made during them.
		SaveData.HOST = host;
		Assert.True(game.Logged("www: error"));
		Assert.False(game.Logged("exception"));
	}

	[Fact]
	public void CustomListShowsHerCustomisation()
	{
		Game game = List("CUSTOM", "{\"Dress21\": 1}");
		Assert.Contains("tab* \"服\"", game.Screen);
		Assert.Contains("label \"サンタ服\"", game.Screen);
	}

	[Fact]
	public void MainScreenOpensTheListOfItsButton()
	{
		Game game = new Game();
		// Sets Common.gListType rather than Scenes.ListType, so the list must open from the value
		// the main screen leaves.
		Common.gListType = Common.LIST_TYPE.LIST_TYPE_PRESENT;
		game.Load("list").Run(2);
		Assert.Contains("tab* \"服\"", game.Screen);
	}
}
