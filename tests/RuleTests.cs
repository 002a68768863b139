/*
 * Checks the rules in Common and SaveData directly, without loading a scene: each Game constructed
 * here only seeds the prefs and language before the static calls. Cases cover daily login counting
 * and monthly reset, presents by type, present links, tension thresholds, new-player defaults,
 * item names per language, reloading cleared award and picture lists, the board percentage and the
 * sleep end time.
 */
using UnityEngine;
using Xunit;

/// Common と SaveData の決まり
public class RuleTests
{
	[Fact]
	public void NewDayCountsOneLoginAndMakesTheBonusDue()
	{
		new Game("{\"LoginDay\": \"20000101\", \"LoginBonusDay\": \"20000101\", \"LoginCount\": 4}");
		Assert.True(SaveData.GetLoginBonusFlg());
		// Asking twice on one day keeps the flag true while LoginCount rises once, from 4 to 5;
		// marking cell 3 then clears the due bonus.
		Assert.True(SaveData.GetLoginBonusFlg());
		Assert.Equal(5, SaveData.LoginCount);
		SaveData.SetLogin(3);
		Assert.False(SaveData.GetLoginBonusFlg());
		Assert.True(SaveData.GetLogin(3));
	}

	[Fact]
	public void NewMonthClearsTheCells()
	{
		new Game("{\"Login0\": 200001}");
		Assert.False(SaveData.GetLogin(0));
	}

	[Fact]
	public void PresentsGoWhereTheirTypeSays()
	{
		new Game("{\"KP\": 5}");
		Common.ReceivePresent("point", 0, 20);
		Common.ReceivePresent("cake", 1, 2);
		Common.ReceivePresent("dress", 21, 1);
		// KP goes 5 + 20 = 25 and ALLKP holds the 20; the dress present sets the flag named by its
		// id, 21, and no other.
		Assert.Equal(25, SaveData.KP);
		Assert.Equal(20, SaveData.ALLKP);
		Assert.Equal(2, SaveData.Cake);
		Assert.True(SaveData.GetFlag("Dress21"));
		Assert.False(SaveData.GetFlag("Dress1"));
	}

	[Fact]
	public void PresentLinkNamesItsItem()
	{
		Assert.Equal(8, Common.GetPresentItem("pokekano://present?item=8"));
		Assert.Equal(-1, Common.GetPresentItem("pokekano://present"));
	}

	/// <summary>
	/// The rows mark the edges: 99 cannot play and 100 can, while 251, 600 and 1000 give mood types
	/// 1, 2 and 3.
	/// </summary>
	[Theory]
	[InlineData(0, 0, false)]
	[InlineData(99, 0, false)]
	[InlineData(100, 0, true)]
	[InlineData(251, 1, true)]
	[InlineData(600, 2, true)]
	[InlineData(1000, 3, true)]
	public void TensionDecidesMoodAndPlay(int tention, int type, bool play)
	{
		new Game("{\"Tention\": " + tention + "}");
		Assert.Equal(type, Common.GetTentionType());
		Assert.Equal(play, Common.CheckGameTention());
	}

	[Fact]
	public void NewPlayerStartsFromTheDefaults()
	{
		new Game("{\"KP\": 7, \"Tention\": 3, \"Award\": 4, \"Name\": \"たろう\"}");
		Common.gameInit();
		Assert.Equal(0, SaveData.KP);
		Assert.Equal(Common.TENTION_MAX, SaveData.Tention);
		Assert.Equal(1, SaveData.Award);
		Assert.Equal("はじめまして", SaveData.AwardText);
		Assert.Equal("たろう", SaveData.Name);
	}

	[Fact]
	public void ItemNamesFollowTheLanguage()
	{
		new Game(lang: "English");
		Assert.Equal("HappyPoint", Common.GetItemName("point", 0));
		Assert.Equal("Cake", Common.GetItemName("cake", 1));
		Assert.Equal("Maid Outfit", Common.GetItemName("dress", 8));
		Common.lang = "Japanese";
		Assert.Equal("メイド服", Common.GetItemName("dress", 8));
		Assert.Equal(string.Empty, Common.GetDressText(4, 0));
	}

	[Fact]
	public void ClearedListsLoadAgain()
	{
		new Game();
		Common.Awards.Clear();
		Common.Pictures.Clear();
		// The cleared lists refill on the next access, to 15 awards and 21 pictures.
		Assert.Equal(15, Common.Awards.Count);
		Assert.Equal(21, Common.Pictures.Count);
	}

	[Fact]
	public void BoardPercentCountsAwardsGot()
	{
		new Game("{\"Award1\": 1, \"Award2\": 1, \"Award3\": 1}");
		// Holding three awards gives 25 percent.
		Assert.Equal(25, Common.GetSugorokuPer());
	}

	[Fact]
	public void SleepLastsUntilItsEnd()
	{
		new Game("{\"SleepEnd\": \"" + System.DateTime.Now.AddHours(1).Ticks + "\"}");
		Assert.True(Common.IsSleep());
		// SleepEnd holds DateTime ticks as a string; an hour ahead means asleep and an hour back
		// means awake.
		PlayerPrefs.SetString("SleepEnd", System.DateTime.Now.AddHours(-1).Ticks.ToString());
		Assert.False(Common.IsSleep());
	}
}
