/*
 * Shows a scrollable list screen whose rows come from a List object picked by the list type, plus
 * a ranking list rebuilt from a server JSON reply into messageList. Start picks the list type and
 * creates that List, which draws itself inside the scroll view during OnGUI and is stepped from
 * FixedUpdate. OnGUI then draws every messageList row together with its buy, change or receive
 * button. Those buttons write SaveData and may open a confirmation popup, which comes back through
 * selectDialog with m_buy holding the chosen row. Update handles drag scrolling with inertia and
 * the Android back key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// メッセージリスト
/// </summary>
public class MessageList : Scene
{
	private const int FOOTER_SIZE = 100;
	public	 string longString = string.Empty;
	public Vector2 scrollPosition;
	public	 int list_all_num = 0;
	public	 int list_open_num = 0;
	
	public TextAsset textListA;
	public TextAsset textListB;
	public TextAsset textListC;
	public TextAsset dressData;

	//選択肢用ダイアログ
	public GameObject dialog;
	public GameObject instance_dialog;
	
	public GUISkin custom; //additional cusom skinfull
	public GUISkin custom2; //additional cusom skinfull
	
	public GUISkin custom_off;
	public GUISkin custom_kp;
	
	public GUISkin custom_tab;
	public GUISkin custom_buy;
	public GUISkin custom_eq;
	public GUISkin custom_c;
	public GUISkin custom_start;
	public GUISkin custom_code;
	public GUISkin bonus_skin;
	
	public GUISkin player_skin;
	
	public AudioClip henkou;
	public AudioClip kounyu;
	public AudioClip sselect;
	public AudioClip kyohi;
	public AudioSource sound;
	
	/// <summary>
	/// t_x and t_y hold the last pointer position; t_y is measured from the top of the screen minus
	/// HEADER_SIZE.
	/// </summary>
	float t_x;
	float t_y;
	public Texture SomeWhiteTexture;
	
	public Texture2D NowBox;
	public Texture2D NormalBox;
	public Texture2D NowBtnPicture;
	public Texture2D NowBtnDress;
	public Texture2D NowBtnAward;
	public Texture2D TexFaceA;
	public Texture2D TexFaceB;
	public Texture2D TexFaceC;
	public Texture2D PreJyunbi;
	public Texture2D score;
	public Texture2D footer;
	public Texture2D TexPrizeOn;
	public Texture2D TexPrizeOff;
	public Texture2D TexRankingOn;
	public Texture2D TexRankingOff;
	
	public Font mikaFont;
	public Font normalFont;
	public Font arial;
	
	public Texture[] icon_tex = new Texture[25];
	public string[]			ranking_name = new string[10];
	public string[]			ranking_award = new string[10];
	public int[]			ranking_value = new int[10];
	
	public Texture				lbg;
	
	/// <summary>
	/// Holds ListData rows that OnGUI draws in order; connectJson clears and refills it.
	/// </summary>
	public		System.Collections.ArrayList messageList = new System.Collections.ArrayList();
	public		int		select_tab = 0;

	//＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝

	public	   	Common.LIST_TYPE			m_ListType = (Common.LIST_TYPE)(-1);
	
	/// <summary>
	/// Awake replaces this with the scaled value, and Update subtracts it from pointer heights to
	/// get t_y.
	/// </summary>
	private 	int 		HEADER_SIZE	=	194;
	/// <summary>
	/// OnGUI subtracts the scaled LIST_SIZE minus 10 from the screen height to get the scroll view
	/// height.
	/// </summary>
	private 	int			LIST_SIZE	=	294;

	private		bool[] 		tab = new bool[3];

	public 		string[] ToolbarStrings = new string[]{ "0", "1", "2" };
	public 		int SelectedToolbar = 0;
	public  	bool check;

	private 	List	list = null;

	/// <summary>
	/// first is true while a drag is in progress; temp_y and tempm_y are the scroll offset and
	/// pointer height recorded when the drag began.
	/// </summary>
	private		bool	first = false;
	private		float	temp_y = 0.0f;
	private		float	tempm_y = 0.0f;
	/// <summary>
	/// m_speed is the scroll change per frame, used for inertia after release; m_prev is the scroll
	/// offset from the end of the previous Update.
	/// </summary>
	private		float	m_speed = 0.0f;
	private		float	m_prev = 0.0f;
	private		 int time=0;
	/// <summary>
	/// Set when a purchase popup opens and read by selectDialog once the popup answers.
	/// </summary>
	private		ListData	m_buy = null;	//購入ダイアログを開いた行

	//＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void	Awake()
	{
		SelectedToolbar = 0;
		// When the language is not Japanese, the text assets assigned in the inspector stay as
		// they are.
		if( Common.GetLanguage().Equals("Japanese") )
		{
			textListA = Resources.Load("text_jp/pokekano_txt_a") as TextAsset;
			textListB = Resources.Load("text_jp/pokekano_txt_b") as TextAsset;
			textListC = Resources.Load("text_jp/pokekano_txt_c") as TextAsset;
		}

		HEADER_SIZE = SetViewScale( 194 );
	}

	/// <summary>
	/// Base64エンコード
	/// </summary>
	/// <returns>The base64.</returns>
	/// <param name="_str">_str.</param>
	private string encode64( string _str )
	{
		// UTF-8 bytes are Base64 encoded; ServerCommand then URI-escapes the result, because
		// Base64 output can contain '+', '/' and '=', which have meaning in a query string.
		byte[] byteArray = System.Text.Encoding.UTF8.GetBytes( _str );     
		return System.Convert.ToBase64String( byteArray );
	}
	
	/// <summary>
	/// Servers the command.
	/// </summary>
	/// <param name="_tab">_tab は param.</param>
	public	void		ServerCommand( int _tab )
	{	
		// Tab 0 asks for rank_type=1 and every other tab asks for rank_type=0.
		if( _tab == 0 )
		{
			StartCoroutine( connectJson(SaveData.HOST + "getrankingj.php?&uid=" + System.Uri.EscapeDataString( encode64( SaveData.UID ) ) + "&rank_type=1") );
		}
		else
		{
			StartCoroutine( connectJson(SaveData.HOST + "getrankingj.php?&uid=" + System.Uri.EscapeDataString( encode64( SaveData.UID ) ) + "&rank_type=0") );
		}
	}
	
	/// <summary>
	/// Connects the json.
	/// </summary>
	/// <returns>The json.</returns>
	/// <param name="url">URL.</param>
	public IEnumerator connectJson(string url) {
		WWW www = new WWW(url);

		yield return www;
		
		// The body is decoded as UTF-8 and must be a JSON array of objects; on a request error or
		// a non-list result the coroutine stops and messageList keeps its old rows.
		string strFromByte = System.Text.Encoding.UTF8.GetString(www.bytes);
		IList t_list = (IList)MiniJSON.Json.Deserialize( strFromByte );
		if( www.error != null || t_list == null )
		{
			yield break;
		}
		messageList.Clear();
		int cnt = 0;
		foreach (IDictionary data_list in t_list)
		{
			ListData temp;
			temp = new ListData();
			temp.icon_index = cnt;
			// Icon index follows rank but is capped at 3: ranks 1–3 get icons 0, 1 and 2, and
			// every later rank shares icon 3.
			if( temp.icon_index > 3 ) temp.icon_index = 3;
			// Each row label has three lines: award, then rank and user name, then heart points.
			temp.name = data_list["award"] + "\n" + (cnt+1) + "位 " + data_list["user_name"] + "\n" + data_list["heart_point"] + "ポイント";
			temp.un_use = false;
			messageList.Add( temp );
			cnt++;
		}
	}
	
	/// <summary>
	/// Sets the type of the start list.
	/// </summary>
	/// <param name="_type">_type は param.</param>
	public	void	setStartList( Common.LIST_TYPE _type )
	{
		// The switch reads the m_ListType field, not the _type argument.
		switch( m_ListType )
		{
		case Common.LIST_TYPE.LIST_TYPE_VOICE:
			list = new ListVoice();
			break;
		case Common.LIST_TYPE.LIST_TYPE_AWARD:
			list = new ListAward();
			break;
		case Common.LIST_TYPE.LIST_TYPE_PICTURE:
			list = new ListPicture();
			break;
		case Common.LIST_TYPE.LIST_TYPE_PRESENT:
			list = new ListPresent();
			break;
		case Common.LIST_TYPE.LIST_TYPE_PRIZE:
			list = new ListPrize();
			break;
		case Common.LIST_TYPE.LIST_TYPE_RANKING:
			list = new ListRanking();
			break;
		case Common.LIST_TYPE.LIST_TYPE_CUSTOM:
			list = new ListCustom();
			break;
		default:
			print( "ERROR!" );
			break;
		}
		
		// Parent must be set before start() so the list can reach this scene.
		list.Parent = this;
		list.start();
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	public void Start()
	{
		longString = string.Empty;

		//サウンドのセットアップ
		GameObject mainCamera = GameObject.Find("Main Camera");
		// Music volume is taken from the saved BGM setting at every scene start.
		mainCamera.audio.volume = SaveData.BGM;
		sound = this.GetComponent<AudioSource>();

		// Fills each ranking slot with placeholder text and a zero value.
		for( int i = 0; i < ranking_name.Length; i++ )
		{
			ranking_name[i] = "読込中...";
			ranking_value[i] = 0;
		}
		
		if( m_ListType == Common.LIST_TYPE.LIST_TYPE_NONE )
			m_ListType = Common.gListType;
		
		setStartList( m_ListType );

		custom2.label.fixedHeight = SetViewScale(146);
		custom2.label.fixedWidth = SetViewScale(720);
		GameObject bg = GameObject.Find("bg");
		if( bg != null )
		{
			bg.renderer.material.mainTexture = this.lbg;
		}
		
		// Left margin centres the 640-unit rows: if SetViewScale(640) returns 960 on a 1080-wide
		// screen, the margin is (1080-960)/2 = 60.
		custom.box.margin.left = (Screen.width-SetViewScale(640))/2;
		custom_off.box.margin.left = (Screen.width-SetViewScale(640))/2;

		scrollPosition.x = 0.0f;
		scrollPosition.y = 0.0f;
	}
	
	/// <summary>
	/// Mys the button.
	/// </summary>
	/// <returns><c>true</c>, if button was myed, <c>false</c> otherwise.</returns>
	/// <param name="_count">_count は param.</param>
	/// <param name="_str">_str は param.</param>
	private bool MyButton( int _count, string _str )
	{
		// Places a button in the right half, one per row, each 150*BaseScaleX lower: with
		// BaseScaleX 1 and _count 2, the top is 50+300 = 350. The width scales, but the height
		// stays 50.
		if( GUI.Button( new Rect( Screen.width/2+30*BaseScaleX, 50*BaseScaleX + _count * 150*BaseScaleX, 300*BaseScaleX, 50), _str) )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// リスト行のボタン処理
	/// </summary>
	/// <returns><c>true</c>, if on GUI list button was oned, <c>false</c> otherwise.</returns>
	/// <param name="_type">_type は param.</param>
	/// <param name="data">data は param.</param>
	/// <param name="count">count は param.</param>
	private		bool	OnGuiListButton( Common.LIST_TYPE _type, ListData data, int count )
	{
		switch( _type )
		{
		case Common.LIST_TYPE.LIST_TYPE_PICTURE:
		case Common.LIST_TYPE.LIST_TYPE_PRESENT:
			if( custom_buy )
			{
				GUI.skin = custom_buy;
				GUI.skin.button.fixedHeight = SetViewScale(70);
				GUI.skin.button.fixedWidth = SetViewScale(200);
				GUI.skin.button.fontSize = FontSize( 32f );

				// Unowned items show their price; owned items show a button that makes the item
				// the current one.
				if( !SaveData.GetFlag( data.save_key ) )
				{
					string price = data.GetPriceView();
					if( MyButton( count, price ) )
					{
						// CheckNg decides whether the purchase popup opens. -9998 is the value
						// selectDialog checks when it handles the answer.
						if( data.CheckNg() )
						{
							m_buy = data;
							createPopup( 1, new PopupDialogParam( data.GetDialogView(), -9998, 2 ) );
						}
						else
						{
							sound.clip = kyohi;
							SaveData.playSe( sound );
						}
					}
				}
				else
				{
					string name = "Change";
					if( Common.GetLanguage().Equals("Japanese") )
					{
						name = "変更する";
					}
					
					if( MyButton( count, name) )
					{
						sound.clip = henkou;
						SaveData.playVoice( sound );
						if( m_ListType == Common.LIST_TYPE.LIST_TYPE_PICTURE )
						{
							SaveData.Picture = data.name;
						}
						else
						{
							// For presents, the tab decides which setting changes: tab 0 sets
							// Dress by id, tab 2 sets Hair by name, and any other tab sets
							// Accessory by name.
							if( select_tab == 0 )
								SaveData.Dress = data.id;
							else if( select_tab == 2 )
								SaveData.Hair = data.name;
							else
								SaveData.Accessory = data.name;
						}
					}
				}
			}
			break;
		case Common.LIST_TYPE.LIST_TYPE_PRIZE:
			// Only prize rows with a positive price get a receive button. Type 1 adds the price as
			// KP, and type 2 marks the prize with the value 2.
			if( custom_buy && data.price > 0 )
			{
				GUI.skin = custom_buy;
				string name = "receive";
				if( Common.lang.Equals( "Japanese" ) )
				{
					name = "受け取る";
				}
				if( MyButton( count, name ) )
				{
					if( data.type == 1 )
					{
						SaveData.AddKp( data.price );
						SaveData.Ranking = 0;
						PlayerPrefs.Save();
					}
					else
						if( data.type == 2 )
					{
						SaveData.SetPrize( "prize" + data.id, 2 );
					}
					// After the tab reloads, returning false makes OnGUI stop drawing rows for
					// this pass.
					list.chgTab( 0 );
					return false;
				}
			}
			break;
		}
		return true;
	}

	/// <summary>
	/// Raises the GU event.
	/// </summary>
	void	OnGUI()
	{
		// Popups are drawn before the list each pass.
		popupGUI();

		// リスト表示領域 title//////////////////////////////
		GUILayout.BeginArea(
			new Rect(
				0,
				SetViewScale(120),		// TAB表示のため120pixel下に
				Screen.width ,
				Screen.height )					// 指定したサイズ全表示
			);

		//自作CUSTEMSKINEEEEEEEEEEEEEEEEED
		if( custom_tab )
		{
			GUI.skin = custom_tab;
			// Each of the three toolbar buttons takes a third of the screen width less 10.
			GUI.skin.toggle.fixedWidth = Screen.width/3 - 10;
			GUI.skin.button.fixedWidth = Screen.width/3 - 10;
			GUI.skin.button.fontSize = FontSize( 28f );
			GUI.skin.button.fixedHeight = SetViewScale( 60 );

		}
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		int old = SelectedToolbar;
		SelectedToolbar = GUILayout.Toolbar(SelectedToolbar, ToolbarStrings);
		// chgTab is called only when the selection actually changes, not on every repaint.
		if( old != SelectedToolbar )
		{
			list.chgTab( SelectedToolbar );
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();

		if( custom )
		{
			GUI.skin = custom;
		}
		// Voice, prize and award lists lose another 80 scaled units of height to make room for the
		// score bar drawn below the list.
		int view_height = Screen.height - SetViewScale( LIST_SIZE - 10 );
		if( m_ListType == Common.LIST_TYPE.LIST_TYPE_VOICE || m_ListType == Common.LIST_TYPE.LIST_TYPE_PRIZE || m_ListType == Common.LIST_TYPE.LIST_TYPE_AWARD)
		{
			view_height -= SetViewScale( 80 );
		}
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(Screen.width+50),
		                                           GUILayout.Height( view_height ));
		if( list != null )
		{
			list.drawGui();
		}
		
		int box_width = SetViewScale( 640 );
		int count = 0;
		foreach( ListData data in messageList )
		{
			if( data.un_use )
				{
					if( custom_off )
					{
						GUI.skin = custom_off;
						GUI.skin.button.normal.background = icon_tex[data.icon_index] as Texture2D;
						GUI.skin.box.fixedWidth = box_width;
						GUI.skin.box.fixedHeight = SetViewScale(  150 );
						GUI.skin.box.padding.top = SetViewScale( 150 );
						GUI.skin.label.fixedWidth = SetViewScale(540);
						GUI.skin.label.fixedHeight = SetViewScale(150);
						GUILayout.BeginHorizontal("box");
					}
				}
				else
				{
					if( custom )
					{
						GUI.skin = custom;
						if( m_ListType == Common.LIST_TYPE.LIST_TYPE_VOICE )
							GUI.skin.label.font = mikaFont;
						else
							GUI.skin.label.font = normalFont;
						GUI.skin.label.fontSize = FontSize( 28f );
					}
					// Rows whose id matches the saved Dress get the highlighted box, whatever the
					// list type.
					if( SaveData.Dress == data.id )
					{
						GUI.skin.box.normal.background = NowBox;
					}
					else
					{
						GUI.skin.box.normal.background = NormalBox;
					}

					GUI.skin.box.fixedWidth = box_width;
					GUI.skin.box.fixedHeight = SetViewScale(  150 );
					GUILayout.BeginHorizontal("box");

					// Disabled rows show the PreJyunbi texture instead of their icon. Clicks on
					// the icon button have no effect.
					if( data.Disable() )
					{
						GUI.skin.button.normal.background = PreJyunbi;
					}
					else
					{
						GUI.skin.button.normal.background = icon_tex[data.icon_index] as Texture2D;
					}
					GUI.skin.button.fixedHeight = SetViewScale(  150 );
					GUI.skin.button.fixedWidth = SetViewScale( 150 );
					
					if(GUILayout.Button( "" ))
					{	
					}	
						
					if( m_ListType == Common.LIST_TYPE.LIST_TYPE_PICTURE || m_ListType == Common.LIST_TYPE.LIST_TYPE_PRESENT || m_ListType == Common.LIST_TYPE.LIST_TYPE_AWARD)
						custom.label.fixedWidth = SetViewScale(450);

					GUI.skin.label.fixedWidth = SetViewScale(450);
					GUI.skin.label.fixedHeight = SetViewScale(150);
					GUILayout.Label( data.name );

					string nowselect = string.Empty;
					
					// nowselect names the row to mark as current. For presents, tab 0 uses the
					// row's own name only when its id is the saved Dress, and tab 1 uses "-1".
					// Other list types leave nowselect empty, so no marker is drawn.
					switch( m_ListType )
					{
					case Common.LIST_TYPE.LIST_TYPE_PICTURE:
						nowselect = SaveData.Picture;
						custom_eq.button.normal.background = NowBtnPicture;
						custom_eq.button.onNormal.background = NowBtnPicture;
						custom_eq.button.hover.background = NowBtnPicture;
						break;
					case Common.LIST_TYPE.LIST_TYPE_PRESENT:
						if( select_tab == 0 )
						{
							nowselect = ( SaveData.Dress == data.id ) ? data.name : "";
						}
						else if( select_tab == 1 )
						{
							nowselect = "-1";
						}
						else
						{
							nowselect = SaveData.Hair;
						}
						custom_eq.button.normal.background = NowBtnDress;
						custom_eq.button.onNormal.background = NowBtnDress;
						custom_eq.button.hover.background = NowBtnDress;
						break;
					}
					
					if( nowselect.Length > 0 && nowselect == data.name  )
					{
						GUI.skin = custom_eq;
						// The marker is placed by row index, count*150*BaseScaleX, inside the
						// scroll content, so it overlaps that row's icon.
						GUI.Button( new Rect( Screen.width/2-SetViewScale(320), 0+count*150*BaseScaleX, SetViewScale(150), SetViewScale(150)), "" );
					}
					
					if( custom )
					{
						GUI.skin = custom;
					}
				}
				
			GUILayout.EndHorizontal();
			// The button is handled after the row's horizontal group closes. count advances only
			// for rows that were drawn, so MyButton and the marker line up with their row.
			if( !OnGuiListButton( m_ListType, data, count ) )
			{
				break; //途中変更......;
			}
			count++;
		}
		GUILayout.EndScrollView();
		GUILayout.EndArea();
		
		// Depth 20 sets the footer's drawing order relative to other GUI scripts.
		GUI.depth = 20;
		if( custom2 )
		{
			GUI.skin = custom2;
		}

		if( m_ListType == Common.LIST_TYPE.LIST_TYPE_VOICE || m_ListType == Common.LIST_TYPE.LIST_TYPE_PRIZE || m_ListType == Common.LIST_TYPE.LIST_TYPE_AWARD)
		{
			custom2.box.normal.background = score;
			Font font = custom2.box.font;

			custom2.box.font = arial;
			custom2.box.fontSize = FontSize( 28f );
			custom2.box.padding.top = SetViewScale( 35 );
			// Shows the unlocked and total counts, such as "12/40", in the score bar above the
			// footer. The box's font is saved before and put back afterwards.
			GUI.Box (new Rect(0,Screen.height - SetViewScaleY(200), Screen.width, SetViewScaleY(FOOTER_SIZE)), "" + list_open_num+"/"+list_all_num);

			custom2.box.normal.background = footer;
			custom2.box.font = font;
			
			GUI.Box (new Rect(0,Screen.height - SetViewScale(FOOTER_SIZE), Screen.width, SetViewScale(FOOTER_SIZE)), "");
		}
		else
		{
			GUI.Box (new Rect(0,Screen.height - SetViewScale(FOOTER_SIZE), Screen.width, SetViewScale(FOOTER_SIZE)), "");
		}
		
	}

	/// <summary>
	/// Fixeds the update.
	/// </summary>
	void	FixedUpdate()
	{
		if( list != null )
		{
			list.fixedUpdate();
		}
	}

	//=======================================================================
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		TapOn();
		popupUpdate();

		//android BACKBUTTON
		//能　back処理
		if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
		{
			sound.clip = this.sselect;
			SaveData.playSe( sound );
			LoadTransition.Load( "3dmoe", .5f, SomeWhiteTexture, Color.white );
		}

		// Inertia: each frame the speed shrinks by 8% and is added to the scroll offset. Starting
		// at 10, it is 9.2, then 8.464, and falls below 0.001 after about 111 frames, when it
		// snaps to zero.
		if( m_speed != 0.0f )
		{
			m_speed *= 0.92f;
			scrollPosition.y += m_speed;
			if( Mathf.Abs( m_speed ) < 0.001f )
			{
				m_speed = 0.0f;
			}
		}

		if (Application.platform == RuntimePlatform.Android) 
		{
			
			if (Input.touchCount > 0) 
			{
				// A drag keeps the content under the pointer: scroll = start offset + pointer
				// rise. For example, start offset 200 with a press at 500 moved to 560 gives 260.
				if( Input.GetTouch(0).phase == TouchPhase.Began )
				{
					time = 0;
					t_x=Input.GetTouch(0).position.x;
					t_y=Screen.height-Input.GetTouch(0).position.y - HEADER_SIZE;
					if( first == false )
					{
						temp_y = scrollPosition.y;
						tempm_y = Input.mousePosition.y;
						first = true;
					 }
					scrollPosition.x = t_x;
					scrollPosition.y = temp_y + ( Input.mousePosition.y - tempm_y );
				}
				if( Input.GetTouch(0).phase == TouchPhase.Ended )
				{
					first = false;
				}
				if( Input.GetTouch(0).phase == TouchPhase.Moved )
				{
					t_x=Input.mousePosition.x;
					t_y=Screen.height-Input.mousePosition.y - HEADER_SIZE;
					time++;
					scrollPosition.x = t_x;
					scrollPosition.y = temp_y + ( Input.mousePosition.y - tempm_y );
					// While dragging, this frame's scroll change becomes m_speed, so the inertia
					// continues at that speed after release. The change from the inertia step is
					// overwritten by the drag position.
					m_speed = scrollPosition.y -m_prev;
				}
			}
		}
		else
		{
			// On other platforms, holding the left mouse button drags, and releasing it ends the
			// drag.
			if (Input.GetMouseButton(0))
			{
				if( first == false )
				{
					temp_y = scrollPosition.y;
					tempm_y = Input.mousePosition.y;
					first = true;
				}
				t_x=Input.mousePosition.x;
				t_y=Screen.height-Input.mousePosition.y - HEADER_SIZE;
				scrollPosition.x = t_x;
				scrollPosition.y = temp_y + ( Input.mousePosition.y - tempm_y );
				m_speed = scrollPosition.y -m_prev;
			}
			else
			{
				first = false;
			}
		}
		
		// Stored last, so the next frame's speed is measured against this frame's final offset.
		m_prev = scrollPosition.y;
	}
	
	/// <summary>
	/// Selects the dialog.
	/// </summary>
	/// <param name="_id">_id は param.</param>
	/// <param name="_select">_select は param.</param>
	/// <param name="_value">_value は param.</param>
	public override void selectDialog( string _id, int _select, int _value=0 )
	{
		print( "ss:);" + _id + "::" + _value );
		// Handles only the answer to the purchase popup opened in OnGuiListButton (-9998) when
		// _select is 1.
		if( _value == -9998 && _select == 1 )
		{
			if( m_ListType == Common.LIST_TYPE.LIST_TYPE_PICTURE )
			{
				// Pictures deduct the row's price from KP, mark it owned and reload the current
				// tab.
				SaveData.KP -= m_buy.price;
				SaveData.SetFlag( m_buy.save_key, 1 );
				PlayerPrefs.Save();
				list.chgTab( select_tab );
				return;
			}
			// Other purchases use up one Cake, if any is left, to set Tention to its maximum and
			// play the purchase voice. The list then switches to tab 1 whether or not a Cake was
			// used.
			if( SaveData.Cake > 0 )
			{
				SaveData.Cake--;
				SaveData.Tention = Common.TENTION_MAX;
				AudioSource voiceSound = GameObject.Find("voice1").GetComponent<AudioSource>();
				voiceSound.clip = kounyu;
				SaveData.playVoice( voiceSound );
				PlayerPrefs.Save();
			}
			list.chgTab( 1 );
		}
	}
}
