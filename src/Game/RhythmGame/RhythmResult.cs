/*
 * Shows the result screen after a song and saves what the run earned. RhythmState passes a
 * ResultValue to setValue. setValue builds one counting-up ViewValue per figure, picks a rank icon
 * from the hit ratios, and writes the clear flag, high score and best combo through SaveData and
 * PlayerPrefs. OnGUI advances the counters once per repaint, draws the plate, digits and icon, and
 * sends Retry or End back to RhythmState.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;

/// <summary>
/// Counts a shown value up from zero to a target so a figure animates in; call Update once per
/// frame and read GetView.
/// </summary>
class ViewValue
{
   
	private float num;
	private float view_num;
	private float speed=1;
	/// <summary>
	/// 数値をビフォーアフター形式で表示する形式を定義する
	/// </summary>
	/// <param name="_num">Number.</param>
	public ViewValue(int _num)
	{
		// 初期化
		Init(_num);

	}

	/// <summary>
	/// Init the specified _num.
	/// </summary>
	/// <param name="_num">Number.</param>
	public void Init(int _num)
	{
		// Restarts at zero with the slowest step, so reusing an instance replays the count.
		view_num=0;
		speed=1;
		num=_num;
	}

	/// <summary>
	/// 目標値に到達したかを調べます
	/// </summary>
	public bool IsEnd()
	{
		if(num == view_num)return true;
		return false;
	}
	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update()
	{
		// The step grows 1.5x while more than two steps remain, shrinks to a third near the end,
		// and is clamped to 1..20; e.g. target 100 gives views 1, 2.5, 4.75 with speeds 1.5, 2.25,
		// 3.375.
		if(view_num < num)
		{
			view_num += speed;
			float remain = num - view_num;
			if(remain > speed*2)
			{
				speed*=1.5f;
			}else
			{
				speed/=3;
			}
			if(speed>20)speed=20;
			if(speed<1)speed=1;
			// Overshoot is clamped so view_num lands exactly on num, which IsEnd tests for.
			if(view_num > num)view_num=num;
		}
		
	}


	/// <summary>
	/// Gets the view.
	/// </summary>
	/// <returns>いまの数</returns>
	public int GetView()
	{
		return (int)view_num;
	}


	
}	


/// <summary>
/// リズムゲームのリザルト画面
/// </summary>
class RhythmResult : Scene
{
	public GUISkin m_skin;// スキン
	public Texture[] m_result_icon;//結果画面のアイコン
	private UIButton m_score_icon;


	public Texture m_result_plate;//アイコン画面のプレート
	public Texture m_number_tex;//数字
	public Texture m_combo_num_tex;//数字

	public GameObject m_Main;//メインシーン
	public GameObject m_StateObject;//ステートシーン
	public Texture[] m_GameOver;//GameOver

	private ArrayList m_menus = new ArrayList();


	/// <summary>
	/// Counts repaint frames since setValue; at 30 the rank icon appears.
	/// </summary>
	private int anim_count=0;

	private ViewValue m_score;
	private ViewValue m_good;
	private ViewValue m_great;
	private ViewValue m_miss;
	private ViewValue m_combo;

	private string m_Title = "まけぼの";

	/// <summary>
	/// Top-left of the centred result plate; every position on this screen is offset from it.
	/// </summary>
	private Vector2 m_ppos;
	/// <summary>
	/// リザルトを登録
	/// </summary>
	public void setValue(ResultValue _v)
	{
		Debug.Log ("☆☆☆☆☆☆☆☆☆SetValue☆☆☆☆☆");

		m_combo = new ViewValue(_v.combo_max);
		m_miss = new ViewValue(_v.miss);
		m_good = new ViewValue(_v.good);
		m_great = new ViewValue(_v.great);
		m_score = new ViewValue(_v.score);
		m_Title = _v.title;

		// ScoreRank
		int _score_rank = 1;//miss
		// Ratios are taken over all judged notes; an empty total becomes 1 to avoid dividing by
		// zero.
		int _total = _v.great + _v.good + _v.miss;// This is the total
		if(_total==0)_total=1;

		float _rate = _v.great*100f / _total; // Great rate

		// Rank indexes m_result_icon: 2 from 60% great, 3 from 90%, and 0 once misses reach 20%,
		// which wins; e.g. 9 great, 1 good gives 3, while 7 great, 1 good, 2 miss gives 0.
		if(_rate >= 60)_score_rank =2;//good
		if(_rate >= 90)_score_rank=3;//great

		float _miss_rate = _v.miss*100f / _total;//Miss rate
		if(_miss_rate >= 20)_score_rank = 0;//miss

		// ResultScore
		m_score_icon=new UIButton();
		m_score_icon.Init(m_result_icon[_score_rank],
		                  m_ppos.x+SetViewScale(110,1.0f),
		                  m_ppos.y+SetViewScale(165,1.0f),1.0f,1.0f);


		anim_count = 0;

		_score_rank=2;
		// Score Add
		SaveData.AddKp(_v.score);

		// クリア情報の更新
		RhythmState state = m_StateObject.GetComponent<RhythmState>();
		Hashtable ht = state.GetParam();
		if(_score_rank >= 2 && ht != null)
		{
			// RhythmSelect checks this flag before listing the next song of the area.
			SaveData.SetFlag("map_"+(string)ht["image_id"],1);
			Debug.Log ("SAVE:"+"map_"+(string)ht["image_id"]);
		}

		// ハイスコアデータ保存
		if(ht != null && PlayerPrefs.HasKey("score_"+(string)ht["image_id"]))
		{
			// High score per image_id, which RhythmSelect shows; it is replaced only by a higher
			// score and written outright when none exists.
			if(PlayerPrefs.GetInt("score_"+(string)ht["image_id"]) <_v.score)
			{
				PlayerPrefs.SetInt("score_"+(string)ht["image_id"],_v.score);
				
			}
		}else if(ht != null){
			PlayerPrefs.SetInt("score_"+(string)ht["image_id"],_v.score);
		}
		
		if(SaveData.COMBO < _v.combo_max)
		{
			SaveData.COMBO = _v.combo_max;
		}
		
		PlayerPrefs.Save();


		m_score_icon.AnimCount=30;
		m_score_icon.Show=false;
	}

	void Awake()
	{
		// Both dimensions use BaseScaleX, so the plate keeps its aspect ratio.
		m_ppos.x = Screen.width/2 - m_result_plate.width*BaseScaleX/2;
		m_ppos.y = Screen.height/2 - m_result_plate.height*BaseScaleX/2;
		m_combo = new ViewValue(0);
		m_miss = new ViewValue(0);
		m_good = new ViewValue(0);
		m_great = new ViewValue(0);
		m_score = new ViewValue(0);

		Debug.Log ("START!!!");
	}
	void drawTexture(float _x,float _y,Texture _tex,float _scale=1)
	{
		GUI.DrawTextureWithTexCoords(new Rect(_x,_y-_tex.height/2*_scale,_tex.width*_scale,_tex.height*_scale),
		                                      _tex,new Rect(0,0,1,1));
	}

	/// <summary>
	/// 数字の桁数を取得する
	/// </summary>

	int GetKeta(int _value)
	{
		// Counts decimal digits by dividing by ten; 0 gives 1, 12345 gives 5.
		int rest=_value;
		int keta=1;
		while(rest >= 10)
		{
			rest/=10;
			keta++;
		}

		return keta;
	}

	/// <summary>
	/// 本体
	/// </summary>
	public void OnGUI()
	{

		// GAMEOVER画像
		int center_y = Screen.height/2 + SetViewScale(120,1.0f);
		drawTexture(-SetViewScale(90,1.0f),center_y,m_GameOver[0],BaseScaleX);
		drawTexture(Screen.width/2,center_y,m_GameOver[1],BaseScaleX);

		if(m_skin)
		{
			GUI.skin = m_skin;
			GUI.skin.button.fontSize=FontSize(28);
		}

		// 背景
		drawCenterTexture(UnityEngine.Screen.width / 2,UnityEngine.Screen.height / 2, m_result_plate,BaseScaleX);

		// スコア登録
		if(Event.current.type == EventType.Repaint)m_score_icon.Update();
		m_score_icon.Draw();


		// 動きは一フレームに一度、描画のイベントで進める
		if(Event.current.type == EventType.Repaint)
		{
			m_score.Update();
			m_combo.Update();
			m_good.Update();
			m_great.Update();
			m_miss.Update();
		}
		
		// 画像数値情報
		float x = 250*BaseScaleX;			// スコアのオフセット
		float y = SetViewScale(296,1.0f);	// スコアの座標
		float h = SetViewScale(63,1.0f);		// スコアの間隔
		
		// 曲名
		drawString(Screen.width/2,m_ppos.y+SetViewScale(4,1.0f),m_Title,true);

		// スコア
		int keta = GetKeta(m_score.GetView());
		// Each digit moves the start left by 26*BaseScaleX; e.g. 1234 at scale 1 starts 104 pixels
		// left of the 320 anchor.
		int _keta_offset = (int)(BaseScaleX*26);
		drawTexNumber2(m_ppos.x+SetViewScale(320,1.0f)-(_keta_offset*keta),m_ppos.y+SetViewScale(164,1.0f),m_score.GetView(),m_num_tex,BaseScaleX*2,0);

		// コンボ
		drawTexNumber(m_ppos.x+474*BaseScaleX,m_ppos.y+SetViewScale(360,1.0f),m_combo.GetView(),m_combo_num_tex,BaseScaleX*0.8f);

		// グレード
		drawNumber(m_ppos.x+x,m_ppos.y+y,m_great.GetView(),4);
		y+=h;
		drawNumber(m_ppos.x+x,m_ppos.y+y,m_good.GetView(),4);
		y+=h;
		drawNumber(m_ppos.x+x,m_ppos.y+y,m_miss.GetView(),4);

		// Only Retry is disabled when CheckGameTention fails; GUI.enabled is restored before End.
		if(!Common.CheckGameTention())GUI.enabled=false;
		if (GUI.Button(new Rect(UnityEngine.Screen.width/2-250*BaseScaleX, m_ppos.y+SetViewScale(520,1.0f),SetViewScale(200,1.0f),SetViewScale(60,1.0f)), "Retry"))
		{
			Rhythm rhythm = m_Main.GetComponent<Rhythm>();
			rhythm.Retry ();

			RhythmState state = m_StateObject.GetComponent<RhythmState>();
			// Passing the current params back replays the same song.
			state.Change(1,state.GetParam());

		}
		GUI.enabled=true;

		if (GUI.Button(new Rect(UnityEngine.Screen.width/2+50*BaseScaleX, m_ppos.y+SetViewScale(520,1.0f),SetViewScale(200,1.0f),SetViewScale(60,1.0f)), "End"))
		{
			Rhythm rhythm = m_Main.GetComponent<Rhythm>();
			rhythm.Init ();
			
			RhythmState state = m_StateObject.GetComponent<RhythmState>();
			// Null keeps RhythmState's stored stage data, because Change only replaces it when a
			// param is given.
			state.Change(0,null);

		}

		// Counted only on Repaint, so the delay is measured in drawn frames rather than GUI
		// events.
		if(Event.current.type == EventType.Repaint)anim_count++;
		if(anim_count == 30)
		{
			m_score_icon.Show=true;
		}
	}


}
