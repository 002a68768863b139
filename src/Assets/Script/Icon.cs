/*
 * Draws a horizontally scrollable row of seven menu buttons with OnGUI. Pressing one plays a
 * sound, sets Common.gListType and loads the "list" scene, or "Sugoroku" for prize. OnEnable
 * starts the display. FixedUpdate then lowers count from 30 to 0 so the row slides up from below;
 * once end is set it counts back up to 30 and stops drawing. Update turns touch or mouse drags
 * into scr_x and a release speed, which OnGUI decays and clamps to 0..scr_max_width.
 */
using UnityEngine;

public class Icon : MonoBehaviour {
	private bool start;
	private bool end;
	private int count;
  public bool reset;
  /// <summary>
  /// The setter discards its value; only the getter has an effect.
  /// </summary>
  public bool IsStart {
    set {
    }
    get {
      return start;
    }
  }
  /// <summary>
  /// True once count has fallen below 10, that is when the slide-in is nearly finished, and during
  /// closing until count climbs back to 10.
  /// </summary>
  public bool IsStartGUI {
    set {
    }
    get {
      if (start && count < 10) {
        return true;
      }
      return false;
    }
  }
  
  public GUISkin custom;
  public Texture2D btn_voice;
  public Texture2D btn_custom;
  public Texture2D btn_present;
  public Texture2D btn_picture;
  public Texture2D btn_prize;
  public Texture2D btn_viewer;
  public Texture2D btn_ranking;

  public Texture2D btn_voice_on;
  public Texture2D btn_custom_on;
  public Texture2D btn_present_on;
  public Texture2D btn_picture_on;
  public Texture2D btn_prize_on;
  public Texture2D btn_viewer_on;
  public Texture2D btn_ranking_on;
  public Texture2D btn_award_on;
  public Texture2D btn_award;

  public Texture2D flip_cursor;
  public Texture2D flip_cursor_on;
  public Texture2D cursor;
  public Texture2D cursor_on;
  public Texture SomeWhiteTexture;
  private float scr_speed;
  private float scr_max_width;

  void Start () {
		start = false;
		count = 30;
		end = false;
    // Integer division rounds the width down to a multiple of 4. For example, 1081 gives 1080.
    scr_max_width = (Screen.width / 4) * 4;
	}

	// メニューを開いたとき (MenuBtn が表示したとき) に始める
	void OnEnable() {
		Init();
	}

	private void Init() {
		// 変数初期化
		start = true;
		count = 30;
		end = false;
	}

  private bool first;
  private float first_x;
  private float temp_x;
  private int time;
  private float scr_x;
  private float prev_scr_x;
  void Update() {
    if (Application.platform == RuntimePlatform.IPhonePlayer) {
      if (Input.touchCount > 0) {
        if (Input.GetTouch(0).phase == TouchPhase.Moved) {
          // Scroll equals the offset at touch start plus the distance moved left. For example,
          // prev 0, first_x 500 and now 400 gives scr_x 100.
          scr_x = prev_scr_x + first_x - Input.GetTouch(0).position.x;
          scr_speed = 0;
          time ++;
        }
        if (Input.GetTouch(0).phase == TouchPhase.Began) {
          first = true;
          first_x = Input.GetTouch(0).position.x;
          time = 0;
          prev_scr_x = scr_x;
        }
        else if (Input.GetTouch(0).phase == TouchPhase.Ended) {
          first = false;
          if (time > 0) {
            // The release speed is the last frame's x movement, taken from temp_x. time > 0
            // requires at least one Moved frame since the touch began.
            scr_speed = temp_x - Input.GetTouch(0).position.x;
            prev_scr_x = scr_x;
            time = 0;
          }
        }
        // Recorded every frame so the next frame can measure movement.
        temp_x = Input.GetTouch(0).position.x;
      }
    } else {
      // The mouse path mirrors the touch path. The first held frame records the start point, and
      // release converts the last movement into speed.
      if (Input.GetMouseButton(0)) {
        if (!first) {
          first = true;
          first_x = Input.mousePosition.x;
          time = 0;
          prev_scr_x = scr_x;
        }
        scr_x = prev_scr_x + first_x - Input.mousePosition.x;
        scr_speed = 0;
        time ++;
      } else {
        first = false;
        if (time > 0) {
          scr_speed = temp_x - Input.mousePosition.x;
          prev_scr_x = scr_x;
          time = 0;
        }
      }
      temp_x = Input.mousePosition.x;
    }
  }
  
  void FixedUpdate () {
		// While opening, count goes 30 to 0. Once end is set, it goes back to 30 and then start
		// turns false, which stops OnGUI drawing.
		if(start == false) return;

		if(end == true) {
			if(count < 30){
				count ++;
			}else{
				start = false;
			}
		}
		else if(count > 0) count --;
	}

	void OnGUI() {
    if (start == false) {
      return;
    }
    if (count <= 30) {
      if (custom) {
        GUI.skin = custom;
      }

      // Slide-in offset in integer maths. count 30 adds 30*30/4 = 225 pixels downward, and count 0
      // rests at Screen.height - 300.
      int y = Screen.height - 300 + count * count / 4;
      int add_x = (Screen.width) / 4;
      // Buttons are a quarter screen apart. With a 150-pixel button, offset puts the first
      // button's centre at one quarter of the width, before scrolling.
      int offset = Screen.width / 4 - 75;
      GUI.skin.button.normal.background = btn_voice;
      GUI.skin.button.hover.background = btn_voice_on;
      GUI.skin.button.active.background = null;

      
      if (GUI.Button(new Rect(-scr_x + offset, y, 150, 150), string.Empty)) {
        SaveData.playSe(audio);
        Common.gListType = Common.LIST_TYPE.LIST_TYPE_VOICE;
        LoadTransition.Load("list", 0.5f, SomeWhiteTexture, Color.white);
      }
      GUI.skin.button.normal.background = btn_award;
      GUI.skin.button.hover.background = btn_award_on;
      if (GUI.Button(new Rect(-scr_x + offset + add_x * 1, y, 150, 150), string.Empty)) {
        SaveData.playSe(audio);
        Common.gListType = Common.LIST_TYPE.LIST_TYPE_AWARD;
        LoadTransition.Load("list", 0.5f, SomeWhiteTexture, Color.white);
      }
      GUI.skin.button.normal.background = btn_present;
      GUI.skin.button.hover.background = btn_present_on;
      if (GUI.Button(new Rect(-scr_x + offset + add_x * 2, y, 150, 150), string.Empty)) {
        SaveData.playSe(audio);
        Common.gListType = Common.LIST_TYPE.LIST_TYPE_PRESENT;
        LoadTransition.Load("list", 0.5f, SomeWhiteTexture, Color.white);
      }
      GUI.skin.button.normal.background = btn_picture;
      GUI.skin.button.hover.background = btn_picture_on;
      if (GUI.Button(new Rect(-scr_x + offset + add_x * 3, y, 150, 150), string.Empty)) {
        SaveData.playSe(audio);
        Common.gListType = Common.LIST_TYPE.LIST_TYPE_PICTURE;
        LoadTransition.Load("list", 0.5f, SomeWhiteTexture, Color.white);
      }
      GUI.skin.button.normal.background = btn_prize;
      GUI.skin.button.hover.background = btn_prize_on;
      if (GUI.Button(new Rect(-scr_x + offset + add_x * 4, y, 150, 150), string.Empty)) {
        SaveData.playSe(audio);
        Common.gListType = Common.LIST_TYPE.LIST_TYPE_PRIZE;
        LoadTransition.Load("Sugoroku", 0.5f, SomeWhiteTexture, Color.white);
      }
      GUI.skin.button.normal.background = btn_ranking;
      GUI.skin.button.hover.background = btn_ranking_on;
      if (GUI.Button(new Rect(-scr_x + offset + add_x * 5, y, 150, 150), string.Empty)) {
        SaveData.playSe(audio);
        Common.gListType = Common.LIST_TYPE.LIST_TYPE_RANKING;
        LoadTransition.Load("list", 0.5f, SomeWhiteTexture, Color.white);
      }
      GUI.skin.button.normal.background = btn_custom;
      GUI.skin.button.hover.background = btn_custom_on;
      // While count is 10 or more, the custom button's hover image stays the normal one.
      if (count >= 10) {
        GUI.skin.button.hover.background = btn_custom;
      }
      if (GUI.Button(new Rect(-scr_x + offset + add_x * 6, y, 150, 150), string.Empty)) {
        SaveData.playSe(audio);
        Common.gListType = Common.LIST_TYPE.LIST_TYPE_CUSTOM;
        // 遷移
        LoadTransition.Load("list", 0.5f, SomeWhiteTexture, Color.white);
      }

      int pad = 10;
      // The left cursor shows its off image only at scroll 0. The right cursor shows its off image
      // only at the maximum scroll.
      if (scr_x == 0) {
        GUI.skin.label.normal.background = flip_cursor;
      } else {
        GUI.skin.label.normal.background = flip_cursor_on;
      }
      GUI.Label(new Rect(pad,  y, 100, 100), string.Empty);
      if (scr_x == scr_max_width) {
        GUI.skin.label.normal.background = cursor;
      } else {
        GUI.skin.label.normal.background = cursor_on;
      }
      GUI.Label(new Rect(Screen.width - 56 - pad,  y, 100, 100), string.Empty);
    }
    // Inertia: speed is multiplied by 0.95 on each OnGUI call until its magnitude is below 0.2,
    // then it is zeroed. OnGUI can run more than once per frame.
    if (Mathf.Abs(scr_speed) >= 0.2f) {
      scr_speed *= 0.95f;
    } else {
      scr_speed = 0;
    }
    scr_x += scr_speed;
    // Clamping keeps scr_x within 0..scr_max_width. The cursor checks rely on it reaching exactly
    // these ends.
    if (scr_x > scr_max_width) {
      scr_x = scr_max_width;
    }
    if (scr_x < 0) {
      scr_x = 0;
    }
	}

	public void OnDestroy() {
		// Sets the closing phase that FixedUpdate counts through.
		end = true;
	}
}
