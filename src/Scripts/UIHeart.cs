/*
 * A red heart sprite for GUI play. Update moves it by DirX/DirY, scaled to the view, until its
 * state is OUT. Draw fades it to End once it passes 980 scaled units down. HitCheck scores a tap
 * by pixel distance and switches the heart to OUT. AnimOut then lifts the heart along a cubic
 * curve and shrinks it until End.
 */
using UnityEngine;

internal class UIHeart : UI {

	static float MAX_Y = 0;

	protected Texture m_tex;
	public float DirX{ get; set; }
	public float DirY{ get;set; }
	public bool End{get;set;}
	public int EndAnimCount { get; set; }
	public int MoveType { get; set; }

	public UIHeart(){
		
		// Only the parameterless constructor sets the shared static MAX_Y.
		MAX_Y = 1100*BaseScaleY;

	}

	public UIHeart ( Texture _tex , float _x , float _y , float _mx = 0 , float _my = 12.0f ) {
		m_tex = _tex;
		X = _x;
		Y = _y;
		Scale = 0.7f;
		End = false;
		EndAnimCount = 0;
		DirX = _mx;
		DirY = _my;
	}

	public virtual void Draw( bool _alpha = false ) {


		float _scale = Scale * BaseScaleX;
		// The texture is a 5-by-2 sheet, and one cell from the u 0, v 0.5 half is drawn. The
		// centring width adds 20 pixels before the division, so the sprite sits about 4*_scale
		// pixels left of X.
		float _w = (m_tex.width + 20)/5 * _scale;
		float _h = m_tex.height/2 * _scale;

		if( Y > 980 * BaseScaleY ){
			float _alphaY = Y - 980 * BaseScaleY;
			// Alpha drops 0.02 per pixel past the line and reaches 0 fifty pixels beyond it, where
			// End is set.
			float _alpha1 = 1.0f - (_alphaY * 0.02f);
			if( _alpha1 < 0 ){
				_alpha1 = 0;
				End = true;
			}
			GUI.color = new Color (1, 0, 0, _alpha1);
				
		}else{
			float _alpha1 = 1.0f;
			if( _alpha ){
				_alpha1 = 0.2f;
			}
			GUI.color = new Color (1, 0, 0, _alpha1);
		}

		GUI.DrawTextureWithTexCoords( new Rect (X - _w/2, Y-_h/2, m_tex.width/5 * _scale, m_tex.height/2 * _scale), m_tex, new Rect (0, 0.5f, 0.2f, 0.5f),true);
		return;
	}

	public int HitCheck(Vector2 _pos){	
		if( State == eState.OUT ){
			return 0;
		}

		int _score = 0;
		bool _flg = false;

		Vector2 _heartPos = new Vector2 ( X , Y ) ;
		float _dis = Vector2.Distance(_pos , _heartPos);
		// Distances are unscaled pixels. For example, 10 scores 3, 40 scores 2 and 80 scores 1. A
		// tap 150 away also returns 1 but leaves the state unchanged.
		if( _dis < 20  ){
			_score = 3;
		}else if( _dis < 60 ){
			_score = 2;
		}else if( _dis < 100 ){
			_score = 1;
		}else {
			_score = 1;
			_flg = true;
		}

		if( _score > 0 && ! _flg){
			State = eState.OUT;
		}
		return _score;
	}

	public override void Update () {

		base.Update();

		if( State != eState.OUT ){
			Y += SetViewScaleFloatY(DirY);
			X += SetViewScaleFloatX(DirX);
		}
	}

	public override void AnimIn() {

	}

	public override void AnimOut() {
	
		float _ease = ( EndAnimCount *0.1f );

		// _ease = 0.1 per frame. At frame 10 the lift is 10 - 4.9 = 5.1 up. Past _ease ≈ 1.43 the
		// value turns negative and the heart falls.
		float _y = 10 * _ease - 4.9f*_ease*_ease*_ease;

		Y -= _y;

		// From 0.7, about 14 frames at 0.91 bring Scale under 0.2. About four frames at 0.4 then
		// take it below 0.01.
		if( Scale < 0.01f ){
			End = true;
		}else if( Scale > 0.2f ) {
			Scale *= 0.91f;
		}else {
			Scale *= 0.4f;
		}


		EndAnimCount ++;
	}


}
