/*
 * Shared shop-scene GUI. Each OnGUI call draws the header banner, the KP counter with a
 * return-to-Main button, and the footer bar, in that order. The KP and footer steps restore the
 * previous skin when they finish.
 */
using UnityEngine;

public class MenuSceneBase : MonoBehaviour {


	public GUISkin m_skin_header;
	public GUISkin m_skin_buy;
	public GUISkin m_skin_kp;
	public GUISkin m_skin_banner;

	public Texture m_FadeTexture;

	// Use this for initialization
	public virtual void Start ()
	{
		Debug.Log("STARTSTART");
	}
	private void OnGUIHeader ()
	{
		if( m_skin_header )
		{
			GUI.skin = m_skin_header;
			m_skin_header.label.fixedWidth = Screen.width;
			// The header background is loaded from Resources on every GUI call.
			m_skin_header.label.normal.background = (Texture2D)Resources.Load("List/top_award");
		}

		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(string.Empty);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
	}
	private void OnGUIKp()
	{
		GUISkin backup = GUI.skin;
		if( m_skin_kp )
		{
			GUI.skin = m_skin_kp;
		}

		//KP表示
		GUILayout.BeginArea(new Rect(0,90,Screen.width*0.58f,Screen.height));
		// The label font is saved and put back around the KP label.
		Font backup_font = GUI.skin.label.font;
		GUILayout.Label(SaveData.KP+"KP");
		GUI.skin.label.font = backup_font;
		GUILayout.EndArea();



		if( GUI.Button(new Rect(Screen.width/2+150,20,150,100),string.Empty))
		{
			// The button goes back to the "Main" scene with a half-second white fade.
			LoadTransition.Load("Main", 0.5f, m_FadeTexture, Color.white);
		}
		GUI.skin = backup;
	}

	private void OnGUIFooter()
	{
		GUISkin backup = GUI.skin;
		if( m_skin_banner )
		{
			GUI.skin = m_skin_banner;
		}
		// Depth 1 draws the footer above GUI that uses higher depth values.
		GUI.depth = 1;
		GUI.Box(new Rect(0,Screen.height-100,Screen.width,100),string.Empty);
		GUI.skin = backup;
	}

	public virtual void OnGUI ()
	{
		OnGUIHeader();
		OnGUIKp();
		OnGUIFooter();
	}
}
