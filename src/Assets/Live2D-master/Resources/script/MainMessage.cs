/*
 * Shows one ranked message: a text line picked from a per-rank list, with the player's name filled
 * in, a rank icon and a cat voice clip. Initialize starts the sequence. It picks the line through
 * getTextData, which also records it in SaveData, and sets frame to 0. FixedUpdate then advances
 * frame each physics tick. At frame 10, setMessage copies the message into the drawn text and
 * plays a random voice. OnGUI uses frame to fade the window in and out, to grow a full-screen
 * backdrop and to type the text out character by character.
 */
using System;
using UnityEngine;

/**
 *	メッセージメソッド群
 */
public class MainMessage : BaseBehaviour {
	// テキストリストファイル
	public TextAsset textListA;
	public TextAsset textListB;
	public TextAsset textListC;

	// アイコン画像
	public Texture2D rankA;
	public Texture2D rankB;
	public Texture2D rankC;
	public Texture2D rankS;
	public Texture2D gamenA;
	public Texture2D gamenB;
	public Texture2D gamenC;
	public Texture2D winA;
	public Texture2D winB;
	public Texture2D winC;
	public Texture2D winS;
	public Texture2D kpA;
	public Texture2D kpB;
	public Texture2D kpC;
	public Texture2D love;

	// コンフェティエフェクトプレハブ
	public GameObject effect;

	public AudioSource voiceSound;

	/// <summary>
	/// Drives the whole sequence; -1 means idle, 0 to endframe means showing, and anything above
	/// endframe means finished.
	/// </summary>
	private int frame;

	public GUISkin custom;	// メッセージのカスタムスキン

	// 表示用文字列
	private string text = string.Empty;
	
	private Color color;

	/// <summary>
	/// Length of the sequence in FixedUpdate ticks; also the start point for the closing fade,
	/// which covers the last 10 ticks.
	/// </summary>
	private int endframe = 200;
	private string message = string.Empty;
	/// <summary>
	/// Category last passed to getTextData; chgTexture uses it to choose the rank icon.
	/// </summary>
	private int rank;

	public int cat;

	/// <summary>
	/// Holds the SaveData read for the requested line, taken before that line is marked as read.
	/// </summary>
	private bool firstflag;

	public bool reset = false;

	/// <summary>
	/// Only the Japanese setting replaces the three lists; for any other language the lists
	/// assigned on the component stay.
	/// </summary>
	public void Awake ()
	{
		// テキストファイルを日本語・英語で区別
		if(Common.GetLanguage().Equals("Japanese")) {
			textListA = Resources.Load("text_jp/pokekano_txt_a") as TextAsset;
			textListB = Resources.Load("text_jp/pokekano_txt_b") as TextAsset;
			textListC = Resources.Load("text_jp/pokekano_txt_c") as TextAsset;
		}
	}

	public void Start ()
	{
		// A negative frame keeps FixedUpdate from counting and isDraw false until Initialize is
		// called.
		frame = -1;		// 初期化
		text = string.Empty;	
		custom.label.fontSize = (int)(26*BaseScaleX);
		color = new Color(1.0f, 1.0f, 1.0f,1.0f);
	}

	/**
	 *	抽選テキスト文章の抽出
	 *	@brief 指定されたランクのメッセージをテキストファイルから取り出す
	 *	@param _cat カテゴリー 0 : C 1 : B 2 : A 3 : S
	 *	@param _id  テキストファイル内の行番号
	 *	@return 抽出されたテキスト
	 */
	public string getTextData (int _cat, int _id)
	{
		int cnt = 0;
		// Reset before the switch, so categories 3 and out-of-range values, which read no save
		// flag, leave it true.
		firstflag = true;		// 初期化
		
		rank = _cat;

		// カテゴリーからリストファイルを選択
		switch(_cat) {
		case 0:
			firstflag = SaveData.GetMessageC(_id);
			// Walks the lines split on '\n' until the index equals _id. For example _id 2 returns
			// the third line and marks index 2 in SaveData.
			foreach(string data in textListC.text.Split('\n')) {
				if(cnt == _id) {
					SaveData.SetMessageC(cnt);
					return data;
				}
				cnt = cnt + 1;
			}
			break;
		case 1:
			firstflag = SaveData.GetMessageB(_id);
			foreach(string data in textListB.text.Split('\n')) {
				if(cnt == _id) {
					SaveData.SetMessageB(cnt);
					return data;
				}
				cnt = cnt + 1;
			}
			break;
		case 2:
			firstflag = SaveData.GetMessageA(_id);
			foreach(string data in textListA.text.Split('\n')) {
				if(cnt == _id) {
					SaveData.SetMessageA(cnt);
					return data;
				}
				cnt = cnt + 1;
			}
			break;
		case 3:
			if(Common.GetLanguage().Equals("Japanese")) {
				return "もー最高！";
			} else {
				return "I'm pumped up!!";
			}
		default:
			break;
		}
		// Reached when _id is past the last line, or _cat is not 0 to 3.
		return "がんばって！";
	}

	/**
	 *	メッセージ指示
	 *	@param _cat カテゴリー 0 : C 1 : B 2 : A 3 : S
	 *	@param _id  テキストファイル内の行番号
	 */
	public void Initialize (int _cat, int _id)
	{
		// Restarting at 0 lets a new message replace one still on screen.
		frame = 0;							// フレーム数の初期化
		string data = getTextData(_cat, _id);	// テキストデータの取得
		// Every "[NAME]" in the line is replaced by the saved player name.
		message = data.Replace("[NAME]", SaveData.Name);	// プレイヤー設定文字入れ替え
		cat = _cat;
		reset = true;
	}

	/**
	 *	メッセージの終了指示
	 */
	public void Clear ()
	{
		// Jumps past endframe so isDraw turns false at once; FixedUpdate keeps counting from
		// there, so it stays false.
		frame = endframe + 1;
	}

	/**
	 *	メッセージの表示確認
	 *	@return 表示していれば true
	 */
	public bool isDraw ()
	{
		// True for frame 0 through 200 inclusive.
		if(frame > endframe || frame < 0) {
			return false;
		}

		return true;
	}

	public void FixedUpdate ()
	{
		// 猫ちゃん音声再生処理
		if(frame == 10) {
			// Frame 10 is also where the opening fade starts, so text and voice start together.
			setMessage(1);
		}

		// フレーム数制御
		if (frame >=0) {
			// Counting stops only while frame is negative.
			frame++;
		}
	}
	
	/// <summary>
	/// Puts the rank icon into all four button states, so the icon looks the same under hover and
	/// toggle.
	/// </summary>
	private void chgTexture() {
		switch(rank) {
			case 3:
			custom.button.normal.background = rankS;
			custom.button.onHover.background = rankS;
			custom.button.onNormal.background = rankS;
			custom.button.hover.background = rankS;
			break;
			case 2:
			custom.button.normal.background = rankA;
			custom.button.onHover.background = rankA;
			custom.button.onNormal.background = rankA;
			custom.button.hover.background = rankA;
			break;
			case 1:
			custom.button.normal.background = rankB;
			custom.button.onHover.background = rankB;
			custom.button.onNormal.background = rankB;
			custom.button.hover.background = rankB;
			break;
			case 0:
			custom.button.normal.background = rankC;
			custom.button.onHover.background = rankC;
			custom.button.onNormal.background = rankC;
			custom.button.hover.background = rankC;
			break;
			default:
			break;
		}
	}

	public void OnGUI ()
	{
		GUI.depth = 3;

		if (custom)
		{
			// 文字色を変更
			custom.box.normal.textColor = new Color(1f, 1f, 1f, 1f);
			// The window fades in over frames 10 to 20 and out over the last 10. For example frame
			// 15 gives alpha 0.5 and frame 195 gives 0.5. Between those ranges GUI.color is left
			// as set last.
			if (frame < 20 || frame > endframe - 10) {
				if(frame < 20) {
					color.a = (frame-10) * 0.1f;
				}
				if(frame > endframe - 10) {
					color.a = (endframe - frame) * 0.1f;
				}
				GUI.color = color;
			}
			GUI.skin = custom;
			GUI.depth = 3;
		}

		chgTexture();

		switch(cat) {
		case 0:		// C
			custom.label.normal.background = null;
			custom.box.normal.background = winC;
			break;
		case 1:		// B
			custom.label.normal.background = gamenB;
			custom.box.normal.background = winB;
			break;
		case 2:		// A
			custom.label.normal.background = gamenA;
			custom.box.normal.background = winA;
			break;
		case 3:		// S
			custom.label.normal.background = gamenA;
			custom.box.normal.background = winS;
			break;
		default:
			break;
		}

		// 画面全体をメッセージ背景色で覆う
		GUI.Label(new Rect(-frame*2, -frame*2, Screen.width+frame*4, Screen.height+frame*4), string.Empty);
		
		// Sizes are rescaled on every OnGUI call from the 640-wide base layout.
		custom.box.fixedHeight = 150 * BaseScaleX;
		custom.box.fixedWidth = 640 * BaseScaleX;
		custom.box.fontSize = (int)(28 * BaseScaleX);
		custom.button.fixedWidth = 150 * BaseScaleX;
		custom.button.fixedHeight = 150 * BaseScaleX;
		// The left padding leaves room for the 150-wide icon button that is drawn at the area's
		// origin.
		custom.box.padding.left = (int)(170 * BaseScaleX);

		// 指定フレームまでメッセージ表示
		if(frame > 10 && frame < endframe) {
			int width = (int)(640 * BaseScaleX);

			// The message window is centred horizontally and sits 400 scaled units above the
			// bottom edge.
			GUILayout.BeginArea(new Rect(Screen.width/2 - width/2, Screen.height-400*BaseScaleX, width, 150 * BaseScaleX));

			// Characters show at one per two frames after frame 15. Frame 35 gives (35-15)/2 = 10
			// characters, clamped to the text length.
			if(frame > 15) {
				// アニメーション的な文字表示
				int len = (frame - 15)/2;
	
				if (len > text.Length) {
					len = text.Length;
				}
				GUILayout.Box(text.Substring(0, len));
				// The empty button only shows the rank icon that chgTexture placed in the skin.
				GUI.Button(new Rect(0, 0, 150 * BaseScaleX, 150 * BaseScaleX), string.Empty);	// アイコンがわからないので
			}

			GUILayout.EndArea();
		}
	}

	/**
	 * ボイス再生
	 */
	private bool setMessage (int type)
	{
		// Negative types play nothing and leave the text unchanged.
		if(type < 0) {
			return false;
		}

		// メッセージの決定
		text = message;

		int idx = 0;
		string voicePath = string.Empty;

		switch(cat) {
		case 0:
			// Random.Range with ints excludes the upper bound, so C and B pick clips 00 to 08 and
			// A picks 00 to 06.
			idx = UnityEngine.Random.Range(0, 9);	// 猫ちゃん音声をランダム再生
			voicePath = "voice_new/voice_c_0" + idx;
			break;
		case 1:
			idx = UnityEngine.Random.Range(0, 9);	// 猫ちゃん音声をランダム再生
			voicePath = "voice_new/voice_b_0" + idx;
			break;
		case 2:
			idx = UnityEngine.Random.Range(0, 7);	// 猫ちゃん音声をランダム再生
			voicePath = "voice_new/voice_a_0" + idx;
			break;
		case 3:
			voicePath = "voice_new/game_niji_start";
			break;
		default:
			break;
		}

		AudioClip clip = Resources.Load(voicePath) as AudioClip;
		// The AudioSource is looked up again by object name "voice1" on every call.
		voiceSound = GameObject.Find("voice1").GetComponent<AudioSource>();
		// A clip that fails to load, or an unknown category that leaves the path empty, plays
		// nothing.
		if (clip != null) {
			voiceSound.clip = clip;
			SaveData.playVoice(voiceSound);
		}

		return true;
	}
}
