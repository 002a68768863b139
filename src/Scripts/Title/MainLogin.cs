/*
 * Runs the login bonus scene. Awake loads the bonus table from JSON into Common.LoginBonusList
 * and, when the LOGIN_BTYPE pref is above zero, rewrites dress entries. Start checks 16 login
 * flags: if all are set it shows a 50-point popup and a message without saving; otherwise it opens
 * the bonus picker popup. After confirmation, selectDialog grants the chosen bonus and records the
 * day. selectItemPopup clears the login flag, saves prefs and fades to the sleep or main scene.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;

public class MainLogin : Scene {

	public TextAsset login_bonus;

	public PopupLoginBonus m_PopupBase;

	public Texture m_fadeTexture;
	
	public Texture m_bannerTexture;
	
	public GameObject m_message;
	
	public GUISkin m_skinLogin;
	
	/// <summary>
	/// The entry becomes dress i only when that dress has text and its "Dress"+i flag is set.
	/// </summary>
	private void setLoginDressDetail(int i, IDictionary dic){
		if(Common.GetDressText(i,0) != string.Empty && SaveData.GetFlag("Dress"+i))
		{
			dic ["item_type"] = "dress";
			dic ["item_value"] = string.Empty+i;
		}
	}

	private void setLoginDress(int i)
	{
		Debug.Log("LOGIN:"+i);
		IDictionary d = Common.LoginBonusList[i] as IDictionary;
		// Dress entries take 6 plus the pref, so pref 2 gives dress 8. Entries 6 to 10 try dresses
		// 16 to 20, and entries from 13 try the dress with their own index.
		if((string)d ["item_type"]=="dress"){
			d ["item_value"] = string.Empty+ (6+PlayerPrefs.GetInt("LOGIN_BTYPE"));
		}else{
			if(i>=6 && i<=10){
				int n = 10 + i;
				setLoginDressDetail(n,d);
			}
			if(i>=13){
				setLoginDressDetail(i,d);
			}
		}
		
	}
	
	// Use this for initialization
	void Awake () 
	{
		Application.targetFrameRate = 30;

		// ログインボーナスSetup
		if (login_bonus != null) {
			IList jpn_obj = Json.Deserialize (login_bonus.ToString()) as IList;
			
			foreach (IDictionary l in jpn_obj) {

				// Each element overwrites the list, so only the last element's "bonus" array is
				// kept.
				Common.LoginBonusList = l["bonus"] as IList;
			}
			
			// The for loop is this if's body, so it runs only when the key exists and is above
			// zero.
			if(PlayerPrefs.HasKey("LOGIN_BTYPE") && PlayerPrefs.GetInt("LOGIN_BTYPE")>0)
			for(int i=0;i<Common.LoginBonusList.Count;i++){
				setLoginDress(i);
			}
			
		}
	}

	// Use this for initialization
	void Start () {

		bool all_received = true;
		// Checks a fixed 16 days, whatever the bonus list's length.
		for (int i=0; i<16; i++) {
			if(!SaveData.GetLogin(i)){
				all_received = false;
			}
		}
		if(all_received){
			string item_type;
			int item_value;
			
			item_type = "point";
			item_value = 50;
			createPopup (2, new  PopupItemGetParam(Common.GetItemName(item_type, item_value)+"×"+item_value,
			                                       Common.GetItemInfo(item_type, item_value),
			                                       item_type, string.Empty+item_value, 0));
			
			// ここではデータ更新せず、メッセージのみ
			MiniMessage mm = m_message.GetComponent<MiniMessage>();
			if(Common.GetLanguage().Equals("Japanese")){
			 	mm.Message = "今月分は全部受け取ったよ！";
			}else{
				mm.Message = "All presents this month were received.";
			}
		}else{
			// The picker popup is kept so that selectDialog can read its m_select_index.
			m_PopupBase = (PopupLoginBonus)createPopup (0, null);
		}
		m_bannerTexture = Resources.Load ("List/banner07") as Texture;
	}
	
	void OnGUI () {
		
		drawCenterTexture (Screen.width / 2, Screen.height - SetViewScale (100, 1), m_bannerTexture, BaseScaleX);
		popupGUI ();
		GUI.skin = m_skinLogin;
		GUI.Label (new Rect (0, Screen.height - 100, 640, 480), string.Empty);
	}
	
	private void Update()
	{
		TapOn ();
		popupUpdate ();
	}
	
	public override void selectDialog(string _id, int _select, int _value=0){
		// Acts only on the dialog with this literal id: 1 confirms the grant and 0 does nothing.
		if (_id == "これでいいですか？") {
			if (_select == 1) {
				string item_type;
				int item_value;
				
				Debug.Log("m_value:"+m_PopupBase.m_select_index);
				IDictionary d = Common.GetLoginBonus(m_PopupBase.m_select_index);
				
				item_type = d["item_type"] as string;
				// Concatenating with string.Empty lets int.Parse read the value whether the JSON
				// held a number or a string.
				item_value = int.Parse(string.Empty + d["item_value"]);
				
				if(item_type == "dress")
				{
					Debug.Log ("DRESS:"+item_value);
					// For a dress, "1" is passed as the amount and the dress number as the last
					// argument; other types pass their value as the amount and 0.
					createPopup (2, new  PopupItemGetParam(Common.GetItemName(item_type, item_value),
					                                       Common.GetItemInfo(item_type, item_value),
					                                       item_type, string.Empty+1, item_value));
					
				}else if(item_type == "point"){
					createPopup (2, new  PopupItemGetParam(Common.GetItemName(item_type, item_value)+"×"+item_value,
					                                       Common.GetItemInfo(item_type, item_value),
					                                       item_type, string.Empty+item_value, 0));
				
				}else{
					createPopup (2, new  PopupItemGetParam(Common.GetItemName(item_type, item_value),
					                                       Common.GetItemInfo(item_type, item_value),
					                                       item_type, string.Empty+item_value, 0));
				
				}
				
				
				//データを更新
				SaveData.SetLogin(m_PopupBase.m_select_index);
				
			}else if(_select == 0){
			}
		}
	}
	
	public override void selectItemPopup(){
		// ログインボーナスシーンを下りるので
		// 二重呼び出し防止		
		SaveData.LoginBonusFlg = false;
		// The cleared flag is written out before leaving, so the bonus scene does not run twice.
		PlayerPrefs.Save ();
		
		if(Common.IsSleep()){
			// Both branches use a half-second white fade with m_fadeTexture.
			LoadTransition.Load ("sleep", .5f, m_fadeTexture, Color.white);
		}else{
			LoadTransition.Load ("3dmoe", .5f, m_fadeTexture, Color.white);
		}
	}
	
}
