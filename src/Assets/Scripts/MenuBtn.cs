/*
 * Toggles a menu of scene objects. While closed it shows a button that slides up into place;
 * pressing it activates the menu objects, clears every "Enemy"-tagged object and shows the header.
 * On Android the Home, Escape or Menu key closes the menu again.
 */
using UnityEngine;

public class MenuBtn : BaseBehaviour
{
	public bool MenuFlg{ get; set;}
	public Texture m_btn_tex;
	public GameObject[] m_obj;
	public GameObject header;
	public GUISkin m_skin;
	private float m_offy;

	// Use this for initialization
	void Start ()
	{
		//init
		foreach(GameObject _obj in m_obj)
		{
			if(_obj)
			{
				// Objects with a Footer are hidden through its icon flag; all others are
				// deactivated.
				Footer f = _obj.GetComponent<Footer>();
				if( f )
				{
					f.m_IconOff = true;
				}
				else
				{
					_obj.SetActive(false);
				}
			}
		}
		MenuFlg = false;

		header.SetActive (false);

		// Starting slide offset of the open button.
		m_offy = 300;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			// GetKey stays true while the key is held, but the MenuFlg check makes the close run
			// once.
			if(Input.GetKey(KeyCode.Home) || Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu))
			{
				if( MenuFlg )
				{
					MenuFlg = false;

					SaveData.playSe(audio);

					foreach(GameObject _obj in m_obj)
					{
						if(_obj)
						{
							Footer f = _obj.GetComponent<Footer>();
							if( f )
							{
								f.m_IconOff = true;
							}
							else
							{
								_obj.SetActive(false);
							}
						}
					}
				}
			}
		}
	}

	void OnGUI () 
	{
		GUI.skin = m_skin;
		// The header's active state follows MenuFlg on every GUI event.
		header.SetActive (MenuFlg);
		if (header.activeSelf)
		{
			Header h = header.GetComponent<Header>();
			h.setComment();
		}

		if(!MenuFlg)
		{
			if(Button(- (128 + 22) ,- 250 + m_offy, 130, 130, null))
			{
				SaveData.playSe(audio);

				foreach(GameObject _obj in m_obj)
				{
					if(_obj)
					{
						Footer f = _obj.GetComponent<Footer>();
						if( f )
						{
							f.m_IconOff = false;
							// Opening the menu destroys every object tagged "Enemy", and does so
							// again for each Footer in m_obj.
							GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
							foreach(GameObject _enemy in enemies )
							{
								Object.Destroy(_enemy);
							}

						}
						else
						{
							_obj.SetActive(true);
						}
					}
				}
				MenuFlg = true;
			}
			if( m_offy > 0.2f )
			{
				// Decays by 15% per OnGUI call, which can happen several times a frame: 300, 255,
				// 216.75, until at or below 0.2.
				m_offy *= 0.85f;
			}
		}
	}
}
