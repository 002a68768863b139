/*
 * Controls the main scene camera. Start plays the BGM, finds the message and menu objects and
 * opens the login bonus popup when its flag is set. Update collects taps and runs the popups.
 * While a popup shows, FixedUpdate hides the menu button and stops there; otherwise it eases the
 * camera in or out. When the menu is closed, a tap starts a random message and model motion; when
 * it is open, the message is cleared.
 */
using UnityEngine;

public class MainCameraMain : Scene {

	public enum ZOOM_TYPE{
		ZOOM_TYPE_FUN,
		ZOOM_TYPE_FUN2
	}
	
	private bool no_zoom;

	private bool zoom;

	private static float CAMERA_NO_ZOOM=22;

	private GameObject m_mes;
	public GameObject m_MenuBtn;
	public GameObject m_MenuOpen;

	// Use this for initialization
	void Start () {
		
		SaveData.playBGM (gameObject.audio);
		m_mes = GameObject.Find ("MessageData");
		m_MenuBtn = GameObject.Find ("MenuBtn");
		
		m_AppModel = m_Model.GetComponent<LAppModel>();
		GUI.enabled = true;
		
		if (SaveData.GetLoginBonusFlg ()) {
			createPopup(0, null);
		}
	}
	
	void OnGUI () {
		
		popupGUI ();
	}

	void Update()
	{
		TapOn ();
		popupUpdate ();
	}
	
	
	public GameObject m_Model;
	LAppModel m_AppModel;
	
	void FixedUpdate () {

	
		if (CheckPopup ()) {
			m_MenuBtn.SetActive(false);
			return;
		}else{
			m_MenuBtn.SetActive(true);
		}

		Vector3 v = transform.position;
		
		if (no_zoom) {
						// Each step closes one sixth of the gap: from y 18 the camera moves to
						// about 18.67 toward 22, and z shrinks toward 0.
						v.y = v.y + (CAMERA_NO_ZOOM - v.y) / 6;
						if (v.y > CAMERA_NO_ZOOM)
								v.y = CAMERA_NO_ZOOM;
						v.z = v.z - (v.z / 6);
						if (v.z < 0)
								v.z = 0;
		} else {
						// The camera only eases down to 18 when it is above it; a lower camera is
						// left in place.
						if (v.y > 18) {
								v.y = v.y - ((v.y - 18) / 6);
								if (v.y < 18)
										v.y = 18;
								v.z = v.z - (v.z / 6);
								if (v.z < 0)
										v.z = 0;
						} 

				}
				
		transform.position = v;
		
		
		
		if(m_MenuOpen.activeSelf==false){
			if(m_tap_on_frame){
				MainMessage mm= m_mes.GetComponent<MainMessage>();
				// The integer Random.Range excludes its upper bound, giving message group 0 or 1,
				// message 0 to 19 and motion 0 to 3.
				mm.Initialize(Random.Range(0,2), Random.Range(0,20));
				m_AppModel.startMotion("null", Random.Range(0,4),2);
			}	
			no_zoom=false;
		}else{
			no_zoom=true;
			MainMessage mm= m_mes.GetComponent<MainMessage>();
			mm.Clear();
		}
	}
}
