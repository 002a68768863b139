/*
 * Drives the menu scene frame by frame through a Game host and checks what reaches the screen and
 * the log: the sliding text menu, the item-get window, the top bar and the buttons that switch
 * scenes. Menu() seeds the prefs with KP 345 before loading, so the top test can expect the label
 * "345KP".
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	static Game Menu()
	{
		return new Game("{\"KP\": 345}").Load("menu");
	}

	[Fact]
	public void TextMenuSlidesInFromTheRightEdge()
	{
		Game game = Menu().Run(1);
		// The x after one frame is kept so that the later checks show the menu moved, not only
		// where it ended.
		float start = Host.Screen.Find(d => d.texture == "text_menu").rect.x;
		game.Run(29);
		Assert.True(start > Screen.width - 300);
		// After 30 frames in total the menu must rest inside a one-pixel band 300 pixels left of
		// the right edge.
		Assert.InRange(Host.Screen.Find(d => d.texture == "text_menu").rect.x, Screen.width - 300, Screen.width - 299);
	}

	[Fact]
	public void ItemGetWindowGrowsAndClosesOnATap()
	{
		Game game = Menu().Run(5);
		float small = Host.Screen.Find(d => d.kind == "window").rect.width;
		game.Run(30);
		Assert.True(small < Host.Screen.Find(d => d.kind == "window").rect.width);
		Assert.Contains("label [item_icon]", game.Screen);
		game.Tap(360, 640).Run(1);
		Assert.DoesNotContain("window", game.Screen);
		// The ItemGet object must be gone, not only its window hidden.
		Assert.Null(GameObject.Find("ItemGet"));
	}

	[Fact]
	public void MenuTopShowsKpAndLeadsToTheMainScreen()
	{
		Game game = Menu().Run(2);
		Assert.Contains("label \"345KP\"", game.Screen);
		Assert.Contains("label \"\" [top_award]", game.Screen);
		Assert.Contains("box \"\" [menu_bar]", game.Screen);
		game.Tap(585, 70).Run(30);
		Assert.True(game.Logged("scene: Main"));
		Assert.NotNull(GameObject.Find("Shoot"));
		Assert.False(game.Logged("exception"));
	}

	[Fact]
	public void MainButtonsLeadToSugorokuAndSleep()
	{
		Game game = Menu().Run(2).Tap("btn_sugoroku").Run(30);
		Assert.True(game.Logged("scene: Sugoroku"));
		game = Menu().Run(2).Tap("btn_sleep").Run(30);
		Assert.True(game.Logged("scene: 'sleep' is not part of this code"));
	}

	[Fact]
	public void TestPopupShowsItsPopup()
	{
		Game game = new Game().Load("popup").Run(30);
		Assert.Contains("window \"TestPopup\"", game.Screen);
		game.Tap("はい").Run(2);
		Assert.DoesNotContain("window", game.Screen);
	}
}
