/*
 * Runs a tap rhythm scene. Init reads stage parameters from the RhythmState component, picks one
 * of three layouts from the stage image name, loads a JSON note map and builds the tap buttons.
 * FixedUpdate steps the modes NONE, READY, START, GAME, END and RESULT through changeMode, and in
 * GAME it spawns hearts from the map and judges button taps. Update moves the hearts and counts
 * those that fall past the bottom as misses, while OnGUI draws the scene and polls taps into
 * m_active_btn. A gauge from 0 to 10000 rises on hits and drains over time; it drives the camera
 * zoom and starts a bonus phase at the top.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

//-----------------------------------------------------------------------
// タップゲーム
//-----------------------------------------------------------------------
public class Rhythm : Scene
{
	/// <summary>
	/// Play phases in order; changeMode advances by adding 1, so the declaration order is the
	/// sequence.
	/// </summary>
	private enum MODE
	{
		NONE,
		READY,
		START,
		GAME,
		END,
		RESULT,
	};

	/// <summary>
	/// Upper bound of the gauge value m_combo_value; Init and the end of a bonus both put it at
	/// 5000, half way.
	/// </summary>
	const int COMBO_MAX = 10000;

	public GameObject[] points;

	public  GUISkin		m_BaseSkin;
	public  GUISkin		m_PauseSkin;

	public  GameObject m_effect;

	public int m_button_animation_count = 0;

	public Texture m_button_tex;
	public Texture m_heart_tex;

	public  Texture m_cutin_tex;
	int m_cutin_count = 0;
	public Texture[]   m_results;

	public AudioSource voiceSound;
	public AudioClip voice;

	public int SelectedToolbar = 0;
	public ArrayList m_btns = null;
	/// <summary>
	/// Index into m_btns of the button tapped in this GUI pass, or -1; addBtn shifts it when
	/// earlier buttons are removed.
	/// </summary>
	private int m_active_btn = -1;

	public int m_wait_time = 100;

	private int HEART_MAX = 30;

	private MODE m_Mode = MODE.NONE;

	/// <summary>
	/// Countdown in fixed steps for the READY and END screens; OnGUIGameMode fades their texture as
	/// it drops below 10.
	/// </summary>
	private int m_mode_time = 0;

	/// <summary>
	/// changeMode ends GAME when this reaches 0; Init sets a huge value, so it only matters once
	/// updateGame sets it to 300 or onGUIGameOver zeroes it.
	/// </summary>
	private int m_game_sec = 0;
	private int m_game_frame = 0;

	private int GAME_TIME_MAX = 60 * 15;
	public  Texture[]  m_GameOver;

	public  GameObject    m_CameraObject;
	public  GameObject    m_ModelObject;
	public  GameObject    m_StateObject;
	public  GameObject    m_BgObject;

	public  AudioSource  	m_Audio;
	public  AudioSource  	m_Audio2;

	private int	m_state = 0;
	/// <summary>
	/// Requested state that OnGUI copies into m_state at the end of its pass.
	/// </summary>
	private int	m_state_chg = -1;

	public ArrayList m_hearts = new ArrayList();

	public ArrayList m_hearts_mis = new ArrayList();

	public ArrayList m_result = new ArrayList();

	private ResultValue m_resultv;

	private int m_prev_x = 600;
	public 	Texture[]  	m_view_textures;
	private UIViewEffect m_ViewEffect;

	public AudioClip[]  	m_TapSound;
	public AudioClip[]  	m_voices;

	private int m_area_level;	//0 -2



	private int m_map_select;	//指定マップ



	public TextAsset m_GameData;



	/// <summary>
	/// Note list for the stage, with entries holding "frame" and "line", read in order through
	/// m_map_index.
	/// </summary>
	private IList m_HeartMap ;

	private LAppModel m_AppModel;




#region FOR_ORIGIN
	public Texture[] m_BonusTex;


	/// <summary>
	/// Number of GUI passes after a good or great during which the gauge does not drain and a miss
	/// cannot lower it.
	/// </summary>
	private int m_combo_value_wait = 0;
	private int m_combo_value = 0;
	/// <summary>
	/// Displayed gauge that eases toward m_combo_value in OnGUI; the camera zoom and the gauge icon
	/// read this value, not the raw one.
	/// </summary>
	private float m_combo_view_value = 0;
	/// <summary>
	/// Momentum kept between calls: consecutive hits build it up to a cap of 300 before scaling,
	/// and a miss cancels any positive part.
	/// </summary>
	private int m_combo_add_value = 0;

	public Texture m_score_base;

	public Texture m_combo_base;
	public Texture m_combo_num_tex;
	private int m_combo_count = 0;

	public Texture m_bonus_tex;
	public int m_bonus_time = 0;

	public Texture[]  	m_bonus_effect;
	private UILabel[]  	m_effect_label;

	public Texture m_line_tex;

	public Texture m_gauge_tex;
	public Texture[]  	m_gauge_icon;
	private int m_gauge_icon_index = 0;
	public Texture[]  	m_ModeTexture;

	public Texture m_bonus_cut_in;

	/// <summary>
	/// Updates the gauge from a judgement. Example with m_combo_value at 5000 and no momentum: a
	/// great adds 20 + 5000/50 = 120, and scaling by 0.3 + (10000-5000)*0.0002 = 1.3 gives 156, so
	/// the gauge goes to 5156. The factor falls from 2.3 at an empty gauge to 0.3 at a full one, so
	/// gains shrink near the top.
	/// </summary>
	private void ComboValue(string _type )
	{
		int punch = 1;

		switch( _type )
		{
		case "great":
			m_combo_add_value += 20 * punch + (int)((float)m_combo_value/50);
			m_combo_value_wait = 10;
			break;
		case "good":
			m_combo_add_value += 10 * punch;
			m_combo_value_wait = 4;
			break;
		case "miss":
			// A miss drops any positive momentum to 0 and, if the result is negative, takes a
			// further 1/50 of the gauge; e.g. momentum 0 at gauge 5000 gives -200 - 100 = -300,
			// which is also the clamp below.
			m_combo_add_value -= 200;
			if( m_combo_add_value > 0 )
			{
				m_combo_add_value = 0;
			}
			if( m_combo_add_value < 0 )
			{
				m_combo_add_value -= (int)((float)m_combo_value/50);
			}
			break;
		}

		if( m_combo_add_value < -300 * punch )
		{
			m_combo_add_value = -300 * punch;
		}
		if( m_combo_add_value > 300 * punch )
		{
			m_combo_add_value = 300 * punch;
		}
		if( m_combo_add_value > 0 )
		{
			int hosei = COMBO_MAX - m_combo_value;
			float temp = m_combo_add_value;
			temp *= 0.3f + hosei*0.0002f;
			m_combo_add_value = (int)temp;
		}
		else if( m_combo_value_wait > 0 && m_combo_add_value < 0 )
		{
			// Inside the wait window after a hit, a negative change is discarded, so a miss right
			// after a hit costs no gauge.
			m_combo_add_value = 0;
		}

		m_combo_value += m_combo_add_value;

		if( m_combo_value < 0 )
		{
			m_combo_value = 0;
		}
		if( m_combo_value > COMBO_MAX )
		{
			m_combo_value = COMBO_MAX;
		}

	}


	static int BTN_ANIM_COUNT = 30;



	/// <summary>
	/// Adds a UIButton2 for layout 2 and prunes finished buttons; its Wait comes from the y
	/// position as y/8/BaseScaleY - 60.
	/// </summary>
	private void addBtn( int _x,int _y )
	{
		UIButton2 btn = new UIButton2();
		btn.Init( m_button_tex,_x,_y,1.0f,1.0f );
		m_btns.Add( btn );

		btn.Wait = (int)((double)_y/8/BaseScaleY);
		btn.Wait -= 60;

		// Walks backwards so RemoveAt does not skip entries, and keeps m_active_btn on the same
		// button, or -1 if that button itself was removed.
		for( int i = m_btns.Count-1 ; i >= 0 ; i-- )
		{
			UIButton2 temp = m_btns[i] as UIButton2;
			if( temp.IsEnd == true )
			{
				m_btns.RemoveAt(i);
				if( i < m_active_btn )
				{
					m_active_btn--;
				}
				else if( i == m_active_btn )
				{
					m_active_btn = -1;
				}
			}
		}
	}


	private void setBtn( int _map_select )
	{

			float w = Screen.width/2;
			float h = 400 * BaseScaleX/2;

			m_btns.Clear();

		if ( _map_select == 0 )
			{
				for( int i = 0 ; i < 3 ; i++ )
				{
					float y = 0;
					UIButton btn = new UIButton();
					btn.Init( m_button_tex,w-h+i*h,Screen.height+(-300+y)*BaseScaleX,1.0f,1.0f );
					m_btns.Add( btn );
				}
			}
			else if( _map_select == 1 )
			{
				float y = 0;
				int i = 0;
				UIButton btn = new UIButton();
					btn.Init( m_button_tex,w+i,Screen.height+(-300+y)*BaseScaleX,1.0f,1.0f );
					m_btns.Add( btn );
			}

	}


	private int m_map_index = 0;
	private static Dictionary<string, int> bg;
#endregion

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		// Resets per-play state; it needs Start to have run first, because setBtn clears m_btns,
		// which Start creates.
		m_Mode = MODE.NONE;
		m_state = 0;
		m_state_chg = -1;
		m_hearts.Clear ();
		m_hearts_mis.Clear();

		m_resultv.combo_max = 0;
		m_resultv.combo = 0;
		m_resultv.great 	= 0;
		m_resultv.good 		= 0;
		m_resultv.miss 		= 0;
		m_resultv.score		= 0;

		m_bonus_time = 0;

		m_cutin_count = 0;

		RhythmState rs = m_StateObject.GetComponent<RhythmState>();
		Hashtable param = rs.GetParam();
		// Without parameters the play keeps its previous layout and map, and GAME_TIME_MAX becomes
		// 600.
		if( param != null)
		{
			m_resultv.title = (string)param["name"];

			int play_time = System.Int32.Parse( (string)param["time"] );
			string bg = (string)param["stage_image"];
			m_area_level = System.Int32.Parse( (string)param["area_level"] );

			// The layout comes from the stage image name: "map_a" gives 0, "map_b" gives 1 and
			// anything else gives 2.
			if( bg.IndexOf("map_a") >= 0 )
			{
				m_map_select = 0;
			}
			else if( bg.IndexOf("map_b") >= 0 )
			{
				m_map_select = 1;
			}
			else
			{
				m_map_select = 2;
			}

			Debug.Log("★:"+m_map_select);

			TextAsset mapFile = Resources.Load("Json_jp/rhythm00" + (string)param["area_select"]) as TextAsset;
			IList jsonMaps = (IList) Json.Deserialize(mapFile.ToString());
// Each element overwrites m_HeartMap, so only the "rhythm" list of the last element is used.
foreach( IDictionary json in jsonMaps )
			{
				m_HeartMap = json["rhythm"] as IList;
			}



			Bg stageBg = m_BgObject.GetComponent<Bg>();
			if( stageBg )
			{
				stageBg.SetBgFile( bg );
			}

			GAME_TIME_MAX = 60 * play_time;
		}
		else
		{
			GAME_TIME_MAX = 60 * 10;
		}

		RhythmCamera rc = m_CameraObject.GetComponent<RhythmCamera>();
		if( rc )
		{
			rc.zoom_offset = 0;
		}



// The large countdown keeps GAME tied to the audio until updateGame or onGUIGameOver lowers it;
// 5000 starts the gauge half full.
m_game_sec = 99999999;
		m_combo_value = 5000;
		m_combo_view_value = 5000;
		m_game_frame = 0;
		m_prev_x = 600;


		m_map_index = 0;

		setBtn( m_map_select );
	}
	/// <summary>
	/// Spawns a note at the top. Layout 0 drops it in its column. Layout 1 ignores the given x,
	/// picks a random one and passes the offset to 55 units below the first button, scaled by a
	/// random rate per level; level 0 also skips 15% of spawns. Layout 2 skips 66%, 50% or 20% by
	/// level and pairs each kept heart with a new UIButton2 in the same column at a random height.
	/// </summary>
	private void addHeart( float _x,float _y )
	{
		UIHeart heart = null;
		if( m_map_select == 0 )
		{
			heart = new UIHeart( m_heart_tex,_x,_y,0.0f,12.0f );
		}
		else if( m_map_select == 1 )
		{
			UIButton btn = (UIButton)(m_btns[0]);
			_x = UnityEngine.Random.Range(0,Screen.width);

			float sp_temp = 0.02f;
			if( m_area_level == 0 )
			{
				if( UnityEngine.Random.Range(0,100) < 15 )
				{
					return;
				}
				sp_temp = UnityEngine.Random.Range(0.01f,0.015f);
			}
			else if( m_area_level == 1 )
			{
				sp_temp = UnityEngine.Random.Range(0.01f,0.02f);
			}
			else
			{
				sp_temp = UnityEngine.Random.Range(0.015f,0.025f);
			}
			heart = new UIHeart( m_heart_tex,_x,_y,(btn.X - _x) *sp_temp/BaseScaleX,(btn.Y + 55 - _y)*sp_temp/BaseScaleY);
		}
		else
		{
			int tasu = 0;
			if( m_area_level == 0 )
		{
				tasu = 66;
			}
			else if( m_area_level == 1 )
			{
				tasu = 50;
			}
			else
			{
				tasu = 20;
			}
			if( UnityEngine.Random.Range(0,100) < tasu )
			{
				return;
			}

			heart = new UIHeart( m_heart_tex,_x,_y,0.0f,12.0f );

			addBtn( (int)_x, SetViewScaleY(UnityEngine.Random.Range(400,900)) );
		}
		m_hearts.Add( heart );
	}

	public ResultValue getResultValue()
	{
		return m_resultv;
	}
	/// <summary>
	/// The comparisons are strict, so a tap exactly on an edge does not count.
	/// </summary>
	private bool checkHit( int _x,int _y,int _w,int _h )
	{
		if(
			( _x < m_tap_pos.x && m_tap_pos.x < _x+_w && _y < m_tap_pos.y && m_tap_pos.y < _y+_h )
		)
		{
			return true;
		}

		return false;
	}



	/// <summary>
	/// Judges the tapped button against the nearest heart only, measured from the button's
	/// position. HitCheck's result maps to 0 none, 1 miss, 2 good and 3 great. Any nonzero result
	/// consumes the tap, shows result texture hit-1, updates the score and gauge, and clears
	/// m_active_btn.
	/// </summary>
	void updateBtnTap()
	{
		UIButton cur = (UIButton)m_btns[m_active_btn];
		Vector2 cur_vec = new Vector2( cur.X,cur.Y );

		int hit = 0;
		float near_val = 1000000000;
		int near_num = -1;
		int near_index = 0;

		foreach ( UIHeart heart in m_hearts )
		{
			Vector2 pos_vec = new Vector2( heart.X,heart.Y );
			float d = Vector2.Distance(cur_vec,pos_vec);

			if( near_val > d )
			{
				near_num = near_index;
				near_val = d;
			}
			near_index++;
		}

		if( near_num >= 0 )
		{
			UIHeart heart = (UIHeart)m_hearts[near_num];

			int flg = heart.HitCheck(cur_vec);

			// The gauge icon shows the last judgement made while the tap was still unconsumed.
			if( m_tap_on_frame == true )
			{
				m_gauge_icon_index = flg;
			}

			if( flg > 0 )
			{
				m_tap_on_frame = false;
				hit = Math.Max(hit,flg);
			}
		}

		if( hit > 0 )
		{
			setPushResult( hit-1,Screen.width/2,120.0f );

			if( hit == 1 )
			{
				m_resultv.miss++;
				m_resultv.combo = 0;
				ComboValue("miss");
			}
			else if( hit == 2 )
			{
				m_resultv.good++;
				m_resultv.score += 1;
				ComboValue("good");
			}
			else if( hit == 3 )
			{
				m_resultv.great++;
				ComboValue("great");

				m_resultv.score += 2;
			}

			// Only good and great extend the combo; a miss zeroes it above.
			if( hit > 1 )
			{
				addCombo();
			}

			m_active_btn = -1;
		}
	}



	/// <summary>
	/// index 0, 1 and 2 select the miss, good and great textures from m_results.
	/// </summary>
	void setPushResult( int index,float _x,float _y )
	{
		Result result = new Result( m_results[index],_x,_y);
		m_result.Add(result);
	}

	// Use this for initialization
	/// <summary>
	/// 開始時
	/// </summary>
	void Start()
	{
		// Creates m_btns before any Init call and caps the frame rate at 30.
		m_state = 0;
		m_game_sec = 99999999;

		m_btns = new ArrayList();
		m_Audio = GameObject.Find("Audio").GetComponent<AudioSource>();
		m_Audio2 = GameObject.Find("Audio2").GetComponent<AudioSource>();

		Application.targetFrameRate = 30;

		m_AppModel = m_ModelObject.GetComponent<LAppModel>();

		m_ViewEffect = new UIViewEffect( m_view_textures );
	}
	/// <summary>
	/// Resets play state like Init, but requests state 1 and spends Common.GAME_TENTION from the
	/// saved tension, floored at 0, before saving PlayerPrefs; the result counters and the gauge
	/// are left as they are.
	/// </summary>
	public void Retry()
	{
		m_Mode = MODE.NONE;
		m_state = 0;
		m_state_chg = 1;
		m_hearts.Clear ();
		m_hearts_mis.Clear();

		m_bonus_time = 0;

		m_cutin_count = 0;

		m_map_index = 0;

		if( SaveData.Tention > 0 )
		{
			SaveData.Tention -= Common.GAME_TENTION;
			if( SaveData.Tention < 0)
			{
				SaveData.Tention = 0;
			}
			PlayerPrefs.Save();
		}

		RhythmCamera rc = m_CameraObject.GetComponent<RhythmCamera>();
		if( rc )
		{
			rc.zoom_offset = 0;
		}
	}


	private void changeCostume()
	{
		LAppModel am = m_ModelObject.GetComponent<LAppModel>();

	}


	private void drawBonusTime()
	{

	}



	void StateGUI()
	{
		if( m_BaseSkin )
		{
			GUI.skin = m_BaseSkin;
		}
	}
	void drawScore( int _y,int _score )
	{
		drawCenterTexture( Screen.width/2, _y+SetViewScale(15) , m_score_base ,BaseScaleX );
		drawTexNumber2( Screen.width/2, _y , _score , m_num_tex,BaseScaleX,1,-1);

		return;

	}

	/// <summary>
	/// Removes at most one ended result per call, and does so after the loop, because removing from
	/// an ArrayList during foreach throws.
	/// </summary>
	void drawResult()
	{
		Result del = null;
		foreach( Result result in m_result )
		{
			result.DrawGUI();
			if( result.end == true )
			{
				del = result;
			}
		}

		if( del != null )
		{
			m_result.Remove(del);
		}
	}
	/// <summary>
	/// Setting m_combo_count to 12 starts the fade-in that drawCombo runs.
	/// </summary>
	void addCombo()
	{
		m_combo_count = 12;

		m_resultv.combo++;
		if( m_resultv.combo_max < m_resultv.combo )
		{
			m_resultv.combo_max = m_resultv.combo;
		}
	}

	void drawCombo( int _x,int _y,int _combo )
	{
		if( _combo > 0 )
		{
			if( m_combo_count > 0 )
			{
				m_combo_count--;
				// The alpha (10-count)*0.1 is below zero for counts 12 and 11, then climbs by 0.1
				// per pass to full at 0.
				GUI.color = new Color(1.0f,1.0f,1.0f,(10-m_combo_count)*0.1f);
			}

			drawCenterTexture( _x,_y+SetViewScale(95),m_combo_base,BaseScaleX);
			drawTexNumber( _x , _y , _combo , m_combo_num_tex,BaseScaleX,1,-1);
		}
	}
	/// <summary>
	/// Maps the displayed gauge to camera zoom as zoom_offset = value/500 - 10, so 0 gives -10,
	/// 5000 gives 0 and 10000 gives 10. Above 9.8 (a gauge over 9900) the bonus starts; the overlay
	/// uses index 2 above 9 (over 9500) and index 1 above 3 (over 6500).
	/// </summary>
	void drawCameraUpdate()
	{
		RhythmCamera rc = m_CameraObject.GetComponent<RhythmCamera>();
		if( rc )
		{
			rc.zoom_offset = m_combo_view_value / 500 - 10;
			if( rc.zoom_offset > 9.8f )
			{
				setBonus();
			}
			if( rc.zoom_offset > 9f )
			{
				m_ViewEffect.ActiveIndex = 2;
				m_ViewEffect.Show = true;
			}
			else if( rc.zoom_offset > 3f )
			{
				m_ViewEffect.ActiveIndex = 1;
				m_ViewEffect.Show = true;
			}
			else
			{
				m_ViewEffect.Show = false;
			}
			m_ViewEffect.Update();
			m_ViewEffect.Draw();
		}
	}

	/// <summary>
	/// Starts a bonus of 300 GUI passes with a model motion, a message, and a bonus heart whose
	/// score updateGame adds; stray tap hearts are cleared.
	/// </summary>
	void setBonus()
	{
		m_AppModel.SetFunMotion( "null" , 1 );

		GameObject messageObj = GameObject.Find("MessageData");
		MainMessage messageMng = messageObj.GetComponent<MainMessage>();
		if( messageMng ){
			messageMng.Initialize( 2 , UnityEngine.Random.Range( 0, 5 ) );
		}

		m_bonus_time = 300;

		m_heart_bonus = new UIHeartBonus( m_heart_tex,Screen.width/2,SetViewScale(450));
		m_heart_bonus.m_bonus_score = m_BonusTex[2];

		m_hearts_mis.Clear();
	}

	float bonus_scale = 1.0f;

	/// <summary>
	/// The banner starts 20 units above normal scale and shrinks by 0.8 each pass. Below 250 a copy
	/// pulses every 30 passes with cnt = 30 - t%30 and alpha 1 - cnt/20 when cnt &lt; 20; e.g. t =
	/// 229 gives cnt 11 and alpha 0.45.
	/// </summary>
	void drawBonusGUI()
	{
		if( m_bonus_time == 0 )
		{
			return;
		}
		if( m_bonus_time == 300 )
		{
			bonus_scale = 20f;
		}
		if( m_bonus_time > 0 )
		{
			bonus_scale *=0.8f;
		}
		if( m_bonus_time < 250 )
		{
			int cnt = 30-m_bonus_time%30;
			float scale = 0.0f;
			if( cnt < 20 )
			{
				scale = 1.0f-(cnt/20.0f);
			}
			GUI.color = new Color(1.0f,1.0f,1.0f,scale);
			drawCenterTexture( Screen.width/2,SetViewScale(430),m_BonusTex[0],BaseScaleX+cnt*0.005f);
		}
		GUI.color = new Color(1.0f,1.0f,1.0f,1.0f);
		drawCenterTexture( Screen.width/2,SetViewScale(430),m_BonusTex[0],BaseScaleX+bonus_scale);
		drawCenterTexture( Screen.width/2,SetViewScale(430),m_BonusTex[1],BaseScaleX+bonus_scale);
	}
	/// <summary>
	/// Updates and draws every button and returns the index of the last one hit by this frame's
	/// tap, or -1. Layout 2 plays tap sound 0, while the others play the sound at the button's
	/// index, so m_TapSound needs one entry per button.
	/// </summary>
	int getActiveBtn()
	{
		int ret = -1;
		int index = 0;
		foreach( var info in m_btns )
		{
			if( m_map_select == 2 )
			{
				UIButton2 btn = info as UIButton2;
				if( m_tap_on_frame == true && btn.CheckHit( m_tap_pos ) == true )
				{
					btn.TapOnFrame();
					ret = index;
					m_Audio.clip = m_TapSound[0];
					SaveData.playSe(m_Audio);
				}

				btn.Update();
				btn.Draw();
				index++;
			}
			else
			{
				UIButton btn = info as UIButton;
				if( m_tap_on_frame == true && btn.CheckHit( m_tap_pos ) == true )
				{
					btn.TapOnFrame();
					ret = index;
					m_Audio.clip = m_TapSound[index];
					SaveData.playSe(m_Audio);
				}
				btn.Update();
				btn.Draw();
				index++;
			}
		}
		return ret;
	}

	private UIHeartMis m_bheart;

	private UIHeartBonus m_heart_bonus;

	/// <summary>
	/// Below gauge 2700 two panels slide in from the sides. m_prev_x moves 5% of the way toward a
	/// target that shrinks as the gauge falls (320, 180 or 90 scaled), with 1 to 6 pixels of shake.
	/// At 100 or less it zeroes m_game_sec and closes the panels by 20% per pass.
	/// </summary>
	void onGUIGameOver()
	{
		if( m_combo_value < 2700 )
		{
			int target_x = 0;
			
			int ofs = UnityEngine.Random.Range(1,7);

			if( m_combo_value > 1700 )
			{
				target_x = SetViewScale(320);
			}
			else if( m_combo_value > 800 )
			{
				target_x = SetViewScale(180);
			}
			else if( m_combo_value > 100 )
			{
				target_x = SetViewScale(90);
			}
			else
			{
				target_x = SetViewScale(0);
				ofs = 0;
				m_game_sec = 0;
			}

			if( ofs == 0 )
			{
				m_prev_x = (int)(m_prev_x * 0.8f);
			}
			else
			{
				m_prev_x = (int)(m_prev_x + (target_x-m_prev_x)*0.05f);
			}

			int yy = 0;

			drawTexture(-SetViewScale(90)-m_prev_x+ofs,yy,m_GameOver[0],BaseScaleX);
			drawTexture(Screen.width/2+m_prev_x-ofs,yy,m_GameOver[1],BaseScaleX);
		}
	}
	/// <summary>
	/// _alpha is true during the bonus: hearts, combo and gauge fade to 0.2, and button taps are
	/// not polled.
	/// </summary>
	void OnGUIGame(bool _alpha = false)
	{
		float fr = 1.0f;
		if( _alpha == true ){
			fr = 0.2f;
		}

		GUI.color = new Color(1.0f,1.0f,1.0f,fr);
		onGUIGameOver();

		if( _alpha == false )
		{
			m_active_btn = getActiveBtn();
		}

		foreach( UIHeart heart in m_hearts )
		{
			heart.Draw(_alpha);
		}

		GUI.color = new Color(1.0f,1.0f,1.0f,1.0f);
		drawScore( SetViewScale(50),m_resultv.score );

		drawResult();

		GUI.color = new Color(1.0f,1.0f,1.0f,fr);
		drawCombo( Screen.width/2+SetViewScale(250), SetViewScale(80) , m_resultv.combo );



		GUI.color = new Color(1.0f,1.0f,1.0f,fr);
		drawGauge();

		drawCameraUpdate();

		OnGUIGameMode();
		GUI.skin = m_PauseSkin;
		// A 106-pixel square at the top left pauses the stage audio and opens popup 1;
		// selectDialog then resumes play or leaves.
		if( GUI.Button( new Rect( 0,0,106,106),string.Empty ))
		{
			m_StateObject.gameObject.audio.Pause();
			if( Common.GetLanguage().Equals("Japanese") ){
				createPopup( 1,new PopupDialogParam("ステージ選択へ戻りますか？\n※テンションは戻りません！",1,2) );
			}else{
				createPopup( 1,new PopupDialogParam("Do you back select game?",2,2) );
			}
		}


	}

	/// <summary>
	/// The icon slides across 520 scaled units, at the left end at gauge 0 and at the right end at
	/// 10000.
	/// </summary>
	void drawGauge()
	{
		drawCenterTexture( Screen.width/2, Screen.height - SetViewScale(180), m_gauge_tex ,BaseScaleX);
		float ofs = m_combo_view_value/COMBO_MAX;
		drawCenterTexture( Screen.width/2 - (260)*BaseScaleX+(520)*ofs*BaseScaleX, Screen.height - SetViewScale(180), m_gauge_icon[m_gauge_icon_index] ,BaseScaleX);
	}

	private void drawCenterTexture( float _x,float _y,Texture _tex,float _scale = 1.0f )
	{
		GUI.DrawTextureWithTexCoords( new Rect( _x-(_tex.width/2)*_scale,_y-(_tex.height/2)*_scale,_tex.width*_scale,_tex.height*_scale ), _tex, new Rect( 0, 0, 1, 1 ) );
	}
	private void drawTexture( float _x,float _y,Texture _tex,float _scale = 1.0f )
	{
		GUI.DrawTextureWithTexCoords( new Rect( _x,_y,_tex.width*_scale,_tex.height*_scale ), _tex, new Rect( 0, 0, 1, 1 ) );
	}

	void OnGUIGameMode()
	{
		// m_mode_time counts down, so the READY and END textures fade out over its last 10 steps.
		if( m_mode_time < 10 )
		{
			GUI.color = new Color(1.0f,1.0f,1.0f,0.1f*m_mode_time);
		}
		switch( m_Mode )
		{
		case MODE.READY:
			drawCenterTexture(Screen.width/2,Screen.height/2,m_ModeTexture[0],BaseScaleX );
			break;
		case MODE.START:
			break;
		case MODE.END:
			drawCenterTexture(Screen.width/2,Screen.height/2,m_ModeTexture[2],BaseScaleX );
			break;
		}
		GUI.color = new Color(1.0f,1.0f,1.0f,1.0f);

	}
	/// <summary>
	/// Advances m_Mode by one when the current mode is done. NONE and START pass at once, READY and
	/// END wait 120 steps, and GAME ends when the stage audio stops or m_game_sec reaches 0. RESULT
	/// never advances, and reaching it hands control back through rs.Change(2,null).
	/// </summary>
	void changeMode()
	{
		if( m_mode_time > 0 )
		{
			m_mode_time--;
		}

		switch( m_Mode )
		{
		case MODE.NONE:
		case MODE.START:
		{
			break;
		}

		case MODE.READY:
		case MODE.END:
			if( m_mode_time > 0 )
			{
				return;
			}
			break;
		case MODE.GAME:
			if( m_StateObject.audio.isPlaying == true )
			{
				if( m_game_sec > 0 )
				{
					return;
				}
			}
			if( m_game_sec == 0 )
			{
				m_Audio2.clip = m_voices[1];
				SaveData.playSe(m_Audio2);
				// m_mode_time has counted down to 0 during READY, so this plays m_voices[2].
				m_Audio.clip = m_voices[2+m_mode_time%3];
				SaveData.playVoice(m_Audio);

			}
			break;
		case MODE.RESULT:
			return;
		}
		Debug.Log("ga"+m_Mode+":"+m_game_sec );
		m_Mode = m_Mode+1;
		if( m_Mode == MODE.READY || m_Mode == MODE.END )
		{
			if( m_Mode == MODE.READY )
			{
				m_Audio2.clip = m_voices[0];
				SaveData.playVoice(m_Audio2);
			}

			m_mode_time = 120;		//４秒待つ
		}
		else if( m_Mode == MODE.RESULT )
		{
			chgState( 0 );
			RhythmState rs = m_StateObject.GetComponent<RhythmState>();
			rs.Change(2,null);
		}
	}

	/// <summary>
	/// Only records the request; OnGUI applies it.
	/// </summary>
	public void chgState( int _value )
	{
		if( m_state != _value )
		{
			m_state_chg = _value;
		}
	}


	/// <summary>
	/// Drains the gauge by one per pass unless a wait window is open, and eases the display down by
	/// 5% of the gap or up by 25%; e.g. a display of 5000 with a real value of 6000 becomes 5250.
	/// OnGUI can run several times per frame, so these counters advance per GUI event.
	/// </summary>
	public void OnGUI()
	{
		popupGUI();
		if( CheckPopup() )
		{
			return;
		}

		drawBonusGUI();
		if( m_bonus_time > 0 )
		{
			m_bonus_time--;
			if( m_bonus_time == 0 )
			{
				// The gauge returns to half when the bonus ends; during the bonus the display is
				// pinned at 9900.
				m_combo_value = 5000;
			}
			m_combo_view_value = 9900;
			foreach( UIHeartMis heart in m_hearts_mis )
			{
				heart.Draw(false);
			}
			if( m_heart_bonus != null ){
				m_heart_bonus.Draw(false);
			}
			GUI.color = new Color(1.0f,1.0f,1.0f,1.0f);
			drawCenterTexture( Screen.width/2,SetViewScale(160),m_bonus_tex,BaseScaleX );
		}
		if( m_BaseSkin )
		{
			GUI.skin = m_BaseSkin;
		}
		OnGUIGame( m_bonus_time > 0 );

		if( m_bonus_time == 0 )
		{
			if( m_combo_value_wait == 0 )
			{
				m_combo_value--;
			}
			else
			{
				m_combo_value_wait--;
			}
		}
		if( m_combo_value < 0 )
		{
			m_combo_value = 0;
		}
		if( m_combo_view_value > m_combo_value )
		{
			float hen = m_combo_view_value-m_combo_value;
			m_combo_view_value -= hen*0.05f;
		}
		if( m_combo_view_value < m_combo_value )
		{
			float hen = m_combo_view_value-m_combo_value;
			m_combo_view_value -= hen*0.25f;			
		}


		if( m_state_chg != m_state )
		{
			m_state = m_state_chg;
		}
	}


	/// <summary>
	/// A selection of 1 leaves to state 0; any other selection resumes the audio that the pause
	/// button stopped.
	/// </summary>
	public override void selectDialog( string _id, int _select , int _value = 0)
	{
		if( _select == 1 )
		{
			RhythmState rs = m_StateObject.GetComponent<RhythmState>();
			rs.Change(0,null);
		}
		else
		{
			m_StateObject.gameObject.audio.Play();
		}
	}


	/// <summary>
	/// Runs the per-mode work first and then changeMode; nothing runs while a popup is open.
	/// </summary>
	public void FixedUpdate()
	{
		if (CheckPopup ()) {
			return;
		}

		switch( m_Mode )
		{
		case MODE.READY:
			updateReady();
			break;
		case MODE.GAME:
			updateGame();
			break;
		case MODE.END:
			updateEnd();
			break;
		case MODE.RESULT:
			updateResult();
			break;
		}

		changeMode();


	}


	/// <summary>
	/// Ended hearts are removed one per frame. A heart that ends below 980*BaseScaleX outside the
	/// bonus counts as a miss and breaks the combo.
	/// </summary>
	void Update ()
	{
		if ( popupUpdate() ) {
			return;
		}


		TapOn();

		if( m_bonus_time > 0 )
		{
			int idx = 0;
			int del = -1;
			foreach( UIHeartMis heart in m_hearts_mis )
			{
				heart.Update();
				if( heart.End == true && del < 0 )
				{
					del = idx;
				}
				idx++;
			}
			if( del >= 0 ){
				m_hearts_mis.RemoveAt(del);
			}
		}

		int del2 = -1;
		int idx2 = 0;
		foreach( UIHeart heart in m_hearts )
		{
			heart.Update();
			if( heart.End == true && del2 < 0 )
			{
				if( heart.Y > 980f*BaseScaleX &&
					m_bonus_time == 0 )
				{
					m_resultv.miss++;
					m_resultv.combo = 0;
					ComboValue("miss");
				}
				del2 = idx2;
			}
			idx2++;
		}
		if( del2 >= 0 )
		{
			m_hearts.RemoveAt(del2);
		}


	}

	void updateReady()
	{

	}
	void updateEnd()
	{
	}


	/// <summary>
	/// Adds extra notes for levels 1 and 2, one every 110/level frames (110 or 55) in the center
	/// column, for the first 3900 frames; level 0 skips this, which also avoids dividing by zero.
	/// </summary>
	void updateGame()
	{
		m_game_sec--;
		if( m_game_sec < 0 )
		{
			m_game_sec = 0;
		}
		m_game_frame++;

		if( m_game_frame < 3900 && m_area_level > 0 )
		{
			int dou = 110/m_area_level;
			if( m_game_frame%dou == 0 )
			{
				int dlt_x = (int)(200*BaseScaleX);
				int i = 1;
				Debug.Log("area:"+m_game_frame+":"+dou );
				{
					addHeart( Screen.width/2-dlt_x+i*dlt_x,0 );
				}
			}
		}

		while( m_HeartMap != null )
		{
			if( m_HeartMap.Count > m_map_index )
			{
				IDictionary jsonRhythm = (IDictionary) m_HeartMap[m_map_index];
				// The parser boxes integers as long, so they are unboxed as long before narrowing
				// to int.
				int frame = (int)(long) jsonRhythm["frame"];
				int line = (int)(long) jsonRhythm["line"];
				if( frame == m_game_frame)
				{
					int dlt_x = (int)(200*BaseScaleX);
					addHeart( Screen.width/2-dlt_x+line*dlt_x,0 );
					m_map_index++;
					continue;	// 同じフレームの次の音符も出す
		}
			}
			else
			{
				// Once the map is used up, each call holds the countdown at 300, so GAME then ends
				// when the stage audio stops.
				m_game_sec = 300;	
			}
			break;
		}
		// Every tap, hit or not, launches a stray heart toward the screen center and feeds the
		// bonus heart.
		if( m_tap_on_frame == true )
		{
			UIHeartMis heart = new UIHeartMis( m_heart_tex,m_tap_pos.x,m_tap_pos.y,Screen.width/2,Screen.height/2-SetViewScale(120));
			m_hearts_mis.Add( heart );
			if( m_heart_bonus != null ){
				m_heart_bonus.Add();
			}
		}

		// Bonus points are moved into the score and zeroed, so each is counted once.
		if( m_heart_bonus != null && m_heart_bonus.GetScore > 0 ){
			m_resultv.score += m_heart_bonus.GetScore;
			m_heart_bonus.GetScore = 0;
		}

		if( m_active_btn >= 0 )
		{
			updateBtnTap();
		}
	}



	void updateResult()
	{

	}



}
