/*
 * Base behaviour for the game's scenes: tap tracking, dialog answers, digit drawing, a popup stack
 * and a JSON fetch over HTTP. createPopup stages popups in m_PopupTemp. popupUpdate, called from
 * Update, moves them into m_Popup and destroys finished ones, while popupGUI draws them from
 * OnGUI. connect runs as a coroutine and hands the parsed array to the overridable ConnectResult.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using MiniJSON;
using System;

/// <summary>
/// 最初に継承
/// </summary>
public class Scene:BaseBehaviour
{

	public bool m_tap_on_frame;
	public bool m_tap_on;
	public bool m_tap_off_frame;
	public Vector2 m_tap_pos;


	/// <summary>
	/// 選択結果を取る
	/// </summary>
	/// <value>The select.</value>
	public int Select{
		get;
		set;
	}
	
	/// <summary>
	/// ログインボーナスの選択肢
	/// </summary>
	/// <value>The select.</value>
	public int LoginBonusSelect {
		get;
		set;
	}


	/// <summary>
	/// ダイアログのフィードバック
	/// </summary>

	public virtual void selectDialog(string _id,int _select,int _value=0)
	{
		// Dialogs report the chosen option here; createPopup resets Select to -1 so a caller can
		// tell when an answer has arrived.
		Select = _select;
	}
	public virtual void selectItemPopup()
	{

	}
	public Texture m_num_tex;//数字のテクスチャ

	/// <summary>
	/// 自由ウィンドウを描きます
	/// </summary>

	public void drawLabel(float x,float y,Texture _tex)
	{
		// Drawn at the texture's own pixel size, not scaled by BaseScaleX.
		GUI.Label(new Rect(x,y,_tex.width,_tex.height),_tex);
	}
	
	/// <summary>
	/// エラーチェック
	/// </summary>
	public bool checkError(IList list)
	{
		if(Common.GetLanguage().Equals("Japanese"))
		{
			DialogManager.Instance.SetLabel("はい","いいえ","閉じる");
		}else{
			DialogManager.Instance.SetLabel("Yes","No","Close");
		}
		// Only an error whose errcode is "versionup" is handled: it opens a submit dialog that
		// launches the error's url and returns true at once; anything else gives false.
		foreach(IDictionary data2 in list){
			if(data2.Contains("error"))
			{
				IDictionary error = (IDictionary)data2["error"];
				if((string)error["errcode"]=="versionup")
				{
					string _cap = string.Empty;
					if(Common.lang.Equals("Japanese")){
						_cap= (string)error["message"];
					}else{
						_cap = "It is a need to update the application";
					}

					DialogManager.Instance.ShowSubmitDialog(_cap,(bool result)=>{
						Application.OpenURL((string)error["url"]);
					});
					return true;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// 数値を０で桁数設定して返す
	/// </summary>
	string ZEROPAD(int num,int keta)
	{
		string str_num = ""+num;
		
		string zero="";
		
		int n_keta=0;
		int t_work=num;
		
		// n_keta ends as the digit count minus one, and zeros fill up to keta; e.g. 7 with keta 4
		// gives "0007", and keta -1 adds none.
		while (true) {
			
			if(t_work < 10)
			{
				break;
			}
			t_work /= 10;
			n_keta++;
		}
		for (int i = n_keta+1; i<keta; i++) {
			
			zero += "0";
			
		}
		
		return zero+str_num;
	}


	/// <summary>
	/// 数字を描画する
	/// </summary>
	public void drawNumber(float x,float y,int num,int keta=-1)
	{
		
		// 数値取得
		string str_num = ZEROPAD(num,keta);


		GUI.skin.label.fontSize=FontSize(38);
		GUI.Label(new Rect(x,y,300,SetViewScale(64,1.0f)), ""+str_num);
	
	}


	/// <summary>
	/// その文字画像を送ると数字を描画する
	/// </summary>
	public void drawTexNumber(float _x,float _y,int _num,Texture _tex,float scale=1.0f,int _layout=0,int _keta=-1)
	{
		ArrayList temp_array = new ArrayList();
		
		// The texture is a strip of ten equal digit cells, 0 to 9, each a tenth of the UV width.
		int offset = _tex.width/10;
		float uv_width=1.0f/10;
		int temp = _num;
		// Digits come out lowest first and are inserted at the front, so the list reads most
		// significant first; 0 yields one digit, 305 yields [3, 0, 5].
		while (true) {
			
			temp_array.Insert(0,temp%10);
			if(temp < 10)
			{
				break;
			}
			temp /= 10;
		}
		
		int count=0;

		// レイアウトによって、中央か否か
		int totalOffset=0;
		if(_layout == 1)
		{
			// Layout 1 shifts left by half the total width to centre the number on _x.
			totalOffset = (int)(-offset*scale*temp_array.Count)/2;
		}

		
		foreach(int c in temp_array)
		{
			float x = uv_width*c;
			GUI.DrawTextureWithTexCoords(new Rect(_x+totalOffset+(offset*scale*count),_y,offset*scale,_tex.height*scale),_tex,new Rect(x,0,uv_width,1));
			count++;
		}
	}

	public void drawTexNumber2(float _x,float _y,int _num,Texture _tex,float scale=1.0f,int _layout=0,int _keta=-1)
	{
		ArrayList temp_array = new ArrayList();
		
		// The strip here has eleven cells, and digits are spaced a fixed 40*scale apart whatever
		// the cell width.
		int offset = _tex.width/11;
		float uv_width=1.0f/11;
		int temp = _num;
		while (true) {
			
			temp_array.Insert(0,temp%10);
			if(temp < 10)
			{
				break;
			}
			temp /= 10;
		}
		
		int count=0;
		
		// レイアウトによって、中央か否か
		int totalOffset=0;
		if(_layout == 1)
		{
			totalOffset = (int)(-40*scale*temp_array.Count)/2;
		}
		
		
		foreach(int c in temp_array)
		{
			float x = uv_width*c;
			GUI.DrawTextureWithTexCoords(new Rect(_x+totalOffset+(40*count*scale),_y,offset*scale,_tex.height*scale),_tex,new Rect(x,0,uv_width,1));
			count++;
		}
	}


	/// <summary>
	/// ポップアップを表示する
	/// </summary>
	public ArrayList m_Popup=new ArrayList();// ポップアップリスト
	/// <summary>
	/// Popups created during OnGUI wait here until popupUpdate moves them into m_Popup outside the
	/// GUI pass.
	/// </summary>
	public ArrayList m_PopupTemp=new ArrayList();// ポップアップリスト


	public GameObject m_loading;
	public GameObject m_pop_dialog;
	public GameObject m_pop_login;
	public GameObject m_pop_item;
	public GameObject m_pop_sugoroku;

	public void AddPopup(GameObject _pop)
	{
		m_PopupTemp.Add(_pop);
	}

	public bool CheckPopup()
	{
		if(m_Popup.Count>0)return true;
		if(m_PopupTemp.Count>0)return true;

		return false;
	}

	/// <summary>
	/// GUI描画ループ。
	/// ポップアップを追加する際は追加した順番に描画すること
	/// </summary>
	public void popupGUI()
	{
		for (int count=0;count<m_Popup.Count;count++)
		{
			GameObject _obj = (GameObject)m_Popup[count];
			PopupBase _base = _obj.GetComponent<PopupBase>();


			// 最新ポップアップは、アクティブにする
			if(count == m_Popup.Count-1)
			{
				GUI.color = new Color(1.0f,1.0f,1.0f);
				_base.Exec ();
				_base.Draw ();
			}else
			{
				// Earlier popups are dimmed to half brightness and drawn without Exec, which only
				// the topmost one gets.
				GUI.color = new Color(0.5f,0.5f,0.5f);
				_base.Draw ();
			}


		}

	}

	/// <summary>
	/// Popups the update.
	/// </summary>
	/// <returns><c>true</c>, if ポップアップがあったら、 <c>false</c> otherwise.</returns>
	public bool popupUpdate()
	{
		// なぜAddしたかというとGUIでのAdd処理は行わない為
		foreach(GameObject _obj in m_PopupTemp)
		{
			m_Popup.Add(_obj);
		}
		m_PopupTemp.Clear();
		
		if(m_Popup.Count>0)
		{
			// 最後のものを消す
			int kesu=-1;
			// The downward scan overwrites kesu, so it ends at the lowest finished index and only
			// one popup is destroyed per call; finished popups at 1 and 3 go on two successive
			// calls.
			for (int count=m_Popup.Count-1;count >= 0;count--)
			{
				GameObject _obj = (GameObject)m_Popup[count];
				PopupBase _base = _obj.GetComponent<PopupBase>();
				if(_base.m_end)
				{
					Debug.Log ("kesu ");
					kesu = count;
				}
			}
			
			if(kesu >=0)
			{
				GameObject _obj = (GameObject)m_Popup[kesu];
				Destroy(_obj);
				m_Popup.RemoveAt(kesu);
			}
			
			// True means popups existed when this call began, even if the last one was just
			// removed.
			return true;
		}
		return false;
	}

	private void Draw()
	{

	}

	/// <summary>
	/// create popup
	/// </summary>
	public PopupBase createPopup(int _type,PopupParam _param = null)
	{
		GameObject _obj=null;
		// _type must be 0 to 3; any other value leaves _obj null before GetComponent.
		switch(_type)
		{
		// ログイン
		case 0:
			_obj = (GameObject)Instantiate(m_pop_login);
			break;

		// ダイアログ
		case 1:
			_obj = (GameObject)Instantiate(m_pop_dialog);
			Select = -1;
			break;

		// アイテム
		case 2:
			_obj = (GameObject)Instantiate(m_pop_item);
			break;

		// すごろく	
		case 3:
			Debug.Log ("popop:"+m_pop_sugoroku);
			_obj = (GameObject)Instantiate(m_pop_sugoroku);
			break;
		}

		PopupBase _popup = _obj.GetComponent<PopupBase>();

		_popup.m_type = _type;
		_popup.m_parent = this;

		// アラインでは遅いのでInitで座標の登録してしまう
		_popup.Init (_param);

		// ポップアップに追加
		AddPopup (_obj);

		return _popup;
	}


	/// <summary>
	/// タップ判定を行います
	/// メニューを呼び出すのにタッチ情報が必要なため
	/// </summary>
	public void TapOn()
	{
		// On Android only the first touch is tracked; m_tap_on_frame is true just in the frame it
		// begins, and ending the touch sets the position to -1, -1.
		if(Application.platform==RuntimePlatform.Android)
		{
			m_tap_on_frame = false;
			if( Input.touchCount >0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					m_tap_on_frame = true;
					m_tap_pos.x = Input.GetTouch(0).position.x;
					// Input measures y from the bottom and GUI from the top, so y is flipped.
					m_tap_pos.y = Screen.height-Input.GetTouch(0).position.y;
					m_tap_on = true;
				}
				if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					m_tap_pos.x=-1;
					m_tap_pos.y=-1;
					m_tap_on = false;
				}

				if(Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					m_tap_pos.x = Input.GetTouch(0).position.x;
					m_tap_pos.y = Screen.height-Input.GetTouch(0).position.y;
				}
			}
		}else{
			// Elsewhere the left mouse button stands in for touch.
			if(Input.GetMouseButton(0))
			{
				if(Input.GetMouseButtonDown(0))
				{
					m_tap_on_frame = true;
				}else{
					m_tap_on_frame=false;
				}
				m_tap_on = true;
				m_tap_pos.x = Input.mousePosition.x;
				m_tap_pos.y = Screen.height-Input.mousePosition.y;
			}else
			{
				m_tap_on_frame=false;
				m_tap_on=false;
				m_tap_pos.x=-1;
				m_tap_pos.y=-1;
			}
		}
	}




	/// <summary>
	/// ログイン用パラメータ
	/// </summary>
	public bool SendEndFlg
	{
		get;
		set;
	}

	/// <summary>
	/// コネクト演出
	/// </summary>
	public void drawConnect()
	{
		m_loading.SetActive(true);
	}

	public IEnumerator connect(string url,string command,Scene _scene)
	{
		SendEndFlg = false;

		WWW www = new WWW(url);
		float startTime = Time.time;
		while(!www.isDone && (Time.time - startTime) < 5)
		{
			_scene.drawConnect() ;
			yield return www;
		}
		
		m_loading.SetActive(false);
		string strFromByte= System.Text.Encoding.UTF8.GetString(www.bytes);
		www.Dispose();
		Debug.Log ("connect str:"+url);

		// The response must be a JSON array; text that does not parse ends the coroutine without
		// calling ConnectResult.
		IList ret = (IList)MiniJSON.Json.Deserialize(strFromByte);
		if( ret == null )
		{
			yield break;
		}

		_scene.ConnectResult (command,ret);


	}

	public virtual void ConnectResult(string command,IList _result)
	{


	}
	
}
