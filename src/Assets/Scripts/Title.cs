/*
 * Shows a centred name field with an OK button that saves the typed name to SaveData.Name and
 * loads the "login" scene. When no UID is stored, Start sends a login request to SaveData.HOST.
 * ConnectResult then stores the returned "uuid" and runs Common.gameInit. On Android, FixedUpdate
 * reads the URI that launched the app once. It maps that URI through Common.GetPresentItem and
 * opens an item-get popup for a few item ids. Update feeds taps and popup updates each frame, and
 * OnGUI draws the popup after the field.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;
using System.Text;
using System.Collections.Generic;

public class Title : Scene {
	
	public GameObject   MessageText;
	public TextAsset awardData;
	private int waitTime;
	
	public GUISkin  custom;
	
	private readonly int WAIT_TIME = 20;
	
	/// <summary>
	/// Set true once the Android launch URI has been read, so the intent is queried only on the
	/// first physics step; it stays false on other platforms.
	/// </summary>
	private bool m_present_flg;

	// ダイアログ名 
	private string DialogName;

	/// Base64でエンコード
	private string encode64 (string _str ) {
		// Converts to UTF-8 bytes before Base64, so non-ASCII names encode too; for example, each
		// kana such as "あ" becomes three bytes.
		byte[] bytes = Encoding.UTF8.GetBytes(_str);
		return System.Convert.ToBase64String(bytes);
	}

	// ダイアログ名を取得
	public string getStringName() {return DialogName;}

	public void Start() {
		waitTime= WAIT_TIME;
		// Pre-fills the text field with the saved name; the block below replaces it with a
		// localized placeholder on a first run.
		DialogName = SaveData.Name;

		// フラッグ
		m_present_flg = false;

        if (Common.lang.Equals ("Unknown")) {
           Common.lang = "Japanese";
        }
		// An empty UID marks a first run: the login request starts as a coroutine, and its reply
		// arrives later through ConnectResult.
		if(SaveData.UID.Equals(string.Empty)) {
			StartCoroutine(connect(SaveData.HOST+"loginj.php", "login" , this));
			if(Common.lang.Equals("Japanese")){
				DialogName = "あなたの名前";
			}else {
				DialogName = "YourName";
			}
		}
	}
	public override void ConnectResult (string _command, System.Collections.IList _obj) {
		switch (_command) {
			case "login":
				// Each returned entry overwrites UID, so the last one wins, and Common.gameInit
				// runs once per entry.
				foreach (IDictionary dic in _obj) {
					SaveData.UID = (string)dic ["uuid"];
					Common.gameInit();
				}
				break;
			case "update" :
				break;
		}
	}

	void OnGUI () {
        if (custom != null) {
            GUI.skin = custom;
            GUI.skin.textField.padding.left = SetViewScale (40);
        }
        // Sizes come from a 720-wide reference layout; at a 1080-pixel-wide screen BaseScaleX is
        // 1.5, so the field is 777 wide and 72 high.
        float w = 518f * BaseScaleX;
        GUI.skin.textField.fixedWidth = w;
        GUI.skin.textField.fixedHeight = 48f * BaseScaleX;
        GUI.skin.textField.fontSize = (int)(28f*BaseScaleX);
        
		GUILayout.BeginArea(new Rect(Screen.width/2 - w / 2,Screen.height/2+ 50*BaseScaleX , w , 150*BaseScaleX));
		// GUILayout.TextField returns the edited text each frame; assigning it back is what keeps
		// the player's typing.
		DialogName = GUILayout.TextField (DialogName);
		if (GUILayout.Button ("OK")) {
			SaveData.Name = getStringName ();
			LoadTransition.Load ("login", 0.5f, null, Color.white);
		}
		GUILayout.EndArea();

		// ポップアップ
        popupGUI ();
	}

	void FixedUpdate () {
        // プレゼント読み込み
		if (!m_present_flg ) {
			string param = string.Empty;
			if (Application.platform == RuntimePlatform.Android){
				if( !m_present_flg){
					AndroidJavaClass  uc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    		AndroidJavaObject ca = uc.GetStatic<AndroidJavaObject>("currentActivity");
		    		AndroidJavaObject ao = ca.Call<AndroidJavaObject>("getIntent");
		    		AndroidJavaObject uri = ao.Call<AndroidJavaObject>("getData");
		    		if (uri != null)
		    			param = uri.Call<string>("toString");
					m_present_flg = true;
					// Without a URI the param stays empty and no popup opens, but the flag is
					// already set, so the check does not repeat.
					if ( param.Length > 0) {
						int id = Common.GetPresentItem (param);
						// Only ids 0, 8 and 21 produce a popup; id 0 grants cake 1, while ids 8
						// and 21 grant the dress of the same number.
						switch (id) {
						case 0:
							createPopup(2, new PopupItemGetParam (Common.GetItemName("cake",1), Common.GetItemInfo("cake",1), "cake", "1", 0));
							break;
						case 8:
							createPopup(2, new PopupItemGetParam (Common.GetItemName("dress",8), Common.GetItemInfo("dress",8), "dress", "8", 8));
							break;
						case 21:
							createPopup(2, new PopupItemGetParam (Common.GetItemName("dress",21), Common.GetItemInfo("dress",21), "dress", "21", 21));
						break;
						}
					}
				}
			}
		}
	}
	// ポップアップ
	void Update () {
		TapOn ();


		popupUpdate ();
	}
	
	IEnumerator wait (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
	}
	
	public override void selectItemPopup () {
        PlayerPrefs.Save();
    }
}
