/*
 * Builds a board of grid tiles from language-specific JSON, showing each earned award with a
 * distinct texture. It places a 2D model on the tile of the current award and makes the camera
 * ease toward the selected tile. Start loads the board and release-condition JSON, sets the header
 * text, and calls Refresh. Refresh rebuilds every tile and then calls CharacterSet, which selects
 * the award tile. On a tap-start frame with no popup open, a raycast picks a tile. Tapping an
 * already selected tile opens a popup with its award text, release condition and present icon.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;
using System.Collections.Generic;

public class MainSugoroku : Scene {

	// リリース条件テキストデータのJSON
	public TextAsset    present_json;
	// 双六データのJSON
	private TextAsset	sugo_json;
    // リリース条件テキストデータのJSON
    private TextAsset release_json;
    
    // 称号データのテキスト
    public TextAsset    award_text;
	// グリッド
	public GameObject	m_Grid;
    // ヘッダー
    public GameObject header;
	// 生成したグリッド
	private GridList[]	m_GridList = null;

	/// <summary>
	/// Index 0 is the texture for earned awards; indexes 1 to 6 are per-category textures chosen by
	/// getTexId.
	/// </summary>
	public Texture[] m_ButtonList = null;

	/// マッチしたオブジェクト
	public  GameObject 		matchObject;
	private GameObject 		selectedObject;
	// ダイアログ
	public GameObject 		dialog = null;
	public GameObject 		instance_dialog= null;

	public GameObject 		model2d;

	// タッチされた場所
	public RaycastHit 		hit;
	public Camera 			m_Camera;
    // メインカメラの移動先
	private Vector3			m_goal_pos = new Vector3 ();
	// ヘッダー
	private Header			m_header;


	public Color color = Color.red;		
	// 初期化
	void Awake (){
		if (m_Camera == null)
			m_Camera = Camera.main;
	}

	/// 称号テキストを取得
	string GetAwardText(int _id){
		// Looks the award text up by the id's decimal string, so id 12 uses key "12".
		return Common.AwardTextList [""+_id];
	}
	/// リリース条件フィードデータを取得
	IDictionary GetRelease(int _id) {
        // Re-parses the whole release JSON on every call; MiniJSON returns whole numbers as long,
        // hence the (int)(long) casts.
        IList obj = (IList)Json.Deserialize(release_json.ToString());
        foreach (IDictionary data in obj) {
            int id = (int)(long)data ["id"];
            if(id == _id) {
                IList list = (IList)data ["data"];
                // Returns the first element of the matching entry's "data" list; the method
                // returns null when no id matches or the list is empty.
                foreach(IDictionary t in list) {
                    return t;
                }
            }
        }
        Debug.Log("NULL");
        return null;
	}

    /// リリース条件テキストを取得
    string GetReleaseText(int _id) {
        // Builds the label from the first data element of the matching id. For example, a "combo"
        // condition with value 50 gives "Max Combo 50 over" in English and "ＭＡＸコンボ50達成" in
        // Japanese. Unknown types fall back to the heart-point wording, and an unknown id gives an
        // empty string.
        string[] STR = null;
        if (Common.GetLanguage ().Equals ("Japanese")) {
            STR = new string[]{"起動回数", "累計ハートポイント","ＭＡＸコンボ","累計睡眠時間","台詞コンプリート", "Twitter回数" };
        } else {
            STR = new string[]{"LoginCount", "Total HeartPoint","Max Combo","Total SleepTime","MessageComplate Rate", "Twitter share" };
        }
        IList obj = (IList)Json.Deserialize(release_json.ToString());
        foreach (IDictionary data in obj) {
            int id = (int)(long)data ["id"];
            if(id == _id) {
                IList list = (IList)data ["data"];
                foreach(IDictionary t in list) {
                    int value = (int)(long)t["release_value"];
                    if (Common.GetLanguage ().Equals ("Japanese")) {
                            switch ((string)t ["release_type"]) {
                            case "login":
                                return STR [0]+value+"回達成";
                            case "heart":
                                return STR [1]+value+"獲得";
                            case "combo":
                                return STR [2]+value+"達成";
                            case "sleep":
                                return STR [3]+value+"分達成";
                            case "voice":
                                return STR [4]+value+"％達成";
                            case "twitter":
                                return STR [5]+value+"回達成";
                            default:
                                return STR [1]+value+"獲得";
                            }
                    } else {
                            switch ((string)t ["release_type"]) {
                            case "login":
                                return STR [0]+" "+value+" times";
                            case "heart":
                                return STR [1]+" "+value+" over!";
                            case "combo":
                                return STR [2]+" "+value+" over";
                            case "sleep":
                                return STR [3]+" "+value+"mins over";
                            case "voice":
                                return STR [4]+" "+value+"％ comp";
                            case "twitter":
                                return STR [5]+value+" times";
                            default:
                                return STR [1]+value+" over!";
                            }
                    }
                }
            }
        }
        return string.Empty;
    }

    // AwardIdのオブジェクトを返す
	GameObject getAwardObject (int _id){
		// Walks every tile of every GridList and returns the first whose Grid has the wanted award
		// id, or null when none matches.
		foreach (GridList  list in m_GridList) {
			foreach (GameObject obj in list.m_objects) {
				Grid grid = obj.GetComponent<Grid> ();
                if ( grid.m_AwardId == _id) {
                    Debug.Log ( grid.m_AwardId + "");
						return obj;
				}
			}
		}
		return null;
	}
    // 操作用GUI
    public void OnGUI () {
        popupGUI ();
    }

	// 子GameObject取得
	GameObject getChildObject(GameObject _parent , string _name){
		// Searches direct children only, by exact name; grandchildren are not found.
		for (int i = 0; i < _parent.transform.childCount; ++i){
			Transform	tmp = _parent.transform.GetChild (i);
			if(tmp.name == _name)
				return tmp.gameObject;
		}
		return null;
	}

	/// <summary>
	/// Maps a JSON category key to an m_ButtonList index; for example, "grid_sleep" gives 6, and
	/// any unknown key gives 1, the same as "grid_point".
	/// </summary>
	int getTexId (string _key) {
		if ( _key == "grid_login")
			return 2;
		else if( _key == "grid_point"){
			return 1;
		}else if( _key == "grid_combo"){
			return 3;
		}else if( _key == "grid_voice"){
			return 4;
		}else if( _key == "grid_twitter"){
			return 5;
		}else if( _key == "grid_sleep"){
			return 6;
		}
		return 1;
	}


	// リフレッシュ
	public void Refresh(){
		
		// Old tiles are removed first so that Refresh can rebuild the board from scratch.
		GameObject[] gridList = GameObject.FindGameObjectsWithTag("grid");
		foreach (GameObject obj in gridList) {
			Destroy(obj);
		}
		IList obj2 = (IList)Json.Deserialize(sugo_json.ToString());
		// m_GridList is reallocated for each top-level object, so after the loop it holds only the
		// grids of the last non-null object.
		foreach (IDictionary data in obj2) {
			if(data == null){
				continue;
			}
			
			int index = 0;
			// グリッド配列を作る
			m_GridList = new GridList[data.Keys.Count];
			foreach (string  t in data.Keys) {
				if( (IList)data [t] == null){
					continue;
				}
				m_GridList[index] = new GridList();
				m_GridList[index].Init((IList)data [t]);
				foreach (IDictionary d in (IList)data [t]) {
					
					
					// Every tile spawns at the same point with a half-turn about Y; the GridList
					// receives the category's data through Init and each tile through AddObject.
					GameObject tmp = (GameObject) Instantiate(m_Grid, new Vector3(0.1f, 0.8f), new Quaternion(0,1,0,0));
	                tmp.SetActive(true);

					int awardId = (int)(long)d["award_id"];
					// Earned awards get texture 0 and have their "Heart" child hidden; unearned
					// ones show their category texture.
					if( SaveData.GetAwardList(awardId) ){
						
						
						tmp.gameObject.renderer.material.mainTexture = m_ButtonList[0];
						
						// ハート
						GameObject h = getChildObject(tmp , "Heart");
						if(h != null)
							h.SetActive(false);
						
						
					}else{
						tmp.gameObject.renderer.material.mainTexture = m_ButtonList[getTexId(t)];
					}

	                // Grid取得
	                Grid grid = tmp.GetComponent<Grid>();
	                if (grid)
					{
						grid.m_AwardId = awardId;
						// The release id is kept as m_TributeId and later serves as the id for
						// GetRelease and GetReleaseText.
						grid.m_TributeId = (int)(long)d["release_id"];

						// プレゼントリスト
						IList present = Common.GetPresents((int)(long)d["present_id"]);
						grid.m_Present = present;
					}
					m_GridList[index].AddObject( tmp);
				}
				index++;
			}
		}
		// Runs one GridList update right after building, skipping the null slots left by skipped
		// keys.
		foreach (GridList list in m_GridList ){
			if(list != null)
				list.FixedUpdate();
		}
		// 称号表示用キャラクター
		CharacterSet ();

	}

	// Use this for initialization
	void Start () {
        m_header = header.GetComponent<Header>();
        if (Common.GetLanguage ().Equals ("Japanese")) {
            m_header.Comment = "条件を達成してアイテムを手に入れてね！";
        } else {
            m_header.Comment = "Attain conditions and get an item! ";
        }
		SaveData.playBGM (this.gameObject.audio);
        // JSONデータ取得
	
		if (Common.GetLanguage ().Equals ("Japanese")) {
			// Board and release data load from a language-specific Resources folder, so both JSON
			// files must exist under both paths.
			sugo_json    = Resources.Load ("Json_jp/sugoroku") as TextAsset;
			release_json = Resources.Load ("Json_jp/release") as TextAsset;

		} else {
			sugo_json    = Resources.Load ("Json/sugoroku") as TextAsset;
			release_json = Resources.Load ("Json/release") as TextAsset;
		}
       
        // Any exception thrown while building the board is logged here instead of stopping Start;
        // the frame rate is raised to 30 before the build.
        try
        {
            Application.targetFrameRate = 30;
            Refresh();
        }
        catch (System.Exception e)
        {
            Debug.Log(e);
        }
	}

	// 称号のキャラクターをスタートで配置
	public void CharacterSet(){

        // Selecting the saved award's tile as matchObject also makes updateCamera start by heading
        // toward that tile.
        int award_id = SaveData.Award;
        matchObject = getAwardObject ( award_id );

	    Vector3 vector = matchObject.transform.position;

	    // The model sits 0.2 forward of the tile centre at height 0.3.
	    vector.y = 0.3f;
	    vector.z += 0.2f;

        Debug.Log ( "称号:" +award_id + ":" +   vector.x + ":" + vector.z );

		model2d.transform.position = vector;
	}

	// Update is called once per frame
    void FixedUpdate () {
		if (m_GridList != null)
		foreach (GridList grid in m_GridList) {
			if(grid != null)
				grid.FixedUpdate();
		}
		updateCamera();
	}

    void Update () {
        TapOn();
    // Tile picking happens only on the frame a tap begins and only while no popup is open, so taps
    // meant for a popup do not change the selection.
    if (m_tap_on_frame && !CheckPopup ())
            updateHit();
     popupUpdate ();
	}

    // カメラ更新
    private void updateCamera () {

        // The goal is 3 units high and 1.2 behind the target, because the +0.2 and -1.4 z shifts
        // combine; for example, a tile at (1, 0, 2) gives the goal (1, 3, 0.8). The earlier y =
        // 0.3 is overwritten by the later y = 3.
        Vector3 goal_vector = new Vector3(0 , 2,-4 );

		if (matchObject) {
			goal_vector = matchObject.transform.position;
		
			goal_vector.y = 0.3f;
			goal_vector.z += 0.2f;

			goal_vector.y = 3f;
			goal_vector.z -= 1.4f;
		} else {
			goal_vector = model2d.transform.position;
			goal_vector.y = 3f;
			goal_vector.z -= 1.4f;
		}

 
		// The camera keeps a fixed 78-degree downward pitch whatever the target.
		Quaternion rotation = Quaternion.Euler(new Vector3(78f, 0, 0));
        m_goal_pos = goal_vector;
        m_Camera.transform.rotation = rotation;

		Vector3 vec = m_goal_pos - m_Camera.transform.position;

		// Only the squared XZ distance is tested, so the camera stops easing once within about
		// 0.32 units. Each step covers 20% of the gap; for example, a gap of 2 units closes by
		// 0.4. The final snap also fixes y.
		if ( vec.x * vec.x + vec.z *vec.z > 0.1f ) {
			vec.Scale (new Vector3 (0.2f, 0.2f, 0.2f));
            m_Camera.transform.position += vec;
        } else {
            m_Camera.transform.position = m_goal_pos;
        }
    }

	// クリック時
	private void updateHitObject(Vector2 _pos) {

		Ray ray = Camera.main.ScreenPointToRay(_pos);
            
		// Only colliders on layer 4 within 200 units can be hit.
		if (Physics.Raycast(ray, out hit, 200, 1 << 4))
		{
			// A second tap on the already selected tile opens the popup; a tap on another tile
			// only selects it.
			if (matchObject == hit.transform.gameObject) {
					Grid grid = matchObject.GetComponent<Grid> ();
					if (grid) {
						
						string icon_type = "point";
						int icon_id = 0;
						if(grid.m_Present != null) {
							// When several presents exist, the last one decides the icon; with
							// none, the icon defaults to "point" with id 0.
							foreach(IDictionary t in grid.m_Present) {
								icon_type = (string)t["item_type"];
								Debug.Log("icon_type:"+icon_type);
								icon_id = (int)(long)t["item_id"];
							}
						}
						IDictionary r = GetRelease(grid.m_TributeId);
						Debug.Log ( "ss:" + grid.m_AwardId + ":" + GetAwardText(grid.m_AwardId) + ":" + r + ":" + grid.m_TributeId);
						// Popup type 3 receives the award text, the condition label, the icon, and
						// the raw release type and value from GetRelease.
						createPopup(3, new PopupSugorokuParam(grid.m_AwardId , GetAwardText(grid.m_AwardId),GetReleaseText(grid.m_TributeId), icon_type , icon_id,(string)r["release_type"] , (int)(long)r["release_value"]));
					} else {
					Debug.Log ("みつからない");
				}
						
					
			} else {
				matchObject = hit.transform.gameObject;
				// Only objects named "Grid(Clone)", Unity's name for instances of an object named
				// Grid, stay selected.
				if( matchObject.name != "Grid(Clone)")
					matchObject = null;
			}
		} else {
			// Missing layer 4 clears the selection, so the camera goes back to following the
			// model.
			matchObject = null;
			
		}
	}
	/// <summary>
	/// Passes raw screen coordinates with a bottom-left origin to the ray, unlike m_tap_pos, which
	/// is flipped to GUI space.
	/// </summary>
	private void updateHit () {
	        if (Application.platform == RuntimePlatform.Android) {
	    if (Input.touchCount > 0) {
	        if (Input.GetTouch(0).phase == TouchPhase.Began ) {
	            updateHitObject (Input.GetTouch(0).position);
	        }
			}
	    }else 
	    	if (Input.GetMouseButtonDown (0)) {
				updateHitObject (Input.mousePosition);
			}
	}	
}
