/*
 * Draws a sleep button at the top right, at a fixed unscaled y of 120, and a sugoroku button near
 * the bottom right. The animation is advanced from OnGUI, so it steps once per GUI event rather
 * than once per frame.
 */
using UnityEngine;

public class MainButtons : AnimBehaviour{

	public GUISkin m_custom;
	public Texture2D m_sleep_icon_off;
	public Texture2D m_sleep_icon_on;
	
	public Texture2D m_sugoroku_icon_off;
	public Texture2D m_sugoroku_icon_on;

	

// Use this for initialization
	void Start () {

	}
	
	
	void OnGUI () {
		

		if (m_custom) {
			GUI.skin = m_custom;
		}
		AnimationUpdate();
		setButton (m_sleep_icon_off, m_sleep_icon_on, Screen.width - (int)(m_sleep_icon_off.width*BaseScaleX), 120, "sleep", -1,1);
		
		int py = -230 - m_sugoroku_icon_off.height;
		py =(int)(py*BaseScaleX);
		setButton (m_sugoroku_icon_off, m_sugoroku_icon_on, Screen.width - (int)(m_sugoroku_icon_off.width*BaseScaleX), Screen.height+py, "Sugoroku", -1,1);
	}
}
