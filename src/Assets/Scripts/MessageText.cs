using UnityEngine;
using System.IO;
using AssemblyCSharp;

/// <summary>
/// メッセージテキストクラス
/// </summary>
public class MessageText : MonoBehaviour
{
	public AudioSource voiceSound;
	const int MES_WINDOW_H = 30;
	const int MES_WINDOW_W = 250;
	public string	m_BaseString;
	public int		m_DrawFrame;
	public int		m_Speed;
	public int 		m_MessageWidth;
	public GameObject	kage;
	public GameObject	window;
	private		bool	m_isEnd;
	private		bool	m_isVoice;

	/// <summary>
	/// Gets or sets a value indicating whether this instance is voice.
	/// </summary>
	/// <value><c>true</c> if this instance is voice; otherwise, <c>false</c>.</value>
	public bool IsVoice
	{
		get { return m_isVoice; }
		set
		{
		}
	}

	/// <summary>
	/// Loads the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="_path">_path は param.</param>
	private byte[] loadData(string _path)
	{
		FileStream fs = new FileStream(_path, FileMode.Open);
		BinaryReader bin  = new BinaryReader(fs);

		byte[] values = bin.ReadBytes((int)bin.BaseStream.Length);

		bin.Close();
		fs.Close();

		return values;

	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public void Start()
	{
		// The int overload of Random.Range excludes its maximum, so this picks 0 or 1 and never
		// reaches the fallback message.
		setMessageFromID( Random.Range(0,2) );
	}

	///	メッセージ切替(ID指定)
	/// <summary>
	/// Sets the message from I.
	/// </summary>
	/// <param name="_id">_id は param.</param>
	private	void setMessageFromID( int _id )
	{
		m_isVoice = true;
		string mes = string.Empty;
		switch( _id )
		{
		case 0:
			mes = "も・・・もう少しだけ一緒にいてもいいですか？";
			break;
		case 1:
			mes = "も・・・もう少しだけ一緒にいてもいいですか？";
			break;
		// Any other id shows the fallback text with no voice.
		default:
			mes = "声がないよぉ～";
			m_isVoice = false;
			break;
		}
		setMessage( mes );
	}

	//切り替わるたびにフェードインを繰り返す
	//フレーム毎に吹き出しに表示させる字数を伸ばすようにして切り替わる文字数を指定

	/// <summary>
	/// Padding the specified _base.
	/// </summary>
	/// <param name="_base">_base は param.</param>
	private string Padding(string _base)
	{
		// The number of characters shown grows with frames: with m_Speed 2, frame 7 gives 7 / 2 =
		// 3 characters. A speed of 0 shows one character per frame.
		int target_length = m_DrawFrame;
		if( m_Speed != 0 )
		{
			target_length /= m_Speed;
		}
		string str = string.Empty;
		if(target_length < _base.Length) 
		{
			//文字数を分割
			str = (_base.Substring(0, target_length));
		}
		else
		{
			// Once the count reaches the length, the whole string is returned, so the frame count
			// can keep growing.
			str = _base;
		}
		return str;
	}

	/// <summary>
	/// Raises the GU event.
	/// </summary>
	void OnGUI()
	{
		//--- フォント付きメッセージ描画 -------------------------
		GUI.color = Color.white;
		// 仮処理
		if(Event.current.type.Equals(EventType.Repaint))
		{
			// OnGUI runs for several events each frame. The texture is only built and drawn on
			// Repaint, and it is destroyed right after drawing.
			Texture2D tex = new Texture2D( 100, 100 );
			
			tex.LoadImage( loadData( Application.dataPath + "/Textures/hukidashi.png" ) );
			Graphics.DrawTexture(new Rect(Screen.width/2, Screen.height/2, 120, 25), tex );
			Object.Destroy( tex );
		}

		int target_length = m_DrawFrame;
		// Box and text fade in together: alpha rises by 0.1 a frame and reaches 1 at frame 10.
		float alpha = m_DrawFrame * 0.1f;
		GUI.color = new Color( 1.0f, 1.0f, 1.0f, alpha );

		if( m_Speed != 0 )
		{
			target_length /= m_Speed;
		}
		GUI.Box( new Rect( Screen.width/2-MES_WINDOW_W/2, Screen.height-MES_WINDOW_H, MES_WINDOW_W, MES_WINDOW_H ), "                         " );

		// The black label, offset one pixel, is drawn first so the white label lands on top of it
		// as a shadow.
		GUI.color = Color.black;
		GUI.Label(new Rect(Screen.width/2 - MES_WINDOW_W/2 + 1, Screen.height - MES_WINDOW_H + 1, MES_WINDOW_W, MES_WINDOW_H), Padding(m_BaseString));
		GUI.color = Color.white;
		GUI.Label(new Rect(Screen.width/2 - MES_WINDOW_W/2 , Screen.height - MES_WINDOW_H, MES_WINDOW_W, MES_WINDOW_H), Padding(m_BaseString));
		GUI.color = Color.white;
	}

	/// <summary>
	/// メッセージ設定
	/// </summary>
	/// <param name="_mes">_mes は param.</param>
	private	void setMessage( string _mes )
	{
		m_BaseString = _mes;
		// Restarting the frame count replays the type-out and fade-in for each new message.
		m_DrawFrame = 0;
		m_isEnd = false;
		m_Speed = 2;
		// Width estimated at 12 pixels a character, e.g. 20 characters give 240.
		m_MessageWidth = _mes.Length * 12;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update()
	{
		if( !m_isEnd )
		{
			m_DrawFrame++;
		}
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	public void OnDestroy()
	{
		// The shadow and window objects are destroyed along with this component.
		Object.Destroy( kage );
		Object.Destroy( window );
	}
}
