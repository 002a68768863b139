/*
 * Turns taps or mouse clicks on hearts into score. A raycast picks a heart on press, the heart is
 * frozen and shrunk while held, and on release Match destroys it with an effect, adds level
 * points, awards KP by category and plays a random model motion. level_point drains every physics
 * step at a rate set by its size and the tension type. A category 3 heart starts a special period
 * that holds level_point at its maximum. Update and Match share the fields hit and matchObject,
 * and OnGUI animates a KP pop-up from the kp_count and kp_category that setBonus sets.
 */
using UnityEngine;
using System.Collections;

public class ShootHearts : BaseBehaviour {

	/// <summary>
	/// Counted in FixedUpdate steps; one is removed per step.
	/// </summary>
	const int SP_TIME_MAX = 300;
	/// <summary>
	/// Upper bound for level_point, enforced in Match and forced on every step during special time.
	/// </summary>
	const int LEVEL_POINT_MAX = 1500;

	public GameObject explosionEffect;
	public GameObject Message;
	public GameObject spawn;

	public GameObject header;

	public GameObject matchObject;

	public AudioSource voiceSound;

	/// <summary>
	/// Written by the raycast in Update and read later by Match for its tag check and target.
	/// </summary>
	public RaycastHit hit;

	// LIVE2Dモデル
	public GameObject m_Model;

	public int level_point;
	public int special_time;
	/// <summary>
	/// True between mouse press and release, even if the press hit nothing, and drives the
	/// per-frame hold handling.
	/// </summary>
	bool input_mouse;

	/// プレハブモデル
	private LAppModel m_AppModel;

	// キープログレス関連
	public int kp_count = 0;
	/// <summary>
	/// Index into point_tex taken from the heart category, so point_tex needs an entry for each
	/// category that reaches setBonus.
	/// </summary>
	int kp_category = 0;
	public Texture kp_base;
	public Texture[] point_tex;

	void Start() {

		Application.targetFrameRate = 30;

		level_point = 0;
	
		// Falls back to a scene lookup when nothing is assigned in the inspector.
		if (!spawn) {
			spawn = GameObject.Find ("HeartLancher");
		}

		// m_Model must carry an LAppModel, because Match plays its motions through m_AppModel.
		m_AppModel = m_Model.GetComponent<LAppModel>();

	}

	IEnumerable wait(float wait_time) {
		yield return new WaitForSeconds(wait_time);	
	}
	
	void Update () {
	
		if ( Application.platform == RuntimePlatform.Android ) {
		
			if ( Input.touchCount > 0 )
			{
				if ( Input.GetTouch(0).phase == TouchPhase.Began ) //タップした際のハートマーク
				{
					Vector2 tapPoint = Input.GetTouch(0).position;
					Ray ray = Camera.main.ScreenPointToRay(tapPoint);
						// The matchObject == null test keeps the first grabbed object until the
						// touch ends.
						if ( Physics.Raycast (ray, out hit, 100.0f) && matchObject == null ) {
						matchObject = hit.transform.gameObject;
						Heart heart = matchObject.GetComponent<Heart>();

						if ( heart && matchObject ) {
							SaveData.playSe(audio);
						}
					}
				}
				if ( Input.GetTouch(0).phase == TouchPhase.Moved ) { //タップした際のハートマーク
					if ( matchObject ) {
						Heart heart = matchObject.GetComponent<Heart>();
						if ( heart ) {
							heart.stop = true;
							Vector3 scale = new Vector3(1f,1f,1f);
							float zoomRate = 0.5f;
							scale.x = zoomRate;
							scale.y = zoomRate;
							scale.z = zoomRate;
							// Wraps scale_count into the range 0 to 359.
							heart.scale_count = heart.scale_count % 360;
							matchObject.transform.localScale = scale;
						}
					}
				}
				if ( Input.GetTouch(0).phase == TouchPhase.Ended ) { //ハートを開放
					if ( matchObject ) {
						Match();
						matchObject = null;
					}
				}
				
			}
		
		}
		else {
		
			// クリックした位置からrayを飛ばし
			Vector2 mouse_position = Input.mousePosition;
			
			Ray ray = Camera.main.ScreenPointToRay(mouse_position);
			
			// rayが当たったオブジェクトの情報を格納
			if( Input.GetMouseButtonDown(0) ) {
				if ( Physics.Raycast (ray, out hit, 100.0f) && matchObject == null ) {
					SaveData.playSe(audio);
					matchObject = hit.transform.gameObject;
	            }
				input_mouse = true;
	        }
	        else if( Input.GetMouseButtonUp(0) ) {
				input_mouse = false;
				if ( matchObject ) {
					Heart heart = matchObject.GetComponent<Heart>();
					Match();
					// The heart is fetched before Match runs, and for category 3 every other
					// Enemy-tagged object is matched as well.
					if ( heart && heart.category == 3 ) {
						GameObject[] targets = GameObject.FindGameObjectsWithTag("Enemy");
						foreach ( GameObject target in targets ) {
							if ( target != heart.gameObject ) Match(target);
						}
					}

					matchObject = null;
				}
			}
			if ( input_mouse ) {
				if ( matchObject ) {
					Heart heart = matchObject.GetComponent<Heart>();
					if ( heart ) {
						heart.stop = true;
						if ( matchObject ) {
							Vector3 scale = new Vector3(1f,1f,1f);
							float zoomRate = 0.5f;
							scale.x = zoomRate;
							scale.y = zoomRate;
							scale.z = zoomRate;
							if ( heart ) {
								heart.scale_count = heart.scale_count % 360;
							}
							matchObject.transform.localScale = scale;
						}
					}
				}
			}
		}
	}
	
	public bool CheckSpTime() {
		if ( special_time > 0 ) {
			return true;
		}
		return false;
	}

	public int GetSpTime() {

		return special_time;
	}

	void FixedUpdate() {

		// The drain is multiplied by 4 - tention_type: type 0 quadruples it and type 3 leaves it
		// unchanged.
		int tention_type = Common.GetTentionType();

		int gensyou = 1;
		// Example: level_point 1200 drains 60 per step, and with tention_type 1 that becomes 180.
		if ( level_point > 1000 ) {
			gensyou = (int)(level_point * 0.05f);
		}
		else if ( level_point > 800 ) {
			gensyou = (int)(level_point * 0.02f);
		}
		else if ( level_point > 500 ) {
			gensyou = 3;
		}
		else if ( level_point > 200 ) {
			gensyou = 2;
		}
		else if ( level_point > 0 ) {
			gensyou = 1;
		}

		gensyou *= 4 - tention_type;
		level_point -= gensyou;

		// During special time the drain is overwritten, because level_point is reset to the
		// maximum afterwards.
		if (special_time > 0) {
			special_time --;
			level_point = LEVEL_POINT_MAX;
		}

		// Keeps the value at zero, since an empty meter still drains by at least one step.
		if (level_point < 0) {
			level_point = 0;
		}
	}

	/// <summary>
	/// Keeps the best count per category: 0 goes to RushC, 1 to RushB and any other value to RushA.
	/// </summary>
	void rushUpdate(int _cat,int _num) {
		if ( _cat == 0 ) {
			if ( SaveData.RushC < _num ) {
				SaveData.RushC = _num;
			}
		}
		else if ( _cat == 1 ) {
			if ( SaveData.RushB < _num ) {
				SaveData.RushB = _num;
			}
		}
		else {
			if ( SaveData.RushA < _num ) {
				SaveData.RushA = _num;
			}
		}
	}

	/// <summary>
	/// Match passes CheckSpTime() as no_message, so no message is shown during special time.
	/// </summary>
	void callMessage(GameObject matchObject, bool no_message=false) {

		Heart heart = matchObject.GetComponent<Heart>();
		
		if ( !heart) {
			return;
		}

		HeartSpawning spawning = spawn.GetComponent<HeartSpawning>();
		
		Debug.Log("CATE:"+heart.category);
		
		if ( !no_message ) {

			GameObject targetMessage = GameObject.Find("MessageData");
			MainMessage message = targetMessage.GetComponent<MainMessage>();
			
			if ( message ) {
				message.Initialize(heart.category, Random.Range(0,20));
			}
		}

		int category = heart.category;

		// Category 1 gives 2, category 2 gives 5, category 3 gives 10 and any other category gives
		// 1, so setBonus is always reached.
		int value = 1;
		if ( category == 1 ) {
			value = 2;
		}
		if ( category == 2 ) {
			value = 5;
		}
		if ( category == 3 ) {
			value = 10;

			// Restarts the special period at full length even if one is already running.
			special_time = SP_TIME_MAX;

		}

		if ( value > 0 )
		{
			setBonus(value,category);
		}
	}

	// ボーナス加算
	public void setBonus(int _value,int _cat) {
		// Adds KP, lowers a positive Tention by a random 0 to 3 with a floor of zero, and restarts
		// the 120-count pop-up drawn in OnGUI.
		SaveData.AddKp(_value);
		if ( SaveData.Tention > 0 ) {
			SaveData.Tention -= UnityEngine.Random.RandomRange(0,4);
			if ( SaveData.Tention < 0 ) {
				SaveData.Tention = 0;
			}
		}

		kp_count = 120;
		kp_category = _cat;

	}

	// 衝突時にハートマークを削除
	void Match(GameObject _select=null) {
		
		// 敵以外に衝突している場合は実行しない
		if ( hit.transform.gameObject.tag != "Enemy" ) {
			return;
		}

		// Each match adds 500, capped at 1500.
		level_point += 500;
		if ( level_point > LEVEL_POINT_MAX ) {
			level_point = LEVEL_POINT_MAX;
		}

		GameObject eff = null;
		matchObject = hit.transform.gameObject;

		if ( _select ) {
			matchObject = _select;
		}
		eff = (GameObject)Instantiate(explosionEffect,	matchObject.transform.position, matchObject.transform.rotation);
		voiceSound = GameObject.Find("voice2").GetComponent<AudioSource>();
		if ( voiceSound ) {
			SaveData.playSe(voiceSound);
		}

		callMessage(matchObject,CheckSpTime());

		// モーション検索する
		int lots = UnityEngine.Random.Range(0,100);
		if ( lots < 45 ) {
			m_AppModel.SetFunMotion ("null", 0);
		}
		else if ( lots < 95 ) {
			m_AppModel.SetFunMotion ("null", 1);
		}
		else {
			m_AppModel.SetFunMotion ("null", 2);
		}

		Destroy(matchObject);
		matchObject = null;
		Destroy(eff,0.8f);

		wait(1f);
	}

	/// <summary>
	/// Destroys every Enemy-tagged object with an explosion that lasts 2 seconds, and gives no
	/// points or bonus.
	/// </summary>
	public void EraseEnemy() {
		GameObject eff = (GameObject)Resources.Load("exrolision");
		Debug.Log("EraseEnemy()");
		GameObject[] targets = GameObject.FindGameObjectsWithTag("Enemy");
		foreach ( GameObject target in targets ) {
			eff = (GameObject)Instantiate(explosionEffect,	target.transform.position, Quaternion.identity);
			Destroy(target);
			Destroy(eff,2.0f);
		}
	}

	/// <summary>
	/// Centres the texture on the point: a 100-wide texture at scale 0.5 drawn at x 250 starts at x
	/// 225 and is 50 wide.
	/// </summary>
	void drawCenterTexture(float _x,float _y,Texture _tex,float _scale=1.0f) {

		GUI.DrawTextureWithTexCoords(
			new Rect(
			_x - (_tex.width / 2 * _scale), _y - (_tex.height / 2 * _scale), 
			_tex.width * _scale, _tex.height * _scale
			), 
			_tex, new Rect(0, 0, 1, 1));
	}

	void changeTexture(){

		live2d.Live2DModelUnity live = (live2d.Live2DModelUnity)m_AppModel.getLive2DModel();
		// Replaces texture slot 0 of the Live2D model with a texture loaded from Resources.
		live.setTexture(0,Resources.Load("Live2D/1130/model_seihuku.1024/texture_00") as Texture2D);
	}

	void OnGUI(){

		// The HUD is hidden while the header is active.
		if ( header.activeSelf ) {
			return;
		}

		// KP表示
		drawCenterTexture(SetViewScale(130), SetViewScale( 30), kp_base, BaseScaleX);

		GUI.skin.label.fontSize = FontSize(32);
		GUI.skin.label.normal.textColor = Color.white;
		GUI.skin.label.alignment = TextAnchor.UpperRight;
		GUI.Label(new Rect(SetViewScale(50), SetViewScale(10), SetViewScale(180), 100), "" + SaveData.KP);

		if ( kp_count > 0 ) {
			float scale = 1;
			float shv = 0;
			float shh = 0;

			// At kp_count 120 the scale is (120-70)/2*2 = 50, and it shrinks linearly to 1 at 71,
			// then stays at 1.
			if ( kp_count > 70 ) {
				scale = (kp_count - 70) / 2f;
				scale *= 2f;
			}
			// From 61 to 69 the icon shakes by an integer offset from -2 to 1 on each axis.
			if ( kp_count < 70 && 60 < kp_count ) {
				shh = UnityEngine.Random.Range(-2,2);
				shv = UnityEngine.Random.Range(-2,2);
			}

			drawCenterTexture(shh + SetViewScale(250), shv + SetViewScale(60), point_tex[kp_category], BaseScaleX * scale * 0.08f);

			// Counts down once per OnGUI call, not once per frame.
			kp_count -- ;
		}
	}
}
