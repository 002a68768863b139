/*
 * UIString holds a text and its offset. UILabel draws one texture in one of three ways: mirrored
 * when Flip is set, centred at GetScale() when Center is set, otherwise at its position. It then
 * draws any string set through SetString, offset from the label's position.
 */
using UnityEngine;

public class UIString{

	public UIString( string _str , float _x , float _y ){
		String = _str;
		X = _x;
		Y = _y;
	}

	public string String { get; set; }
	public float X { get; set; }
	public float Y { get; set; }
}

public class UILabel : UI {

	private Texture m_tex;

	public bool Flip{ get; set;}
	public bool Center{ get; set;}

	/// <summary>
	/// Swaps only the texture; W and H keep the size taken in Init.
	/// </summary>
	public void SetTex( Texture _tex ){
		m_tex = _tex;
	}


	UIString m_string;
	public void SetString( float _x , float _y , string _str ){
		m_string = new UIString( _str , _x , _y);
	}

	/// <summary>
	/// Init resets X and Y to 0 and Center to false, so callers set position and Center after it,
	/// as Tention does.
	/// </summary>
	public void Init( Texture _tex ){
		base.Init();

		Center = false;
		m_tex = _tex;

		Scale = 1.0f;
		W = m_tex.width;
		H = m_tex.height;

		X = 0;
		Y = 0;
	}

	public override void Update(){
		base.Update();

	}

	public override void Draw (){
		if( Flip ){
			// The negative width makes the rect extend left of GetX().
			GUI.Label(new Rect( GetX() , GetY() ,-m_tex.width*BaseScaleX ,m_tex.height*BaseScaleX ), m_tex);
		}else if( Center ){
			drawCenterTexture( GetX() , GetY() , m_tex , GetScale() );
		}else{
			drawLabel( GetX() , GetY() , m_tex );
		}

		if( m_string != null ){
			drawString( GetX()+m_string.X , GetY()+m_string.Y , m_string.String );
		}

	}

}
