/*
 * A textured GUI button. Init sizes it from the texture times BaseScaleX. TapOnFrame arms a
 * 30-step animation that Update counts down by one per call. Draw lays a growing, fading ghost
 * copy under the normal texture. CheckHit tests a tap against a centred box widened by HitScale
 * and plays Audio on a hit.
 */
using UnityEngine;

public class UIButton : UI
{
	// アニメ終了まで
	protected int ANIM_COUNT = 30;
	public int AnimCount{get;set;}
	public float Alpha { get; set; }
	public float HitScale { get; set; }
	public Texture Texture { get; set; }
	public AudioSource Audio{ get; set; }
	

	public UIButton()
	{
		Scale = 1.0f;
		HitScale = 1.0f;
		Alpha = 1.0f;
		Show = true;
	}

	public void Init( Texture _tex , float _x , float _y , float _scale = 1.0f , float _hit_scale = 1.0f ){
		// 初期化
		base.Init();
		Texture = _tex;
		X = _x;
		Y = _y;
		W = _tex.width * BaseScaleX;
		H = _tex.height * BaseScaleX;
		Scale = _scale;
		HitScale = _hit_scale;
		Alpha = 1.0f;

		Show = true;
	}

	public void TapOnFrame(){
		AnimCount = ANIM_COUNT;
	}

	public void Draw(){
		
		if( ! Show ){
			return;
		}
		// ボタンを表示する

		float _texScale       = 1.0f + (ANIM_COUNT - AnimCount) * 0.05f;
		float _texAlpha       = (float)AnimCount / (float)ANIM_COUNT;

		GUI.color = new Color(1,1,1,_texAlpha);
		drawCenterTexture( GetX() , GetY() , Texture , _texScale);
		GUI.color = new Color(1,1,1,1);

		drawCenterTexture( GetX() , GetY() , Texture , 1.0f);
	}

	public override void Update(){

		if( ! Show ){
			return;
		}

		// アニメ表示中
		if( AnimCount > 0 ){
			AnimCount--;
		}
	}

	/**
	 * タップしたかどうか
	 */
	public bool CheckHit( Vector2 _tap_pos ){

		// The box is enlarged equally on each side. For example, W 100 and HitScale 1.2 give plusW
		// 20, so x must lie strictly between X-60 and X+60.
		float plusW = (W * HitScale) - W;
		float plusH = (H * HitScale) - H;

		if( X - (plusW / 2) - W / 2 < _tap_pos.x && _tap_pos.x < X + W / 2  + (plusW / 2)
				&& Y - (plusH / 2) - H / 2 < _tap_pos.y &&  _tap_pos.y < Y + H / 2 + (plusH / 2)
				){

			if( Audio ){
				SaveData.playSe(Audio);
			}
			return true;
		}
		return false;
	}
}
