/*
 * Shop list entries. A negative price marks an entry as not yet available. ItemListData is an
 * always-usable cake item that ignores price and KP.
 */
using UnityEngine;

public class ListData
{
	public string name;			//名前
	public int id;				//IDここでは使わないから文字列は外す
	public string save_key;		//セーブデータ用の敵数と思ってください
	public int type;			//メニューのところのtypeですそれ以上でもそれ以下でもないです
	public int price;			//価格
	public int icon_index;		//アイコンの位置 スプライトの方で設定してください
	public bool un_use;	//使用不可ならtrue

	public virtual string GetPriceView()
	{
		// A negative price shows "---", or the Japanese placeholder text.
		if( price < 0 )
		{
			string _s = "---";
			if(Common.GetLanguage().Equals("Japanese")) {
				_s = "準備中";
			}
			return _s;
		}
		return ""+price;
	}

	public virtual bool Disable()
	{
		if( price < 0 )
		{
			return true;
		}
		return false;
	}

	public virtual bool CheckNg()
	{
		// Affordable means 0 <= price <= KP; price 100 with 150 KP passes, and any negative price
		// fails.
		if(price <= SaveData.KP && price >= 0)
		{
			return true;
		}
		return false;
	}

	public virtual string GetDialogView()
	{
		string _last = "\nbuy it? ";
		if(Common.lang.Equals("Japanese")) {
			_last = "\nを購入しますか？";
		}
		return "「"+name+"」" + _last;
	}
}


public class ItemListData : ListData
{
	public override string GetPriceView()
	{
		string _s = "Use";
		if(Common.lang.Equals("Japanese")) {
			_s = "使う";
		}
		return _s;
	}

	public override string GetDialogView()
	{
		// The dialog text includes the cake info string from Common.
		string _last = "use it?\n("+Common.GetItemInfo("cake",1)+")";
		if(Common.lang.Equals("Japanese")) {
			_last = "ケーキを使いますか？\n("+Common.GetItemInfo("cake",1)+")";
		}
		return _last;
	}

	public override bool Disable ()
	{
		return false;
	}
	public override bool CheckNg()
	{
		return true;
	}
}
