/*
 * Draws the title screen's bottom bar: a scrolling background strip, a centred row of menu buttons
 * and, on the right, a sleep button and a pulsing sugoroku button with its percentage and an
 * optional overlay label. Start sets the slide animation and font size, and Update advances that
 * animation. OnGUI draws everything each GUI pass. m_count is a shared counter that drives the
 * pulse and the background scroll and wraps at 1000.
 */
using UnityEngine;

public class Footer : AnimBehaviour{

	// Use this for initialization
	public GUISkin m_custom;	

	/// <summary>
	/// Holds off/on pairs: element 2k is button k's normal image and 2k+1 its pressed image; a
	/// trailing odd element is never drawn.
	/// </summary>
	public Texture2D[] m_Tex;

	
	public Texture2D m_Bg;
	public Texture2D m_NumberTex;
	
	public bool m_IconOff;
	
	public Texture2D m_sleep_icon_off;
	public Texture2D m_sleep_icon_on;
	public Texture2D m_sugoroku_icon_off;
	public Texture2D m_sugoroku_icon_on;
	public Texture2D m_sugoroku_icon_front;
	
	private UILabel m_per;
	
	public Texture2D textureToDisplay = null;
	
	int m_count;

	private int HEADER_SIZE_W=720;

	void Start () {
		base.Init();

		SetAnimation(6, 0.77f);
		
		m_custom.label.fontSize	=FontSize (28);	
		
		if(m_sugoroku_icon_front!=null){
			m_per = new UILabel();
			m_per.Init(m_sugoroku_icon_front);
			m_per.Center = true;
			m_per.SetAnim(4,0);
			// The overlay position uses the sleep icon's width less 20 and the sugoroku icon's
			// height, scaled by BaseScaleX.
			m_per.X = Screen.width-((int)((m_sleep_icon_off.width-20)*BaseScaleX));
			int py = -110-m_sugoroku_icon_off.height;
			py =(int)(py*BaseScaleX);
			m_per.Y =Screen.height+py;
		}
		

		
	}
	
	void Update () {
			AnimationUpdate();
	}

	void OnGUI () {
		
		
		if(m_IconOff==false && m_sleep_icon_off!=null){
			setButton (m_sleep_icon_off, m_sleep_icon_on, Screen.width - (int)(m_sleep_icon_off.width*BaseScaleX), SetViewScale(190,1), "sleep", -1,1);
			
			int py = -230 - m_sugoroku_icon_off.height;
			py =(int)(py*BaseScaleX);
			// The pulse follows sin(m_count/40): at m_count 63 the sine is about 1, giving scale
			// 1.06 and sc 1.03, so the width varies half as much as the drawn scale.
			float scale = 1+Mathf.Sin((float)m_count/40)*0.06f;
			float sc = 1+Mathf.Sin((float)m_count/40)*0.03f;
			
			float w = m_sugoroku_icon_off.width*sc;
			setButton (m_sugoroku_icon_off, m_sugoroku_icon_on, Screen.width - (int)(w*BaseScaleX), Screen.height+py, "Sugoroku", -1,scale);
			
			drawTexNumber(Screen.width-(SetViewScale(m_sugoroku_icon_off.width,1))+SetViewScale(120,1),Screen.height+py+SetViewScale(50,1),Common.GetSugorokuPer(),m_NumberTex,BaseScaleX,1,-1);
		
			if(m_per!=null){
				m_per.Update();
				m_per.Draw();
			}
		
		}
		
		if (m_custom) {
			
	
			GUI.skin = m_custom;
			if(m_IconOff==false){
			Vector3 v;
			v= transform.position;
			
			// There are 140 units per button: eight textures make four buttons and w 560 before
			// scaling. dw centres the row and shifts it by the transform's x, so the slide
			// animation moves the whole row.
			int w = m_Tex.Length / 2 * 140;
			w=(int)(w*BaseScaleX);
			
			float dw=v.x*Screen.width - w / 2 + Screen.width / 2;
		  	// The texture coordinates show one tenth of the background's width starting at
		  	// m_count/1000, so the strip scrolls and jumps back when the counter wraps.
		  	GUI.DrawTextureWithTexCoords(new Rect(0,Screen.height-(228*BaseScaleX),Screen.width+10,130*BaseScaleX), m_Bg, new Rect(m_count/1000.0f,0,0.1f,1.0f));
			for (int loop = 0; loop < m_Tex.Length/2; loop++) {
				
				int tx = (int)dw + (int)(140 * loop*BaseScaleX)+5;
				int ty = Screen.height - (int)(225*BaseScaleX);
				
				// The first button is given the "rhytm" id and the rest "list"; loop is passed as
				// the button index.
				if(loop==0){
					setButton (m_Tex[loop*2], m_Tex[loop*2+1], tx, ty, "rhytm", loop,1);	
				}else{
					setButton (m_Tex[loop*2], m_Tex[loop*2+1], tx, ty, "list", loop,1);
				}
			}}
			 

				GUI.Box (new Rect (0, Screen.height-(100*BaseScaleX), Screen.width, 100*BaseScaleX), string.Empty);

			
			// The counter only advances when a skin is assigned.
			m_count++;
			m_count%=1000;
			
		}
	}
}
