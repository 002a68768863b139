using UnityEngine;

/// <summary>
/// ポップアップ基盤クラス
/// </summary>
public class PopupBase : BaseBehaviour
{
	/// <summary>
	/// m_tap_on_frame is true only on the frame a press begins. m_tap_on stays true while the press
	/// is held.
	/// </summary>
	public bool m_tap_on_frame = false;
	public bool m_tap_on = false;
	public bool m_tap_off_frame = false;
	/// <summary>
	/// Stored in GUI coordinates, with y measured down from the top of the screen. It is (-1, -1)
	/// while nothing is pressed.
	/// </summary>
	public Vector2 m_tap_pos;
	public int m_type = 0;
	public bool m_end = false;
	public Scene m_parent;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public virtual void	Start(){}

	/// <summary>
	/// Init the specified _param.
	/// </summary>
	/// <param name="_param">_param は param.</param>
	public virtual void	Init( PopupParam _param = null ){}

	/// <summary>
	/// Draw this instance.
	/// </summary>
	public virtual void	Draw(){}
	
	/// <summary>
	/// Exec this instance.
	/// </summary>
	public virtual void	Exec(){}

	/// <summary>
	/// Draws the center texture.
	/// </summary>
	/// <param name="_x">_x は param.</param>
	/// <param name="_y">_y は param.</param>
	/// <param name="_tex">_tex は param.</param>
	/// <param name="_scale">_scale は param.</param>
	protected void drawCenterTexture( float _x, float _y, Texture _tex, float _scale = 1.0f )
	{
		// Centres the scaled texture on (_x, _y). A 200x100 texture at scale 0.5 drawn at (300,
		// 300) fills (250, 275, 100, 50).
		GUI.DrawTextureWithTexCoords( new Rect( _x - ( _tex.width / 2 ) * _scale, _y - ( _tex.height / 2 ) * _scale, _tex.width * _scale, _tex.height * _scale ), _tex, new Rect( 0.0f, 0.0f, 1.0f, 1.0f));
	}
	
	/// <summary>
	/// Draws the texture.
	/// </summary>
	/// <param name="_x">_x は param.</param>
	/// <param name="_y">_y は param.</param>
	/// <param name="_tex">_tex は param.</param>
	/// <param name="_scale">_scale は param.</param>
	protected void drawTexture( float _x, float _y, Texture _tex, float _scale = 1.0f )
	{
		GUI.DrawTextureWithTexCoords( new Rect( _x, _y, _tex.width * _scale, _tex.height * _scale ), _tex, new Rect( 0.0f, 0.0f, 1.0f, 1.0f));
	}
	
	/// <summary>
	/// Taps the on.
	/// </summary>
	public void	TapOn()
	{
		if (Application.platform == RuntimePlatform.Android) 
		{
			m_tap_on_frame = false;
			// Only the first touch is read. A Stationary or Canceled touch, or no touch at all,
			// leaves m_tap_on and m_tap_pos as they were.
			if (Input.touchCount > 0) 
			{
				if( Input.GetTouch(0).phase == TouchPhase.Began )
				{
					m_tap_on_frame = true;
					m_tap_pos.x = Input.GetTouch(0).position.x;
					m_tap_pos.y = Screen.height-Input.GetTouch(0).position.y;
					m_tap_on = true;
				}
				if( Input.GetTouch(0).phase == TouchPhase.Ended )
				{
					m_tap_pos.x = -1;
					m_tap_pos.y = -1;
					m_tap_on = false;
				}
				if( Input.GetTouch(0).phase == TouchPhase.Moved )
				{
					m_tap_pos.x = Input.GetTouch(0).position.x;
					m_tap_pos.y = Screen.height-Input.GetTouch(0).position.y;
				}
			}
		}
		else
		{
			if (Input.GetMouseButton(0))
			{
				if( Input.GetMouseButtonDown(0) )
				{
					m_tap_on_frame = true;
				}
				else
				{
					m_tap_on_frame = false;
				}
				m_tap_on = true;
				
				m_tap_pos.x = Input.mousePosition.x;
				m_tap_pos.y = Screen.height-Input.mousePosition.y;
			}
			else
			{
				m_tap_on_frame = false;
				m_tap_on = false;
				m_tap_pos.x = -1;
				m_tap_pos.y = -1;
			}
		}
	}
}
