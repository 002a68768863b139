/*
 * Builds two centred, animated labels from the logo textures, 150 scaled units above screen
 * centre. Each GUI pass updates and draws them, the m_logo_no label first so that m_logos draws
 * over it.
 */
using UnityEngine;

public class Logo : BaseBehaviour {
	
	public Texture m_logo;
	public Texture m_logo_no;
	public UILabel m_logos;
	public UILabel m_logos_no;

	public Texture m_logo_kari;
	public UILabel m_logos_kari;
	
	public Color color = Color.red;
	
	// Use this for initialization
	void Awake () {
	}
	
	// Use this for initialization
	void Start () {
		
		m_logos = new UILabel ();
		m_logos.Init (m_logo);
		m_logos.SetAnim (4, 0);
		m_logos.X = Screen.width/2;
		m_logos.Y = Screen.height/2-SetViewScale(150,1);
		m_logos.Center = true;

		m_logos_no = new UILabel ();
		m_logos_no.Init (m_logo_no);
		m_logos_no.SetAnim (4, 0);
		m_logos_no.X = Screen.width/2;
		m_logos_no.Y = Screen.height/2-SetViewScale(150,1);
		m_logos_no.Center = true;
	}



	void OnGUI () {
		
		m_logos_no.Update ();
		m_logos_no.Draw ();
		m_logos.Update ();
		m_logos.Draw ();
		
	}

}
