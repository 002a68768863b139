/*
 * Switches the rhythm game between song select (0), play (1) and results (2) by activating the
 * matching objects and choosing the background music. Song data arrives through Change, is kept in
 * m_stage_data and read back through GetParam.
 */
using UnityEngine;
using System.Collections;


public class RhythmState : MonoBehaviour {

	/// <summary>
	/// それぞれのシーンで行ごくためのオブジェクトを登録する
	/// </summary>
	public GameObject SelectObject;
	public GameObject CameraObject;
	public GameObject ResultObject;
	public GameObject MainObject;
	public GameObject HeaderObject;
	public GameObject ModelObject;
	public GameObject MenuObject;

	public int m_State=0;

	public AudioClip[] m_Bgm;

	Hashtable m_stage_data;// ゲーム情報


	public int  m_StateInit=-1;//最初にどうするか
	// Use this for initialization
	void Start () {
		// A non-negative m_StateInit picks the first state, and a value above 0 also loads fixed
		// test stage data; otherwise play starts with no stage data and the area falls back to
		// "1".
		if(m_StateInit >= 0)
		{
			m_State = m_StateInit;
			if(m_StateInit > 0)
			{

				m_stage_data = new Hashtable();
				m_stage_data["name"]="test";
				m_stage_data["time"]="600";
				m_stage_data["stage_image"]="map_a_00b";
				m_stage_data["area_select"]="1";
				m_stage_data["area_level"]="0";
				
			}
			changeState();
			m_StateInit=-1;
		}else{


			// 永久用
			m_StateInit = 1;
			m_State = 1;
			changeState();
			m_StateInit=-1;
		}
	}


	/// <summary>
	/// ステートを変更する
	/// </summary>
	public void  Change(int state,Hashtable _param=null)
	{
		m_State = state;

		// A null param keeps the previous stage data, so End on the result screen returns to
		// select without losing it.
		if(_param != null)
		{
			m_stage_data = _param;
		}

		changeState();


		if(HeaderObject)
		{
			Header header=HeaderObject.GetComponent<Header>();
			header.setComment();
		}
	}

	// ゲームパラメータを開放する
	public Hashtable GetParam()
	{
		return m_stage_data;
	}

	/// <summary>
	/// ステートによって表示オブジェクトを変更する
	/// </summary>
	private void changeState()
	{

		Debug.Log("STATE:"+m_State);
		switch(m_State)
		{
		// 初期状態
		case 0:
			gameObject.audio.pitch=1;
			gameObject.audio.clip = m_Bgm[0];
			SaveData.playBGM(gameObject.audio);



			SelectObject.SetActive(true);
			ResultObject.SetActive(false);
			MainObject.SetActive(false);
			HeaderObject.SetActive(true);
			ModelObject.SetActive(false);
			if(MenuObject)
			{
				Footer _f = MenuObject.GetComponent<Footer>();
				_f.m_IconOff=false;
			}
			break;
		// ゲームメイン
		case 1:
			gameObject.audio.pitch=1;
			string _areano="1";
			if(m_stage_data != null)
			{
				_areano=(string)m_stage_data["area_select"];
			}

			// area_select must parse as an integer inside m_Bgm; index 0 is the select music, so
			// areas start at 1.
			gameObject.audio.clip = m_Bgm[int.Parse(_areano)];
			SaveData.playBGM(gameObject.audio);

			SelectObject.SetActive(false);
			ResultObject.SetActive(false);
			MainObject.SetActive(true);
			Rhythm _re = MainObject.GetComponent<Rhythm>();
			_re.Init ();// ゲーム再開準備
			HeaderObject.SetActive(false);
			ModelObject.SetActive(true);
			if(MenuObject)
			{
				Footer _f = MenuObject.GetComponent<Footer>();
				_f.m_IconOff=true;
			}
			break;

		// 結果表示
		case 2:

			Rhythm mm = MainObject.GetComponent<Rhythm>();

			RhythmResult re = ResultObject.GetComponent<RhythmResult>();
			// The result is read from Rhythm before MainObject is deactivated below.
			re.setValue(mm.getResultValue());
			SelectObject.SetActive(false);
			ResultObject.SetActive(true);
			MainObject.SetActive(false);
			HeaderObject.SetActive(true);
			ModelObject.SetActive(true);

			break;

		}

	}

	// Update is called once per frame
	void Update () {
	
	}
}
