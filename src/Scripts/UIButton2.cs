/*
 * Adds an entrance and exit to UIButton. Update first burns Wait frames, then shrinks in_anim by
 * 0.93 per frame and snaps it to 0 below 0.02. After that it counts out_anim and sets IsEnd when
 * out_anim reaches 30. Draw shows the tap ghost only until the exit starts.
 */
using UnityEngine;

public class UIButton2 : UIButton
{
	public bool IsEnd { get; set; }

	// 表示するまで
	public int Wait { get; set; }

	float in_anim;
	int out_anim;

	/// <summary>
	/// Declared with new rather than override, so Init and Draw here run only when called through a
	/// UIButton2-typed reference.
	/// </summary>
	public new void Init( Texture _tex , float _x , float _y , float _scale = 1.0f , float _hit_scale = 1.0f ){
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

		in_anim = 100f;
		out_anim = 0;

		IsEnd = false;

	}

	public new void Draw(){

		if( ! Show ){
			return;
		}
		// ボタンを表示する

		float _texScale       = 1.0f + (ANIM_COUNT - AnimCount) * 0.05f;
		float _texAlpha       = (float)AnimCount / (float)ANIM_COUNT;

		if( out_anim == 0 ){
			GUI.color = new Color(1,1,1,_texAlpha);
			drawCenterTexture( GetX() , GetY() , Texture , _texScale);
		}
		if( in_anim > 0f ){
			// At in_anim 100 the scale is 101 and the alpha is -49. Alpha only rises above 0 once
			// in_anim falls under 2 (about 54 frames of 0.93 decay). Snapping to 0 takes about 117
			// frames in all.
			_texScale = 1.0f + in_anim;
			_texAlpha       = 1.0f - in_anim/2f;
		}else{
			// At out_anim 30 both scale and alpha are 0.1.
			_texScale = 1.0f - (out_anim * 0.03f);
			_texAlpha = _texScale;
		}
		GUI.color = new Color(1,1,1,_texAlpha);
		drawCenterTexture( GetX() , GetY() ,Texture , _texScale);
	}

	public override void Update(){

		base.Update();

		if( Wait > 0 ){
			Wait--;
			return;
		}
		Show = true;
		if( in_anim > 0.02f ){
			// アニメ終了まで
			in_anim *= 0.93f;
			if( in_anim < 0.02f ){
				in_anim = 0;
			}
		}else{
			out_anim++;
			if( out_anim == 30 ){
				IsEnd = true;
			}
		}
	}
}
