/*
 * Drives one heart object in the 3D scene. Start picks a category from 0 to 3 using random rolls,
 * weighted by the level from the spawner's HeartSpawning and by Common.GetTentionType. It forces
 * category 0 while ShootHearts.CheckSpTime is true, then tints the material. Each Update drifts
 * the heart along +z with a category-specific sine wobble on x and counts frames. The heart
 * destroys itself after 301 moving frames or once Icon.IsStart is true, and setting stop freezes
 * it.
 */
using UnityEngine;

public class Heart : MonoBehaviour {

	CharacterController m_Controller = new CharacterController();
	private float moveSpeed = 4;

	private int count;
	public GameObject icon;
	public GameObject spawn;
	public Texture texA;
	public Texture texB;

	private float moveSpeedMin = 3;
	private float moveSpeedMax = 8;

	public int category;
	public bool stop;
	public int scale_count;
	void Start () {

		// Threshold shared by every roll: Random.Range(0,10000) < 10 is a 0.1% chance, while
		// Random.Range(0,100) < 10 is 10%.
		int _ExBorn = 10;

		stop = false;
		scale_count = 0;

		count = 0;
		icon = GameObject.Find("icon");
		category = 0;

		if( ! spawn ){
			spawn = GameObject.Find("HeartLancher");
		}
		var _script = spawn.GetComponent<HeartSpawning>();

		// Later rolls overwrite earlier ones, so at level 1 a hit on the 10% roll gives category 1
		// even if the 0.1% roll also hit. At level 2 the category 2 roll wins when both hit.
		switch( _script.getLevel() ){
			case 0:
				// bad
				if( Random.Range(0,10000) < _ExBorn ){
					category = 1;
				}

				break;
			case 1:
				// nomal
				if( Random.Range(0,10000) < _ExBorn ){
					category = 2;
				}
				if( Random.Range(0,100) < _ExBorn ){
					category = 1;
				}
				break;
			case 2:
				// good
				if( Random.Range(0,100) < _ExBorn ){
					category = 1;
				}
				if( Random.Range(0,100) < _ExBorn ){
					category = 2;
				}
				break;
		}
		// The tension roll runs after the level rolls and overrides them: type 2 gives a 1 in 100
		// chance of category 3, type 3 gives 1 in 20.
		int _tentionType = Common.GetTentionType();
		if( _tentionType == 2 ){
			// 出やすい
			if( Random.Range(0,100) == 0 ){
				category = 3;
			}
		}else if( _tentionType == 3 ){
			// チョット出る
			if( Random.Range(0,20) == 0 ){
				category = 3;
			}
		}

		// 特別モード中ならハートは出ないように
		GameObject _shoot_obj = GameObject.Find( "Shoot" );
		if( _shoot_obj ){
			var _shoot = _shoot_obj.GetComponent <ShootHearts>();
			if( _shoot.CheckSpTime() ){
				if( category != 0 ){
					category = 0;
				}
			}
		}




		// Categories 0 and 3 start with the same pink; category 3 is recoloured every frame in
		// Update.
		if( category == 1 ){
			renderer.material.SetColor("_Color",new Color32(255,161,93,255));
		}else if( category == 2 ){
			renderer.material.SetColor("_Color", Color.yellow);
		}else if( category == 3 ){
			renderer.material.SetColor("_Color", new Color32(255,114,193,255));
		}else{
			renderer.material.SetColor("_Color", new Color32(255,114,193,255));
			
		}

	}
	
	// Update is called once per frame
	void Update () {

		if( stop ){
			return ;
		}
		// 処理位置
		Transform _transTo = transform;

		moveSpeed = Random.Range( moveSpeedMin , moveSpeedMax );

		bool _sp = false;

		GameObject _shoot_obj = GameObject.Find( "Shoot" );
		if( _shoot_obj ){
			var _shoot = _shoot_obj.GetComponent <ShootHearts>();
			if( _shoot.CheckSpTime() ){
				_sp = true;
			}
		}

		switch( category ){
		case 0:
			// count / 3 is integer division, so the sine input steps only every 3 frames (counts 0
			// to 2 all give sin 0). _pm lies in 0..2 and is doubled in special time, so the z step
			// is at most 4/30 per frame.
			float _pm = Mathf.Sin( (float)(count / 3) ) + 1;
			if( _sp ){
				_pm *= 2;
			}
			_transTo.position +=  new Vector3( 
			                                  Mathf.Sin( (float)(count / 5) ) / 15 + Random.Range(-0.03f,0.03f)
			                                  , 0 
			                                  , _pm/30 ) ;
			break;
		case 1:
			// 揺れ大きく前に行く
			_transTo.position +=  new Vector3( 
			                                  Mathf.Sin( (float)(count / 3) ) / 10 
			                                  , 0 
			                                  , 0.15f + Random.Range(0.01f,0.03f) ) ;
			break;
		case 2:
			// 揺れ小さく前に行く
			_transTo.position +=  new Vector3( 
			                                  Mathf.Sin( (float)(count / 3) ) / (10-(Random.Range(1f,9f))) 
			                                  , 0 
			                                  , 0.05f + Random.Range(0.01f,0.09f) ) ;
			break;
		case 3:
			// 揺れ小さく前に行く
			_transTo.position +=  new Vector3( 
			                                  Mathf.Sin( (float)(count / 3) ) / (10-(Random.Range(1f,9f))) 
			                                  , 0 
			                                  , 0.05f + Random.Range(0.01f,0.09f) ) ;
			// The cast wraps count at 256, so the colour cycle repeats. At count 100: ir = 300 %
			// 255 = 45, ig = 1588 % 255 = 58, ib = 866 % 255 = 101.
			byte b = (byte)count;

			byte ir = (byte)((b*3)%255);
			byte ig = (byte)((b*15+88)%255);
			byte ib = (byte)((b*7+166)%255);

			renderer.material.SetColor("_Color", new Color32(ir,ig,ib,255));
			break;
		}
		count ++;
		// count is incremented before the test, so destruction happens on the frame where count
		// reaches 301.
		if( count > 300 ){
			Destroy( gameObject );
		}
		if( icon ){
			var _script = icon.GetComponent<Icon>();

			if( _script.IsStart ){
				Destroy( gameObject );
			}
		}
	}
}
