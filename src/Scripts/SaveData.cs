/*
 * Static accessors over PlayerPrefs: each property reads and writes one key. Defaults are 0 or
 * empty, except Tention (Common.TENTION_MAX), Award and Dress (1) and BGM (100). Day and month
 * stamps from the local clock decide login counting, the daily bonus, and which monthly bonus
 * squares count as taken. Per-id flags are separate int keys named prefix plus id. The play
 * helpers start an AudioSource only when one is given.
 */
using UnityEngine;
using System;

/// <summary>
/// セーブデータ (PlayerPrefs に残す)
/// </summary>
public static class SaveData
{
	/// ゲームサーバーのURL。環境変数 POKEKANO_HOST で変えられる
	public static string HOST = Environment.GetEnvironmentVariable("POKEKANO_HOST") ?? "http://ranking.example/poke2/php/";

	public static string Name { get { return PlayerPrefs.GetString("Name"); } set { PlayerPrefs.SetString("Name", value); } }
	public static string UID { get { return PlayerPrefs.GetString("UID"); } set { PlayerPrefs.SetString("UID", value); } }
	public static int KP { get { return PlayerPrefs.GetInt("KP"); } set { PlayerPrefs.SetInt("KP", value); } }
	// 今までに得たKPの合計
	public static int ALLKP { get { return PlayerPrefs.GetInt("ALLKP"); } set { PlayerPrefs.SetInt("ALLKP", value); } }
	public static int Tention { get { return PlayerPrefs.GetInt("Tention", Common.TENTION_MAX); } set { PlayerPrefs.SetInt("Tention", value); } }
	public static int Cake { get { return PlayerPrefs.GetInt("Cake"); } set { PlayerPrefs.SetInt("Cake", value); } }
	public static int COMBO { get { return PlayerPrefs.GetInt("COMBO"); } set { PlayerPrefs.SetInt("COMBO", value); } }
	public static int RushA { get { return PlayerPrefs.GetInt("RushA"); } set { PlayerPrefs.SetInt("RushA", value); } }
	public static int RushB { get { return PlayerPrefs.GetInt("RushB"); } set { PlayerPrefs.SetInt("RushB", value); } }
	public static int RushC { get { return PlayerPrefs.GetInt("RushC"); } set { PlayerPrefs.SetInt("RushC", value); } }
	public static int LoginCount { get { return PlayerPrefs.GetInt("LoginCount"); } set { PlayerPrefs.SetInt("LoginCount", value); } }
	public static int SleepTimeAll { get { return PlayerPrefs.GetInt("SleepTimeAll"); } set { PlayerPrefs.SetInt("SleepTimeAll", value); } }
	public static int SNSCount { get { return PlayerPrefs.GetInt("SNSCount"); } set { PlayerPrefs.SetInt("SNSCount", value); } }
	public static int Award { get { return PlayerPrefs.GetInt("Award", 1); } set { PlayerPrefs.SetInt("Award", value); } }
	public static int Dress { get { return PlayerPrefs.GetInt("Dress", 1); } set { PlayerPrefs.SetInt("Dress", value); } }
	public static string Hair { get { return PlayerPrefs.GetString("Hair"); } set { PlayerPrefs.SetString("Hair", value); } }
	public static string Accessory { get { return PlayerPrefs.GetString("Accessory"); } set { PlayerPrefs.SetString("Accessory", value); } }
	public static string Picture { get { return PlayerPrefs.GetString("Picture"); } set { PlayerPrefs.SetString("Picture", value); } }
	public static int Ranking { get { return PlayerPrefs.GetInt("Ranking"); } set { PlayerPrefs.SetInt("Ranking", value); } }
	public static int LoveChance { get { return PlayerPrefs.GetInt("LoveChance"); } set { PlayerPrefs.SetInt("LoveChance", value); } }
	public static int BGM { get { return PlayerPrefs.GetInt("BGM", 100); } set { PlayerPrefs.SetInt("BGM", value); } }

	/// いまの称号の名前
	public static string AwardText
	{
		get
		{
			string text;
			// The current award id is looked up as a string key, e.g. Award 3 looks up "3"; an
			// unknown id gives an empty string.
			return Common.AwardTextList.TryGetValue("" + Award, out text) ? text : string.Empty;
		}
	}

	/// <summary>
	/// Today is the local date as yyyyMMdd and Month is yyyyMM parsed to an int, so they change at
	/// local midnight and at each new month.
	/// </summary>
	private static string Today { get { return DateTime.Now.ToString("yyyyMMdd"); } }
	private static int Month { get { return int.Parse(DateTime.Now.ToString("yyyyMM")); } }

	/// 今日のログインボーナスがまだならtrue (受け取った日を残す)
	public static bool LoginBonusFlg
	{
		// True whenever the stored bonus day differs from today, including when it was never
		// stored.
		get { return PlayerPrefs.GetString("LoginBonusDay") != Today; }
		// Setting true clears the stored day so the bonus is offered again; setting false records
		// today.
		set { PlayerPrefs.SetString("LoginBonusDay", value ? string.Empty : Today); }
	}

	/// 新しい日ならログイン回数を数え、ボーナスを受け取れるか返す
	public static bool GetLoginBonusFlg()
	{
		// LoginCount rises at most once per local day however often this is called.
		if (PlayerPrefs.GetString("LoginDay") != Today)
		{
			PlayerPrefs.SetString("LoginDay", Today);
			LoginCount++;
		}
		return LoginBonusFlg;
	}

	/// <summary>
	/// Any positive value counts as set; a missing key reads 0, which is false.
	/// </summary>
	public static bool GetFlag(string _key) { return PlayerPrefs.GetInt(_key) > 0; }
	public static void SetFlag(string _key, int _value) { PlayerPrefs.SetInt(_key, _value); }

	// 聞いた台詞
	public static bool GetMessageA(int _id) { return GetFlag("MessageA" + _id); }
	public static bool GetMessageB(int _id) { return GetFlag("MessageB" + _id); }
	public static bool GetMessageC(int _id) { return GetFlag("MessageC" + _id); }
	public static void SetMessageA(int _id) { SetFlag("MessageA" + _id, 1); }
	public static void SetMessageB(int _id) { SetFlag("MessageB" + _id, 1); }
	public static void SetMessageC(int _id) { SetFlag("MessageC" + _id, 1); }

	/// 今月のログインボーナスのマス (受け取った月を残すので、月が変われば空になる)
	public static bool GetLogin(int _index) { return PlayerPrefs.GetInt("Login" + _index) == Month; }
	public static void SetLogin(int _index)
	{
		// Taking a square also marks today's bonus as received.
		PlayerPrefs.SetInt("Login" + _index, Month);
		LoginBonusFlg = false;
	}

	// 取った称号
	public static bool GetAwardList(int _id) { return GetFlag("Award" + _id); }
	public static void SetAwardList(int _id) { SetFlag("Award" + _id, 1); }

	public static void SetPrize(string _key, int _value) { PlayerPrefs.SetInt(_key, _value); }

	public static void AddKp(int _value)
	{
		// Both totals rise by the same value, and a negative value lowers both.
		KP += _value;
		ALLKP += _value;
	}

	public static void playSe(AudioSource _audio)
	{
		// A null source is ignored.
		if (_audio != null)
		{
			_audio.Play();
		}
	}

	public static void playVoice(AudioSource _audio)
	{
		// Voices go through the same path as sound effects.
		playSe(_audio);
	}

	public static void playBGM(AudioSource _audio)
	{
		if (_audio != null)
		{
			// The 0–100 setting is divided by 100f, e.g. 50 gives volume 0.5.
			_audio.volume = BGM / 100f;
			_audio.Play();
		}
	}
}
