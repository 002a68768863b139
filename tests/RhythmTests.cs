/*
 * Plays the rhythm scene, loaded as "rhytm", from stage select through play to the result, and
 * reads progress from the log lines STATE:0, STATE:1 and STATE:2 and from the Rhythm component.
 * Select() seeds the prefs and runs 60 frames so the select screen is drawn. Play() then acts as
 * an automatic player that taps each heart as it reaches the button row. Tests check the tension
 * cost, scoring into KP, the hi score and COMBO prefs, unlocking the next stage, pause, retry, and
 * that notes sharing a frame all fall.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class RhythmTests
{
	static Game Select(string prefs = "{}")
	{
		return new Game(prefs).Load("rhytm").Run(60);
	}

	static Rhythm Main { get { return Host.Objects.Find(o => o.name == "Rhythm").GetComponent<Rhythm>(); } }
	static int Great { get { return Main.getResultValue().great; } }

	/// 落ちてくるハートがボタンに届くときにボタンを押す
	static Game Play(Game game)
	{
		// Stops on STATE:2 or after 1500 iterations, so a stalled game fails an assertion instead
		// of hanging.
		for (int i = 0; i < 1500 && !game.Logged("STATE:2"); i++)
		{
			// A heart is due when its vertical centre lies in [960, 972); it is tapped 7 pixels
			// right of its centre at y 980, and otherwise one frame passes.
			Host.Drawn heart = Host.Screen.Find(d => d.texture == "heart" && d.rect.y + d.rect.height / 2 >= 960 && d.rect.y + d.rect.height / 2 < 972);
			if (heart != null) game.Tap(heart.rect.x + heart.rect.width / 2 + 7, 980);
			else game.Run(1);
		}
		return game.Run(60);
	}

	[Fact]
	public void SelectShowsAreasAndStages()
	{
		Game game = Select("{\"score_stage0101\": 77}");
		Assert.Contains("[area01_name]", game.Screen);
		Assert.Contains("label \"はじめてのデート\"", game.Screen);
		Assert.Contains("label \"[HI SCORE]\\n 77\"", game.Screen);
		Assert.DoesNotContain("放課後の約束", game.Screen);
		// Dragging from x 450 to 50 in 50-pixel steps, one frame per step, swipes the list to the
		// next area.
		Input.Press(450, 380);
		game.Run(1);
		for (int x = 400; x >= 50; x -= 50) { Input.Move(x, 380); game.Run(1); }
		Input.Release();
		game.Run(60);
		Assert.Contains("[area02_name]", game.Screen);
		Assert.Contains("label \"海辺のおさんぽ\"", game.Screen);
	}

	[Fact]
	public void ClearedStageOpensTheNext()
	{
		Game game = Select("{\"map_stage0101\": 1}");
		Assert.Contains("label \"放課後の約束\"", game.Screen);
		Assert.Contains("[HI SCORE]\\n ---", game.Screen);
	}

	[Fact]
	public void DecideSpendsTensionAndTooLittleCannotStart()
	{
		Game game = Select().Tap("決定").Run(1);
		Assert.True(game.Logged("STATE:1"));
		// One start costs 100 tension from the maximum; with only 99 the decide tap does not start
		// play and tension is unchanged.
		Assert.Equal(Common.TENTION_MAX - 100, SaveData.Tention);
		game = Select("{\"Tention\": 99}").Tap("決定").Run(1);
		Assert.False(game.Logged("STATE:1"));
		Assert.Equal(99, SaveData.Tention);
	}

	[Fact]
	public void PlayJudgesTapsAndEndsOnTheResult()
	{
		Game game = Play(Select().Tap("決定"));
		// 12 greats give 24 KP and a hi score of 24, so each great is worth 2 here; COMBO is 12
		// because no heart was missed.
		Assert.Equal(12, Great);
		Assert.Contains("label \"0012\"", game.Screen);
		Assert.Contains("button \"Retry\"", game.Screen);
		Assert.Equal(24, SaveData.KP);
		Assert.Equal(24, PlayerPrefs.GetInt("score_stage0101"));
		Assert.Equal(12, SaveData.COMBO);
		Assert.True(SaveData.GetFlag("map_stage0101"));
		game.Tap("End").Run(60);
		Assert.True(game.Logged("STATE:0"));
		Host.Quit();
		// The select screen is rebuilt from the prefs file's text, so the hi score and the unlock
		// must have been written to it.
		game = Select(System.IO.File.ReadAllText(Host.PrefsFile));
		Assert.Contains("label \"[HI SCORE]\\n 24\"", game.Screen);
		Assert.Contains("label \"放課後の約束\"", game.Screen);
	}

	[Fact]
	public void MissedHeartsBreakTheCombo()
	{
		// 900 frames without taps let hearts pass as misses; the seeded COMBO 30 and hi score 50
		// must survive a run that scored nothing.
		Game game = Select("{\"COMBO\": 30, \"score_stage0101\": 50}").Tap("決定").Run(900);
		Rhythm rhythm = Main;
		Assert.True(rhythm.getResultValue().miss > 0);
		Assert.Equal(0, rhythm.getResultValue().great);
		game.Run(300);
		Assert.Equal(30, SaveData.COMBO);
		Assert.Equal(50, PlayerPrefs.GetInt("score_stage0101"));
	}

	[Fact]
	public void PoppedButtonJudgesAtItself()
	{
		Game game = Select("{\"map_stage0101\": 1, \"map_stage0102\": 1}");
		Host.Drawn decide = Host.Screen.Find(d => d.text == "決定");
		game.Tap(decide.rect.x + 100, decide.rect.y + 30).Run(1);
		Rhythm rhythm = Main;
		UIButton2 target = null;
		for (int i = 0; i < 1000 && target == null; i++)
		{
			game.Run(1);
			// Looks from button 1 on for a heart in the same column, 1 to 12 pixels above it, and
			// more than 100 away from button 0 after one frame's fall of 12, so only the tapped
			// button can judge it.
			for (int b = 1; b < rhythm.m_btns.Count && target == null; b++)
			{
				UIButton2 btn = (UIButton2)rhythm.m_btns[b], first = (UIButton2)rhythm.m_btns[0];
				foreach (UIHeart heart in rhythm.m_hearts)
				{
					// 最初のボタンからは遠く、このボタンには次のフレームで届くハート
					if (heart.X == btn.X && btn.Y - heart.Y > 0 && btn.Y - heart.Y <= 12 && Vector2.Distance(new Vector2(first.X, first.Y), new Vector2(heart.X, heart.Y + 12)) > 100) target = btn;
				}
			}
		}
		// A tap at the target's own position must count as one great and no miss.
		game.Tap(target.X, target.Y);
		Assert.Equal(1, Great);
		Assert.Equal(0, Main.getResultValue().miss);
	}

	[Fact]
	public void PauseAsksToGoBack()
	{
		// A tap at (50, 50) during play opens the pause prompt and stops the BGM; いいえ resumes play
		// and はい returns to select.
		Game game = Select().Tap("決定").Run(150).Tap(50, 50).Run(30);
		AudioSource bgm = GameObject.Find("RhythmState").audio;
		Assert.False(bgm.isPlaying);
		game.Tap("いいえ").Run(2);
		Assert.True(bgm.isPlaying);
		Assert.False(game.Logged("STATE:0\n"));
		game.Tap(50, 50).Run(30).Tap("はい").Run(2);
		Assert.True(game.Logged("STATE:0"));
		Assert.Contains("決定", game.Screen);
	}

	[Fact]
	public void RetryPlaysAgainForTension()
	{
		Game game = Play(Select().Tap("決定"));
		game.Tap("Retry").Run(1);
		// Two plays cost 200 tension and leave two STATE:1 lines.
		Assert.Equal(Common.TENTION_MAX - 200, SaveData.Tention);
		Assert.Equal(2, game.Log.FindAll(l => l.Contains("STATE:1")).Count);
	}

	[Fact]
	public void DefaultStartPlaysWithoutStageToTheResult()
	{
		Game game = new Game().Load("rhytm");
		// With m_StateInit at -1 before the first frame, play starts with no stage chosen and must
		// reach the result without an exception.
		GameObject.Find("RhythmState").GetComponent<RhythmState>().m_StateInit = -1;
		game.Run(1100);
		Assert.False(game.Logged("exception"), game.Output);
		Assert.Contains("button \"Retry\"", game.Screen);
	}

	[Fact]
	public void SimultaneousNotesAllFall()
	{
		Game game = Select().Tap("決定");
		typeof(Rhythm).GetField("m_HeartMap", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.SetValue(Main, MiniJSON.Json.Deserialize("[{\"frame\":30,\"line\":0},{\"frame\":30,\"line\":2},{\"frame\":60,\"line\":1}]"));
		game.Run(200);
		Assert.Equal(3, Main.m_hearts.Count);
	}
}
