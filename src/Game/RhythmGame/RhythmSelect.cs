/*
 * Lets the player pick a song from one area and starts it. RhythmSelect builds a paged scroll with
 * one page per entry in Common.StageList. When the page changes, refreshList rebuilds m_list with
 * UIRhythmList panels for that area, revealing each next song only after the previous one is
 * cleared. A pressed panel spends tension and hands the song data to RhythmState; a rest dialog
 * opens instead when tension is too low.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 曲選択の項目を表示する
/// </summary>
class UIRhythmList:UI
{
	public Texture m_win_icon;
	public Texture m_window;
	public Texture m_win_title_base;
	public Texture[] m_item_icons;
	public Texture m_item_icon_off;
	public Texture[] m_tex_btn;
	public string m_icon_name;
	

	public string Name {
		get;
		set;
	}
	public void Init(string _name)
	{
		base.Init();
		Name = _name;
	}
	public void SetCoins(Texture[] tex)
	{
		m_item_icons = tex;
	}
	/// <summary>
	/// Returns true only on the GUI event in which the decide button is clicked; a hidden panel
	/// draws nothing.
	/// </summary>
	public bool Draw()
	{
		if(!Show)return false;
		drawLabel(GetX(),GetY(),m_window);
		drawLabel(GetX(),GetY(),m_win_title_base);

		// 選曲のタイトル表示
		GUI.skin.label.fontSize = (int)(26*BaseScaleX);
		GUI.Label(new Rect(GetX()+180*BaseScaleX,GetY()+10*BaseScaleX,m_win_title_base.width*BaseScaleX,m_win_title_base.height*BaseScaleX),Name);

		// HiSCore
		string score="---";
		// Reads the high score that RhythmResult writes under the same score_ key; "---" means the
		// song has none yet.
		if(PlayerPrefs.HasKey("score_"+m_icon_name))
		{
			score=""+PlayerPrefs.GetInt("score_"+m_icon_name);
		}
		drawString(GetX()+SetViewScale(160,1.0f),GetY()+SetViewScale(60,1.0f),"[HI SCORE]\n "+score);

		drawLabel(GetX(),GetY(),m_win_icon);

		// These assignments change the shared skin, so later buttons in the same pass use these
		// textures.
		GUI.skin.button.active.background = (Texture2D)m_tex_btn[0];
		GUI.skin.button.normal.background = (Texture2D)m_tex_btn[1];
		GUI.skin.button.fontSize = FontSize(28);
		if (GUI.Button(new Rect(GetX()+330*BaseScaleX,GetY()+80*BaseScaleX,
		                        m_tex_btn[0].width*BaseScaleX,m_tex_btn[0].height*BaseScaleX),
		               "決定"))
		{
			return true;
		}

		return false;
	}
}
/// <summary>
/// リズムゲームのセレクト画面
/// </summary>
class RhythmSelect:Scene
{
	public Vector2 m_ScrollPos;// scroll
	public GUISkin m_skin;// スキン
	public Texture m_window;//
	public Texture m_win_icon;//	
	public Texture m_win_title_base;//
	public Texture[] m_item_icons;// coin-icons
	public Texture m_item_icon_off;// coin-icons
	public Texture[] m_tex_button;// ice-icons
	public Texture m_heart_tex;//選曲するハート
	public Texture m_heart_tex_left;//帰るハート

	public GameObject m_stateObject;// ステート

	private IList m_stage_list;// ステージデータ

	public ArrayList m_list;

	/// <summary>
	/// リズムゲームのアイドル用ラベル
	/// </summary>
	public UILabel[] m_labels;//


	private UIPageScroll m_area_scroll;//スクロールオブジェクト
	private UILabel m_area_title;//エリアタイトルオブジェクト

	/// <summary>
	/// Page shown in the previous OnGUI pass; starting at -1 forces a refresh on the first pass.
	/// </summary>
	private int m_prev_select=-1;

	private Vector2 m_MenuScroll;

	/// <summary>
	/// スクロールオブジェクトを取得
	/// </summary>
	public UIPageScroll getScroll()
	{
		return m_area_scroll;
	}
	/// <summary>
	/// スクロール画像を作る
	/// </summary>
	private void createScroll()
	{
		
		m_area_scroll = new UIPageScroll();
		m_area_scroll.Init(0,130*BaseScaleX,Screen.width,300*BaseScaleX);

		// Pages follow m_stage_list order, so the scroll's Select index is also the area index
		// used by refreshList.
		foreach(IDictionary area in m_stage_list)
		{
			string _name=(string)area["image_name"];
			string _path="Game/map/"+_name;
			m_area_scroll.AddLabel(_path);
			Debug.Log ("TEX:"+_path);
		}
	}


	// Use this for initialization
	void Start () {
		// FPSを設定する
		m_ScrollPos.x = 0;
		m_ScrollPos.y = 0;
		
		Application.targetFrameRate=30;



		m_stage_list = Common.StageList;
		// リストの作成
		m_list = new ArrayList();

		// 選択画面の作成
		createScroll ();

		// m_area_title must exist before refreshList, which swaps its texture.
		m_area_title = new UILabel();

		m_area_title.Init(m_heart_tex);
		m_area_title.SetAnim(4,0);
		m_area_title.X = Screen.width/2;
		m_area_title.Center=true;
		m_area_title.Y = 440*BaseScaleX;

		refreshList(0);


		m_labels = new UILabel[2];
		m_labels[0] = new UILabel();
		m_labels[0].Init(m_heart_tex);
		m_labels[1] = new UILabel();
		m_labels[1].Init(m_heart_tex_left);

		m_labels[0].SetAnim(9,0);
		m_labels[0].X = Screen.width - 100*BaseScaleX;
		m_labels[0].Y = 250*BaseScaleX;
		m_labels[1].SetAnim(10,0);
		m_labels[1].X = 30*BaseScaleX;
		m_labels[1].Y = 250*BaseScaleX;

	}

	private void refreshList(int _index)
	{
		m_list.Clear();
		int count=0;
		foreach(IDictionary area in m_stage_list)
		{
			IList _list=(IList)area["stage"];

			if(count == _index)
			{
				// 曲目リスト描画
				int datacount=0;
				// The first song is always listed; each later one needs the map_ flag of the song
				// before it, so listing stops at the first uncleared song.
				bool _available=true;

				string _label_path = "Game/map/"+ area["image_name"] +"_name";
				Texture _text = Resources.Load(_label_path) as Texture;
				// Without a name texture for the area, the previous title image stays.
				if(_text)
				{
					m_area_title.SetTex(_text);
					m_area_title.SetAnim(4,0);
				}

				foreach(IDictionary music in _list)
				{
					string name=(string)music["name"];
					string image_id=(string)music["image_id"];

					// 各データリスト
					if(_available)
					{
						Texture tex = Resources.Load("Game/map/"+image_id) as Texture;
						UIRhythmList rlist = new UIRhythmList();

						// UIイメージデータを作る
						rlist.Init(name);
						rlist.Param = music;
						rlist.m_win_icon = tex;
						rlist.m_win_title_base = m_win_title_base;
						rlist.m_window = m_window;
						rlist.m_item_icon_off = m_item_icon_off;
						rlist.m_tex_btn = m_tex_button;
						rlist.m_icon_name = image_id;
						rlist.SetCoins(m_item_icons);
						rlist.SetAnim(5,10 + datacount*10);
						// 座標
						rlist.X = Screen.width/2-320*BaseScaleX;
						// Rows are 150*BaseScaleX apart in song order, but each panel is inserted
						// at the front, so m_list is reversed; e.g. songs A, B, C with only A
						// cleared give m_list = [B, A], and C is not listed.
						rlist.Y = (datacount)*150*BaseScaleX + 490*BaseScaleX;

						// 登録
						m_list.Insert(0,rlist);
						_available=false;

						if(SaveData.GetFlag("map_"+image_id))
						{
							_available=true;	
						}
						datacount++;
					}
				}
			}
			count++;
		}

	}

	void Update () {

		// Taps and popup bookkeeping run here rather than in OnGUI, which can run several times
		// per frame.
		TapOn ();
		popupUpdate ();

	}


	private void setActive(string _name,bool _value=false)
	{
		GameObject _t = GameObject.Find(_name);
		if(_t)
		{
			_t.SetActive(_value);
		}else
		{
			Debug.Log ("ERROR:"+_name);
		}
	}
	/// <summary>
	/// GUI関連
	/// </summary>
	public void OnGUI()
	{
		// Popup
		popupGUI ();

		// スキン情報
		if(m_skin)
		{
			GUI.skin = m_skin;
		}
		
		GUI.color = new Color(1.0f,1.0f,1.0f,1.0f);
		
		m_area_scroll.Update ();
		m_area_scroll.Draw ();

		m_area_title.Update();
		m_area_title.Draw();

		foreach(UILabel lb in m_labels)
		{
			lb.Update ();
			lb.Draw ();
		}


		// スクロールリストの更新
		if(m_prev_select != m_area_scroll.Select())
		{
			refreshList(m_area_scroll.Select());
		}

		GUI.enabled=true;

		float _scroll_y = 500*BaseScaleX;
		float _scrollview_height = Screen.height - 230*BaseScaleX-_scroll_y;
		// A screen too short for the list gives a negative height; 1 keeps the scroll view valid.
		if(_scrollview_height < 0)_scrollview_height=1;
		// The content height follows the 150-unit row spacing, so every row can be scrolled into
		// view.
		m_MenuScroll = GUI.BeginScrollView(new Rect(0,_scroll_y,Screen.width,_scrollview_height), m_MenuScroll, new Rect(
			0, 480*BaseScaleX, Screen.width-30, (m_list.Count*150*BaseScaleX)+10
			));
		//list描画
		if(m_list!=null)
		{
			int count = 0;
			foreach(UIRhythmList data in m_list)
			{

				data.Update();
				if(data.Draw())
				{
					if(!Common.CheckGameTention())
					{
						string _cap = "She ought to take a little rest";
						if(Common.GetLanguage().Equals("Japanese"))
						{
						 _cap = "疲れているので休ませましょう！";
						}
						createPopup(1, new PopupDialogParam(_cap,0,1));
					}else
					{
						// Tension is spent only while positive, floored at zero and saved before
						// the game starts.
						if(SaveData.Tention > 0)
						{
							SaveData.Tention-=Common.GAME_TENTION;
							if(SaveData.Tention<0)
							{
								SaveData.Tention=0;
							}
							PlayerPrefs.Save();
						}

						RhythmState state = m_stateObject.GetComponent<RhythmState>();
						Hashtable ht = new Hashtable();
						ht["name"] = data.Param ["name"];
						ht["time"] =""+data.Param ["time"];
						ht["stage_image"] =data.Param ["stage_image"];
						ht["image_id"] =data.Param ["image_id"];
						// One-based because RhythmState uses it to index m_Bgm, where 0 is the
						// select music.
						ht["area_select"]=""+(m_prev_select+1);
						// Undoes the reversed order to give the song's position in the area; in
						// the A, B example B gets 1 and A gets 0.
						ht["area_level"]=""+(m_list.Count -count -1);

						Debug.Log (""+ht["name"] +":"+count);
						state.Change(1,ht);
					}
				}
				count++;
			}

		}
		GUI.EndScrollView();


		// Recorded after drawing so the next pass can detect a page change.
		m_prev_select = m_area_scroll.Select();
	}



	/// <summary>
	/// Empty override, so dialog answers do not set Select on this screen.
	/// </summary>
	public override void selectDialog(string _id,int _select,int _value=0)
	{
	}
}
