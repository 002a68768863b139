using UnityEngine;

/// <summary>
/// ローディングシーン
/// </summary>
public class Loading : BaseBehaviour
{
	private	float 	alpha = 0.0f;
	private int 	cnt = 0;
	private float 	y = 0.0f;
	public Texture	m_tex;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void	Start()
	{
		y = 0;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void	Update()
	{
		cnt++;
		if( cnt > 100 )
		{
			cnt = 0;
		}
	}

	/// <summary>
	/// Raises the GU event.
	/// </summary>
	void	OnGUI()
	{
		GUI.color = new Color( 1.0f, 1.0f, 1.0f, alpha );
		GUI.skin.label.fontSize = FontSize( 28f );
		GUI.Label( new Rect( 0, y - 100, 300, 100), "Connecting..." );
		GUI.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
		// Used on the next repaint. Over each 0 to 100 cycle of cnt, alpha rises from 0.5 to 0.9
		// at cnt 50 and falls back to 0.5.
		float wa = Mathf.Sin( Mathf.PI * 0.01f * cnt ) * 0.4f;
		alpha =  0.5f + wa;
		if( y < 100 )
		{
			y += ( 100 - y ) * 0.2f;
		}
	}
}
