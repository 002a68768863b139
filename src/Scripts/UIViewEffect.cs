/*
 * A full-screen overlay built from the first texture in the array, stretched to the screen by
 * m_base_scale and drawn centred. It starts in the LOOP state; AnimLoop pulses Scale, and Draw
 * derives alpha from Scale. ActiveIndex 2 triples the growth rate and restarts the pulse once
 * Scale passes 1.5.
 */
using UnityEngine;

internal class UIViewEffect : UI {

	public int ActiveIndex { get; set; }

	public bool End { get; set; }
	public int EndAnimCount { get; set; }

	private Texture m_tex;



	public UIViewEffect( Texture[] _tex ){

		// The array needs at least one element. The stretch factors map the texture onto the
		// screen; for example, a 960-wide texture on a 1920-wide screen gives x 2.0.
		m_tex = _tex[0];
		m_base_scale.x = (float)Screen.width / (float)m_tex.width;
		m_base_scale.y = (float)Screen.height / (float)m_tex.height;

		X = Screen.width/2;
		Y = Screen.height/2;
		Scale = 1.0f;
		State = eState.LOOP;

		End = false;
		EndAnimCount = 0;
	}

	Vector2 m_base_scale = new Vector2( 0 , 0);
	public override void Draw () {
		GUI.depth = 3;

		if( ! Show ){
			return;
		}
		float _alpha = 1.0f;
		// Sample alphas: Scale 1.1 gives 1.0, Scale 1.19 gives 0.1, Scale 1.5 gives 0.5 and Scale
		// 2.0 gives 0.
		if( Scale < 1.2 ){
			_alpha = (1.2f - Scale) * 10.0f;

		}else{
			_alpha = 2.0f - Scale;
		}

		GUI.color = new Color( 1 , 1, 1, _alpha );

		drawCenterTexture2( GetX() , GetY() , m_tex , m_base_scale.x * Scale , m_base_scale.y * Scale );
			
		GUI.color = new Color( 1 , 1, 1, 1 );
	}

	public override void Update () {

		base.Update();


	}

	public override void AnimLoop() {
		base.AnimLoop();

		float _speed = 1;
		if( ActiveIndex == 2 ){
			_speed = 3;
		}

		// Below 1.35, Scale closes 10% of its gap to 1.4 per call, times _speed. From 1.0 at speed
		// 1: 1.04, 1.076, and so on. After that it adds 0.01 × _speed per call up to 2.0, then
		// restarts at 1.0.
		if( Scale < 1.35f ){
			Scale += (1.4f - Scale) * 0.1f * _speed;
		}else if( Scale < 2.0f ) {

			if( ActiveIndex == 2 ){
				if( Scale > 1.5f ){
					Scale = 1.0f;
				}else{
					Scale += 0.01f * _speed;
				}
			}else{
				Scale += 0.01f * _speed;
			}

		}else {
			Scale = 1.0f;

		}
	}


}
