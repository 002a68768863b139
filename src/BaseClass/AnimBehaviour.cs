/*
 * Adds a decaying offset animation, a grow-in scale for GUI buttons, scene-changing buttons and
 * per-frame tap tracking to BaseBehaviour. Init records the rest position. SetAnimation sets a
 * rotated offset, and each AnimationUpdate call shrinks that offset by m_speed until the object
 * snaps back to the rest position. setButton draws a texture button whose size follows m_scale;
 * pressing it plays a sound effect and calls moveScene. moveScene maps list parameters to
 * Common.gListType before loading the scene. TapOn must run every frame so the tap flags and
 * position stay current.
 */
using UnityEngine;

public class AnimBehaviour : BaseBehaviour {

    //　移動中かどうか
   private bool m_run = false;
   /// <summary>
   /// Grows from 0 to 1 in steps of 0.08, reaching 1 on the 13th update; animation type 1 instead
   /// sets it to 1 + sin of a counter, between 0 and 2.
   /// </summary>
   private float m_scale = 0f;

   public int m_AnimationType = 0;

   public Texture m_FadeTexture;
   public AudioClip m_ButtonSe;
   private AudioSource m_ButtonAudio = new AudioSource();

   public bool m_tap_on_frame = false;
   public bool m_tap_on = false;
   public bool m_tap_off_frame = false;
   public Vector2 m_tap_pos;

   public Vector3	m_AnimOffset = new Vector3();
    public Vector3 m_InitPos = new Vector3 ();

   private float m_speed = 0.0f;
    
    private int m_anim_count = 0;

    public void SetAnimationType( int _type ) {
        m_AnimationType = _type;
    }
    // モーション
    public void SetAnimation(int _type, float _speed = 0.77f)
    {
        m_speed = _speed;
        // アニメーション
        m_run = true;
        // 移動ベクトル調整
        m_AnimOffset = new Vector3(1, 0);
        // 回す
        m_AnimOffset = Quaternion.Euler(0, 0, 45 * (float) _type) * m_AnimOffset;
        // 調整
		m_AnimOffset *= 1f;
    }


    public virtual void Init ()
    {
       // Must run before SetAnimation is used, because AnimationUpdate places the object relative
       // to this position.
       m_InitPos = this.gameObject.transform.position;
    }


	private void setSceneParam(string _scene, int _param) {
		switch (_scene) {
		case "list" :
           // Parameters 1 to 4 choose the list type; any other value, including the default -1,
           // leaves Common.gListType unchanged.
           switch (_param) {
           case 1 :
               Common.gListType = Common.LIST_TYPE.LIST_TYPE_PRESENT;
               break;
			case 2 :
				Common.gListType = Common.LIST_TYPE.LIST_TYPE_VOICE;
				break;
			case 3 :
				Common.gListType = Common.LIST_TYPE.LIST_TYPE_RANKING;
				break;
			case 4 :
				Common.gListType = Common.LIST_TYPE.LIST_TYPE_CUSTOM;
				break;
            }
            break;

        }
    }


    // 移動更新
    public void moveScene( string _scene , int _param=-1){
		SaveData.playSe (this.audio);
		setSceneParam (_scene, _param);
        LoadTransition.Load(_scene, 0.5f,m_FadeTexture, Color.white);
    }

	public void setButton(Texture2D _off , Texture2D _on , int _x , int _y , string _scene , int _param = -1 , float _scale = 1f) {
		GUI.skin.button.normal.background = _off;
		GUI.skin.button.hover.background = _on;
		GUI.skin.button.active.background = null;
		// The button size scales the texture by m_scale, BaseScaleX and _scale, while _x and _y
		// stay unscaled; for example, a 200-pixel texture on a 1440-wide screen draws 400 pixels
		// wide.
		if (GUI.Button (new Rect (_x, _y, _off.width * m_scale * BaseScaleX * _scale, _off.height * m_scale * BaseScaleX *_scale), string.Empty)) {
			
			SaveData.playSe(this.audio);
			moveScene (_scene , _param);
		}
	}
	/// <summary>
	/// アニメーション更新.
	/// </summary>
	public void AnimationUpdate()
    {
        if (m_run)
        {
            if (m_AnimOffset.magnitude < 0.001f)
            {
                this.gameObject.transform.position = m_InitPos;
                m_run = false;
            }
            else
            {
				this.gameObject.transform.position = m_InitPos + m_AnimOffset;
				// With the default speed of 0.77, a unit offset falls below 0.001 after 27
				// multiplications (0.77^27 is about 0.00086), so the snap happens on the next
				// update. A speed of 1 or more keeps the offset from shrinking, so the snap never
				// comes.
				m_AnimOffset *= m_speed;
            }
        }
        if (m_scale < 1f)
        {
            m_scale += 0.08f;
            if (m_scale > 1)
                m_scale = 1;
        }

		if (m_AnimationType == 1) {
			// The counter steps by one radian per call, so the scale jumps around within 0 to 2
			// rather than pulsing smoothly.
			m_scale = 1.0f + Mathf.Sin(m_anim_count);
			m_anim_count ++;
		}
	}
	/// タッチ
	public void TapOn() {
		// Tracks only the first touch on Android, or mouse button 0 elsewhere. m_tap_on_frame is
		// true only on the frame a press begins. The y coordinate is flipped to GUI space with a
		// top-left origin, and the position is -1, -1 after release.
		if (Application.platform== RuntimePlatform.Android) {
			m_tap_on_frame = false;
			if(Input.touchCount > 0){
				if( Input.GetTouch(0).phase == TouchPhase.Began){
					m_tap_on_frame = true;
					m_tap_pos.x = Input.GetTouch(0).position.x;
					m_tap_pos.y = Screen.height-  Input.GetTouch(0).position.y;
					m_tap_on = true;
				}
				if( Input.GetTouch(0).phase == TouchPhase.Ended){
					m_tap_pos.x = -1; m_tap_pos.y = -1;
					m_tap_on = false;
				}
				if( Input.GetTouch(0).phase == TouchPhase.Moved){
					m_tap_pos.x = Input.GetTouch(0).position.x;
					m_tap_pos.y = Screen.height-  Input.GetTouch(0).position.y;
				}
			}
		} else {
			if(Input.GetMouseButton(0)){
				if(Input.GetMouseButtonDown (0)) 
					m_tap_on_frame = true;
				else 
					m_tap_on_frame = false;
				m_tap_on = true;
				m_tap_pos.x = Input.mousePosition.x; 
				m_tap_pos.y = Screen.height - Input.mousePosition.y;
			}else {
				m_tap_on_frame = false;
				m_tap_on = false;
				m_tap_pos.x = -1; m_tap_pos.y = -1;
			}
		}
	}
}
