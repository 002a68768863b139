/*
 * A miss marker that homes toward the goal (g_x, g_y). On each Update it turns its heading toward
 * the goal by at most max_d_r degrees, moves speed pixels along that heading and decays speed by
 * 0.98. It sets End once speed drops under 20. Scale grows 0.1 per update up to 1.2, and Draw
 * fades alpha over updates 16 to 25.
 */
using UnityEngine;

internal class UIHeartMis : UIHeart {

	private float speed = 25.0f;
	private float _rotation = 90f;

	private float _x , _y ;

	private float old_r , d_r , g_x , g_y;

	int count;
	float max_count = 1.0f;
	float max_d_r = 20.0f;
	bool flg;
	public UIHeartMis( Texture _tex , float _x , float _y , float _gx , float _gy ){

		m_tex = _tex;
		X = _x;
		Y = _y;
		g_x = _gx;
		g_y = _gy;

		// Whatever Random.Range returns is replaced in the same branch, so the starting heading is
		// 30 or 150 degrees with equal chance.
		if( Random.Range(0,2) == 0 ){
			_rotation = Random.Range(100,120);
			flg = false;
			_rotation = 30;
		}else{
			_rotation = Random.Range(150,170);
			flg = true;
			_rotation = 150;
		}
		Scale = 0.7f;
		End = false;
		EndAnimCount = 0;
		}

	public void Add(){
	
		Scale += 0.2f;
		if (Scale > 3.0f) {
			Scale = 3.0f;
		}
	}

	public override void Update () {


		old_r = _rotation ;
		// The turn is wrapped into -180..180 so the marker takes the short way. For example, old
		// 170 and new -170 give _ddr -340, then 20 after adding 360, then (200 % 360) - 180 = 20.
		_rotation = Mathf.Atan2( g_y - Y, g_x - X) * 180f / Mathf.PI;
		float _ddr = _rotation - old_r ;
		if( _ddr < 0 ){
			_ddr += 360;
		}
		d_r = (_ddr + 180) % 360;
		d_r -= 180;


		d_r = Mathf.Min(max_d_r , d_r);
		d_r = Mathf.Max(- max_d_r , d_r);

		_rotation = old_r + d_r;



		Scale = (count * 0.1f );
		if( Scale > 1.2f ){
			Scale = 1.2f;
		}
		count ++;
		X += speed * Mathf.Cos( _rotation / 180f * Mathf.PI);
		Y += speed * Mathf.Sin( _rotation / 180f * Mathf.PI);

		_x = X;
		_y = Y;

		// Starting from 25, speed falls under 20 after about 12 updates.
		speed *= 0.98f;
		// count/40 is integer division, so the turn limit stays 20 degrees for the first 40
		// updates.
		max_d_r = 20+(count/40);
		if( speed < 20 ){
			End = true;
		}



	}

	public override void Draw () {
	
		float _scale = Scale * BaseScaleX;
		float _w = (m_tex.width + 20)/5 * _scale;
		float _h = m_tex.height/2 * _scale;

		float _alpha = 1;
		if( count > 15 ){
			_alpha = (25-count)/10.0f;

			if( _alpha < 0 ){
				_alpha = 0;
			}
		}

		GUI.color = new Color(1,0,0, _alpha );
		GUI.DrawTextureWithTexCoords(new Rect (X - _w/2, Y-_h/2, m_tex.width/5 * _scale, m_tex.height/2 * _scale), m_tex, new Rect (0.0f, 0.0f, 0.2f, 0.5f),true);
	
	}


}
