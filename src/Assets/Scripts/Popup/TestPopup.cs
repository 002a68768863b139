using UnityEngine;

/// <summary>
/// Test scene that runs the popup from Scene every frame.
/// </summary>
public class TestPopup : Scene {

	public Texture m_scale_icon;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnGUI()
	{
		popupGUI();
	}

	// Update is called once per frame
	void Update ()
	{
		// Tap handling runs before popupUpdate each frame.
		TapOn();

		if(m_tap_on_frame && !CheckPopup() )
		{
		}

		popupUpdate();
	}
}
