/*
 * A bonus heart that grows with hits. Each Add adds 0.2 to Scale until it passes MAX_SCALE. The
 * next Add then triggers a single explosion that sets GetScore to 100. Update does nothing, so
 * Draw both renders and advances state: it cycles sprite frames, colours by scale band, and after
 * the explosion grows and fades the heart. It also fades the m_bonus_score texture in and out over
 * 60 draws before setting End.
 */
using UnityEngine;

internal class UIHeartBonus : UIHeart {

	private const float MAX_SCALE = 4.0f;

	private int m_anim;

	public Texture m_bonus_score { get; set; }

	public int GetScore{ get; set;}

	public UIHeartBonus( Texture _tex , float _x , float _y ) {
		m_tex = _tex;
		X = _x;
		Y = _y;
		Scale = 0.7f;
		End = false;
		EndAnimCount = 0;
		m_exp_flg = false;
		m_anim = 0;

	}

	/// <summary>
	/// From the starting 0.7, seventeen Adds reach about 4.1. The eighteenth Add then explodes the
	/// heart, and later calls return without change.
	/// </summary>
	public void Add(){
		if (MAX_SCALE < Scale) {
			// 爆発
			if( ! m_exp_flg ){
				m_exp_flg = true;
				m_exp_count = 0;
				GetScore = 100;
			}
			return;
		}
		Scale += 0.2f;
	}

	private bool m_exp_flg;
	private int m_exp_count;
	public override void Update () {
	}

	public override void Draw( bool _alpha = false ) {


		float _scale = Scale * BaseScaleX;
		float _w = (m_tex.width + 20)/5 * _scale;
		float _h = m_tex.height/2 * _scale;

		float _alphaScore = 1;
		if( m_exp_flg ){
			// 爆発したら消す
			Scale *= 1.1f;
			// Scale grows 10% per draw, so from about 4.1 the heart alpha hits 0 near Scale 12,
			// about 12 draws later.
			_alphaScore = ( 12.0f - Scale)*0.1f;
			if( _alphaScore < 0 ){
				_alphaScore = 0;
			}


		}
		if (Scale < 2) {
						GUI.color = new Color (0, 0.9f, 0.9f, _alphaScore);
				} else if (Scale < MAX_SCALE) {
						GUI.color = new Color (1.0f, 0.5f, 0.0f, _alphaScore);
				} else {
						GUI.color = new Color (1.0f, 0.0f, 0.5f, _alphaScore);
				}

		// m_anim runs 0..29, so the frame index goes 0..9 and changes every third draw. Indices 0
		// to 4 use v 0 and indices 5 to 9 use v 0.5.
		int _drawTexIndex = m_anim/3 ;

		GUI.DrawTextureWithTexCoords(
			             new Rect (X - _w/2, 
		                         Y-_h/2, 
		                         m_tex.width/5 * _scale, 
		                         m_tex.height/2 * _scale)
			             , m_tex
			             , new Rect (0.2f * _drawTexIndex % 5, 0.5f * (_drawTexIndex/5), 0.2f, 0.5f)
			             ,true);


		if( m_exp_flg ){
			m_exp_count ++;
			if( m_exp_count > 60 ){
				m_exp_count = 60;
				End=true;
			}


			// Phase one (draws 1 to 29): alpha rises as m shrinks. At m_exp_count 1 the extra
			// scale is 29² × 0.05 = 42.05, collapsing toward the base size. Phase two holds an
			// opaque copy and overlays a copy that grows and fades.
			if( m_exp_count < 30 ){
				// 表示
				int m = 30 - m_exp_count;
				GUI.color = new Color(1,1,1, ( (float)m_exp_count / 30 ) );
				drawCenterTexture( Screen.width/2 , SetViewScale(350,1.0f) , m_bonus_score , BaseScaleX*2  + (m*m)*0.05f );
			}else{
				int n = m_exp_count - 30;
				// 消える
				GUI.color = new Color(1,1,1,1);
				drawCenterTexture( Screen.width/2 , SetViewScale(350,1.0f) , m_bonus_score , BaseScaleX*2 );
				GUI.color = new Color(1,1,1,1-( (float)n / 30 ) );
				drawCenterTexture( Screen.width/2 , SetViewScale(350,1.0f) , m_bonus_score , BaseScaleX*2 + (n*n)*0.05f);
			}


		}
		m_anim++;
		m_anim %= 30;
	}
}
