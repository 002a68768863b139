/*
 * Shared game data and rules. JSON tables under Resources are read through LoadJson into IList and
 * IDictionary trees, and the other members either walk those trees on each call or keep typed
 * copies. Awards and Pictures build their lists only while the list is empty, LoginBonusList keeps
 * its array until it is set back to null, and StageList, DressList, AwardTextList and FindData
 * re-read the file every time. The item helpers switch on the same type strings, "point", "cake"
 * and "dress", to name, describe or grant an item through SaveData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MiniJSON;

/// <summary>
/// ゲーム共通のデータと処理
/// </summary>
public static class Common
{
	/// <summary>
	/// NONE is -1, so the rest number from 0: VOICE is 0 and CUSTOM is 6.
	/// </summary>
	public enum LIST_TYPE
	{
		LIST_TYPE_NONE = -1,
		LIST_TYPE_VOICE,
		LIST_TYPE_AWARD,
		LIST_TYPE_PICTURE,
		LIST_TYPE_PRESENT,
		LIST_TYPE_PRIZE,
		LIST_TYPE_RANKING,
		LIST_TYPE_CUSTOM,
	}

	// テンションの最大値 (ケーキで満タンになる)
	public const int TENTION_MAX = 1000;
	// リズムゲーム一回分のテンション
	public const int GAME_TENTION = 100;

	/// <summary>
	/// Read once when the class initializes. Each language choice below compares this string with
	/// "Japanese", so any other language takes the English path.
	/// </summary>
	public static string lang = Application.systemLanguage.ToString();
	public static LIST_TYPE gListType = LIST_TYPE.LIST_TYPE_NONE;

	public static string GetLanguage()
	{
		return lang;
	}

	/// 称号
	public class Award
	{
		public int id;
		public int category;
		public uint type;
		public int value;
		public string name;
		public string conf;
	}

	/// 背景画像
	public class Picture
	{
		public int category;
		public string name;
		public int price;
	}

	/// 服
	public class Dress
	{
		public uint category;
		public int type;
		public string name;
		public int price;
		public string comment;

		public Dress(uint _category, int _type, string _name, int _price, string _comment)
		{
			category = _category;
			type = _type;
			name = _name;
			price = _price;
			comment = _comment;
		}
	}

	public static List<Dress> Dresses = new List<Dress>();
	private static List<Award> m_awards = new List<Award>();
	private static List<Picture> m_pictures = new List<Picture>();
	private static IList m_login_bonus;

	/// <summary>
	/// Resources の JSON を読む (_lang なら英語は Json/ から)
	/// </summary>
	private static IList LoadJson(string _name, bool _lang = false)
	{
		// Json/ is used only for a _lang load in a language other than Japanese. With _lang false,
		// as for stage, picture and present, Json_jp/ is used for every language.
		string dir = (_lang && !GetLanguage().Equals("Japanese")) ? "Json/" : "Json_jp/";
		TextAsset text = Resources.Load(dir + _name) as TextAsset;
		// The root must be a JSON array. A missing asset leaves text null, so ToString throws, and
		// a root object fails the IList cast.
		return (IList)Json.Deserialize(text.ToString());
	}

	// ID の合う行の data を返す
	private static IList FindData(string _name, int _id)
	{
		foreach (IDictionary data in LoadJson(_name))
		{
			// Unboxing to long before int requires each number to arrive boxed as long. The first
			// row whose id matches wins.
			if ((int)(long)data["id"] == _id)
			{
				return (IList)data["data"];
			}
		}
		return null;
	}

	public static IList StageList
	{
		get { return LoadJson("stage"); }
	}

	public static IList LoginBonusList
	{
		get
		{
			if (m_login_bonus == null)
			{
				m_login_bonus = (IList)((IDictionary)LoadJson("login_bonus")[0])["bonus"];
			}
			return m_login_bonus;
		}
		set { m_login_bonus = value; }
	}

	public static IDictionary GetLoginBonus(int i)
	{
		return (IDictionary)LoginBonusList[i];
	}

	public static IList DressList
	{
		get { return LoadJson("dress", true); }
	}

	/// 空なら読み直す (一覧を開くたびに Clear される)
	public static List<Award> Awards
	{
		get
		{
			// The list refills only when it is empty, so a change of language shows only after the
			// list is cleared.
			if (m_awards.Count == 0)
			{
				foreach (IDictionary d in LoadJson("award", true))
				{
					Award a = new Award();
					a.id = (int)(long)d["id"];
					a.category = (int)(long)d["category"];
					a.type = (uint)(long)d["type"];
					a.value = (int)(long)d["value"];
					a.name = (string)d["name"];
					a.conf = (string)d["conf"];
					m_awards.Add(a);
				}
			}
			return m_awards;
		}
	}

	public static List<Picture> Pictures
	{
		get
		{
			if (m_pictures.Count == 0)
			{
				foreach (IDictionary d in LoadJson("picture"))
				{
					Picture p = new Picture();
					p.category = (int)(long)d["category"];
					p.name = (string)d["name"];
					p.price = (int)(long)d["price"];
					m_pictures.Add(p);
				}
			}
			return m_pictures;
		}
	}

	/// 称号ID → 称号名
	public static Dictionary<string, string> AwardTextList
	{
		get
		{
			Dictionary<string, string> list = new Dictionary<string, string>();
			foreach (IDictionary d in LoadJson("award", true))
			{
				// Keys are the id as text, so id 3 is stored as "3". A repeated id keeps the later
				// name.
				list["" + d["id"]] = (string)d["name"];
			}
			return list;
		}
	}

	/// プレゼントの中身 (item_type, item_id)
	public static IList GetPresents(int _id)
	{
		return FindData("present", _id);
	}

	/// 服の名前(_n=0)か説明
	public static string GetDressText(int _id, int _n)
	{
		foreach (IDictionary list in DressList)
		{
			foreach (IDictionary d in (IList)list["dress"])
			{
				if ((int)(long)d["item_id"] == _id)
				{
					// An _n of 0 gives item_value, and any other number gives item_comment. The
					// first matching item_id across all groups wins.
					return (string)(_n == 0 ? d["item_value"] : d["item_comment"]);
				}
			}
		}
		return string.Empty;
	}

	public static string GetItemName(string _type, int _id)
	{
		bool jp = GetLanguage().Equals("Japanese");
		switch (_type)
		{
		case "point":
			return jp ? "ハッピーポイント" : "HappyPoint";
		case "cake":
			return jp ? "ケーキ" : "Cake";
		case "dress":
			return GetDressText(_id, 0);
		}
		return string.Empty;
	}

	public static string GetItemInfo(string _type, int _id)
	{
		bool jp = GetLanguage().Equals("Japanese");
		switch (_type)
		{
		case "point":
			return jp ? "ハッピーポイントが増えます" : "Your HappyPoint increases.";
		case "cake":
			return jp ? "彼女のテンションが満タンになります" : "Her tension becomes full.";
		case "dress":
			return GetDressText(_id, 1);
		}
		return string.Empty;
	}

	/// <summary>
	/// アイテムを受け取る
	/// </summary>
	public static void ReceivePresent(string _type, int _id, int _value)
	{
		switch (_type)
		{
		case "point":
			// Unknown types are ignored. Dress does not use _value; it sets a flag keyed by id, so
			// id 8 sets Dress8.
			SaveData.AddKp(_value);
			break;
		case "cake":
			SaveData.Cake += _value;
			break;
		case "dress":
			SaveData.SetFlag("Dress" + _id, 1);
			break;
		}
	}

	/// プレゼントリンク (…?item=8) のアイテムID。なければ-1
	public static int GetPresentItem(string _uri)
	{
		Match m = Regex.Match(_uri, "item=([0-9]+)");
		if (m.Success)
		{
			return int.Parse(m.Groups[1].Value);
		}
		return -1;
	}

	/// テンションの段階 0:疲れ ～ 3:絶好調
	public static int GetTentionType()
	{
		// Tention times 4, divided by 1001: 250 gives 0, 251 gives 1, 501 gives 2, and 751 to 1000
		// give 3. The +1 keeps 1000 at 3 rather than 4.
		return SaveData.Tention * 4 / (TENTION_MAX + 1);
	}

	public static bool CheckGameTention()
	{
		return SaveData.Tention >= GAME_TENTION;
	}

	/// すごろくの称号の取得率(%)
	public static int GetSugorokuPer()
	{
		int all = 0, got = 0;
		foreach (IDictionary data in LoadJson("sugoroku"))
		{
			foreach (object key in data.Keys)
			{
				foreach (IDictionary d in (IList)data[key])
				{
					all++;
					if (SaveData.GetAwardList((int)(long)d["award_id"]))
					{
						got++;
					}
				}
			}
		}
		// The percentage rounds down, so 2 of 3 gives 66. A file with no cells returns 0 instead
		// of dividing by zero.
		return all == 0 ? 0 : got * 100 / all;
	}

	/// 眠っている間 (終わる時刻を SleepEnd に残す) はtrue
	public static bool IsSleep()
	{
		long end;
		// SleepEnd holds DateTime ticks as text. A missing or unparsable value counts as awake.
		return long.TryParse(PlayerPrefs.GetString("SleepEnd"), out end) && System.DateTime.Now.Ticks < end;
	}

	/// 新しく登録したプレイヤーの初期値 (SaveData の既定値に戻す)
	public static void gameInit()
	{
		string[] keys = { "KP", "ALLKP", "Tention", "Cake", "COMBO", "RushA", "RushB", "RushC", "LoginCount", "SleepTimeAll",
			"SNSCount", "Award", "Dress", "Hair", "Accessory", "Picture", "Ranking", "LoveChance" };
		foreach (string key in keys)
		{
			// Keys outside this list, such as Name or per-item flags like Dress8, are left in
			// place.
			PlayerPrefs.DeleteKey(key);
		}
	}
}
