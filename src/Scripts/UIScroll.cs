/*
 * A horizontal paged scroller. Update reads the first touch on Android or the mouse elsewhere and
 * drags scr_x by the pointer's per-frame movement while pressed. On release it flings with the
 * last movement and decays that speed. At rest it eases scr_x to the nearest page edge, then wraps
 * scr_x into 0..Screen.width while stepping scr_index around m_list. Init must run before Add or
 * AddLabel because it creates m_list.
 */
using UnityEngine;
using System.Collections;

/**
 * 横スクロール画面
 * X方向にスクロールさせて切り替えるクラス
 */
internal class UIScroll : UI {

	bool LoopFlg { get; set; }
	float scr_speed;

	bool first;
	float temp_x;
	int time;
	protected float scr_x;

	protected int scr_index;

	protected float all_scroll;

	float prev_scr_x;
	float prev_mouse_x;
	float prev_scr_speed;

	protected float drag_scr_x;
	protected ArrayList m_list;

	public UIScroll () {

	}

	public void Init( float _x , float _y , float _w , float _h ){
		X = _x;
		Y = _y;
		W = _w;
		H = _h;

		// 項目初期化処理
		m_list = new ArrayList();
		m_list.Clear();

		tap_pos = new Vector3(0, 0);

	}

	public void Add( UILabel obj ){

		m_list.Add( obj );
	}


	/**
	 * 選択されているかどうか 
	 * -１以外は選択されている画面です
	 */
	public int Select(){

		int select = -1;

		// Reports a page only when speed is under 10 and scr_x is within 10 pixels of a page edge.
		// The result is 0 or 1 relative to scr_index. For example, width 1080 and scr_x 1075 give
		// (1075+540)/1080 = 1.
		float index_x = scr_x % Screen.width;

		if( Mathf.Abs( scr_speed ) < 10 ){

			if( index_x > Screen.width - 10|| index_x < 10){
			}else{
				return select;
			}
			select = ((int)scr_x + Screen.width/2)/Screen.width;
		}
		return select;
	}

	public void AddLabel( string _path ){
		UILabel _label = new UILabel();

		Texture _tex = Resources.Load(_path) as Texture;
		if( _tex ){
			_label.Init ( _tex );
		}else{
			Debug.Log("テクスチャが読めない" + _path );
		}
		m_list.Add( _label );
		// スクロールサイズ変更
		all_scroll += _label.W;
	}

	public override void Draw(){
		base.Draw();
		GUI.color = new Color(1,1,1,1);
		foreach( UILabel _tex in m_list ){
			_tex.Draw();
		}
		return;
	}

	Vector3 tap_pos;
	float prev_tap_pos;
	public override void Update(){


		bool touch = false;
		float diff = 0;
		if (Application.platform == RuntimePlatform.Android ) {
			if( Input.touchCount > 0 ) {
				// diff is the previous x minus the current x, so it is positive when the pointer
				// moves left, the direction that raises scr_x. It tracks movement even without a
				// press, so at release it holds the last frame's motion.
				if( prev_tap_pos != Input.GetTouch(0).position.x ){
					diff = prev_tap_pos - Input.GetTouch(0).position.x;
					prev_tap_pos = Input.GetTouch(0).position.x;
				}
				if( Input.GetTouch (0).phase == TouchPhase.Moved) {
					tap_pos = Input.GetTouch(0).position;
					touch = true;
				}
				if( Input.GetTouch (0).phase == TouchPhase.Began) {
					tap_pos = Input.GetTouch(0).position;
					touch = true;
				}
				else if( Input.GetTouch (0).phase == TouchPhase.Ended) {
					
				}
			}
		} else {
			if( prev_tap_pos != Input.mousePosition.x ){
				diff = prev_tap_pos - Input.mousePosition.x;
				prev_tap_pos = Input.mousePosition.x;
			}
			if( Input.GetMouseButton(0) ) {
				tap_pos.x = Input.mousePosition.x;
				tap_pos.y = Input.mousePosition.y;
				touch = true;
			}

		}

		if( touch ){
			if( ! first ){

				first = true;
				time = 0;
				// On the first pressed frame, prev_mouse_x is synced to the tap so the first drag
				// step is 0.
				if( tap_pos.x - prev_mouse_x != 0 ){
					Debug.Log("time:" + prev_mouse_x + ":" + tap_pos.x );
					prev_mouse_x = tap_pos.x;
				}
				prev_scr_x = scr_x;
			}
			// prev_mouse_x is set to tap_pos.x at the end of each Update, so this is the per-frame
			// drag. Moving 12 pixels left adds 12.
			prev_scr_speed = prev_mouse_x - tap_pos.x;
			scr_x += prev_scr_speed;
			scr_speed = 0;


			temp_x = tap_pos.x;
			time ++;
		}else{
			first = false;

			if( time > 0 ){
				scr_speed = prev_scr_speed ;
				// The fling speed ends up as diff; the prev_scr_speed value assigned just before
				// is replaced.
				scr_speed = diff;
				prev_scr_x = scr_x;
				time = 0;
			}
			prev_mouse_x = 0;
		}



		// Speed decays by 0.95 per frame, plus 0.92 once |speed| falls under about 3.16, and is
		// zeroed under 1. A fling of 40 takes about 50 frames to reach the slow band.
		scr_speed*=0.95f;

		if( scr_speed*scr_speed < 10 ){
			scr_speed *= 0.92f;
			if( scr_speed*scr_speed < 1 ){
				scr_speed = 0;
			}
		}

		if( scr_speed*scr_speed > 0 ){
			scr_x += scr_speed;
		}else if( ! touch ){
			// Within 10 pixels of an edge it steps 1 pixel per frame toward it, clamped to 0 or
			// the width. Otherwise it closes 20% of the gap per frame. For example, an offset of
			// 300 moves 60, then 48, and so on.
			float _test_scr_x = (scr_x % Screen.width);

			if( _test_scr_x < 10 ||  _test_scr_x > (Screen.width - 10 ) ){
				if( _test_scr_x < Screen.width/2 ){
					scr_x --;
					if( scr_x < 0 ){
						scr_x = 0;
					}
				}else{
					scr_x ++;
					if( scr_x > Screen.width ){
						scr_x = Screen.width;
					}
				}
			}else if( _test_scr_x < (Screen.width/2) ){
				scr_x  -= _test_scr_x * 0.2f;
			}else{
				float _diff = Screen.width - _test_scr_x;
				scr_x += _diff * 0.2f;
			}
		}

		prev_mouse_x = tap_pos.x;

		// Keeps scr_x within 0..Screen.width. For example, width 1080 and scr_x 1100 become 20
		// with scr_index advanced, and a negative value moves back one page, wrapping to the last.
		if( scr_x < 0 ){
			scr_x += Screen.width;
			scr_index--;
			if( scr_index < 0){
				scr_index = m_list.Count-1;
			}
		}else if( scr_x > Screen.width ){
			scr_x %= Screen.width;
			scr_index++;
			if( scr_index >= m_list.Count){
				scr_index = 0;
			}
		}
		SetScrollResource();
	}

	// リソースを移動させる
	public virtual void SetScrollResource(){
		// Places labels in list order one screen width apart starting at -scr_x, plus 15 pixels,
		// and updates each one.
		float _temp_scr_x = - scr_x;
		foreach( UILabel _tex in m_list ){
			_tex.X = GetX() + _temp_scr_x + 15f;
			_tex.Y = GetY();

			_temp_scr_x += Screen.width;
		
			_tex.Update ();
		}
	}

	public float getScrollOffset(){
			return scr_x;
	}

}
