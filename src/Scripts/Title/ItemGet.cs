/*
 * Pops up a window with an item icon that grows from nothing, and destroys itself on a tap. The
 * scale is m_anim_count squared over 1000, capped at 1: 10 calls give 0.1, a 50×50 window, and 32
 * calls reach full size. The count advances per OnGUI call, and OnGUI can run more than once per
 * frame.
 */
using UnityEngine;

public class ItemGet : Scene {

	public GUISkin m_custom;
	public Texture m_icon;
	public Texture m_base;

	public int m_anim_count;

	private float Scale{get;set;}
	
	static float WIN_W=500;
	static float WIN_H=500;
	// Use this for initialization
	void Start () {
		m_anim_count=0;
	}
	
	void OnGUI () {
		Scale=0;

		Scale=((float)m_anim_count*m_anim_count)/1000.0f;
		if (Scale > 1) {
			Scale=1;}
		GUI.skin = m_custom;
		
		float w = WIN_W * Scale;
		float h = WIN_H* Scale;
	
		GUI.Window (0, new Rect (Screen.width / 2 - w / 2, Screen.height / 2 - h / 2, w, h), myWindow,string.Empty);

		m_anim_count++;

	}
	
	void myWindow(int _id){
		
		float w = WIN_W * Scale;
		float h = WIN_H* Scale;
		
	
		GUI.skin.label.normal.background = null;
		GUI.Label (new Rect (w / 2- m_icon.width*Scale / 2, h / 2-(m_icon.height-20)*Scale, m_icon.width*Scale, m_icon.height*Scale), m_icon);
	
	}
	
	// Update is called once per frame
	void Update () {
		TapOn ();

		if (m_tap_on_frame) {
						Destroy(this.gameObject);
				}
	}

}
