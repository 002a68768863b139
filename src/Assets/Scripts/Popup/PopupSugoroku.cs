/*
 * Shows one sugoroku award: its title, how to earn it, the reward item, and buttons that depend on
 * whether the award is owned or its release condition is met. Init copies a PopupSugorokuParam and
 * looks up the item's name and comment. Start computes the percentage of voice lines played, which
 * the voice condition uses. Draw zooms the window in, and myWindow sets m_select from the buttons.
 * Exec then acts on m_select: choosing 1 equips the award, grants or re-grants its item, marks it
 * owned and refreshes MainSugoroku, and any positive choice ends the popup.
 */
using UnityEngine;

public class PopupSugorokuParam : PopupParam
{
    public int Award { get; set; }
    public string Title { get; set; }
    public string Howto { get; set; }
    public string ItemType { get; set; }
    public int ItemId { get; set; }
    public string ReleaseType { get; set; }
    public int ReleaseValue { get; set; }

    /// <summary>
    /// With the defaults, release_type is empty and release_value is -1; checkRelease returns false
    /// because no case matches an empty type.
    /// </summary>
    public PopupSugorokuParam(
        int _award = 0,
        string _title = "",
        string _howto = "",
        string item_type = "",
        int item_id = 0,
        string release_type = "",
        int release_value = -1
        
        )
    {
        this.Title = _title;
        this.Howto = _howto;
        this.ItemType = item_type;
        this.ItemId = item_id;
        this.ReleaseType = release_type;
        this.ReleaseValue = release_value;

        this.Award = _award;
    }

    public override PopupParam getValue()
    {
        return this;
    }

    public override void setValue()
    {
    }
}

public class PopupSugoroku : PopupBase
{
    string m_title = string.Empty;
    string m_howto = string.Empty;
    string m_item_name = string.Empty;
    string m_item_comment = string.Empty;
    string m_item_type = string.Empty;
    string m_release_type = string.Empty;

    public GUISkin m_custom;
    public GUISkin m_sns;

    public Texture[] m_icons;
    public Texture m_base;
    public Texture m_plate;

    private int m_VoicePer;

    public int m_anim_count;
    int m_item_id;
    int m_award_id;
    int m_release_value;
    int m_select;

    public TextAsset textListA;
    public TextAsset textListB;
    public TextAsset textListC;

    GameObject parent;



    /// <summary>
    /// These fields are static, so the scaled sizes written by Init are shared by every
    /// PopupSugoroku. Draw multiplies them by the zoom Scale.
    /// </summary>
    static float WIN_W = 670.0f;
    static float WIN_H = 607.0f;

    private float Scale { get; set; }

    public override void Init(PopupParam _param)
    {
        // Init must run before Draw, otherwise the window uses the unscaled 670 by 607 defaults.
        WIN_W = SetViewScale(670);
        WIN_H = SetViewScale(607);

        m_custom.label.fontSize = FontSize(28f);
        
        PopupSugorokuParam param = (PopupSugorokuParam)_param.getValue();
        m_title = param.Title;
        m_howto = param.Howto;
        m_item_id = param.ItemId;

        m_item_type = param.ItemType;
        // myWindow chooses the icon from this localized name.
        m_item_name = Common.GetItemName(param.ItemType, param.ItemId);
        m_item_comment = Common.GetItemInfo(param.ItemType, param.ItemId);
        
        m_award_id = param.Award;
        m_release_type = param.ReleaseType;
        m_release_value = param.ReleaseValue;
    }

    public override void Start()
    {
        parent = GameObject.Find("Main Camera");
        m_anim_count = 0;

        //ボイス総再生状況の計算
        int played = 0, all = 0;
        
        //A
        int i = 0;
        // Blank lines are skipped without advancing i. So i is the position among the non-empty
        // lines, and that is the index passed to SaveData.GetMessageA.
        string[] lineData = textListA.text.Split('\n');

        foreach (string line in lineData)
        {
            if (line.Equals(string.Empty))
            {
                continue;
            }
            if (SaveData.GetMessageA(i))
                played++;
            i++;
        }
        all += i;

        //B
        i = 0;
        lineData = textListB.text.Split('\n');

        foreach (string line in lineData)
        {
            if (line.Equals(string.Empty))
            {
                continue;
            }
            if (SaveData.GetMessageB(i))
                played++;
            i++;
        }
        all+= i;

        //C
        i = 0;
        lineData = textListC.text.Split('\n');

        foreach (string line in lineData)
        {
            if (line.Equals(string.Empty))
            {
                continue;
            }
            if (SaveData.GetMessageC(i))
                played++;
            i++;
        }
        // all is the count of non-empty lines across the three lists. The percentage is
        // played*100/all with integer division, so 30 of 120 gives 25 and 1 of 3 gives 33.
        all += i;

        //割合計算
        m_VoicePer = (played * 100) / all;

        Debug.Log("Voice:" + m_VoicePer + ":" + played + " all:" + all);
    }

    /// <summary>
    /// Compares the saved statistic named by _type with _value and returns true when it is at least
    /// _value. The voice case uses m_VoicePer from Start, and unknown types return false.
    /// </summary>
    public bool checkRelease(string _type,int _value)
    {
        switch (_type)
        {
            case "login":
                if (SaveData.LoginCount >= _value) 
                    return true;
                break;
            case "point":
                if (SaveData.KP >= _value)
                    return true;
                break;
            case "combo":
                if (SaveData.COMBO >= _value)
                    return true;
                break;
            case "sleep":
                if (SaveData.SleepTimeAll >= _value)
                    return true;
                break;
            case "twitter":
                if (SaveData.SNSCount >= _value)
                    return true;
                break;
            case "voice":
                if (m_VoicePer >= _value)
                    return true;
                break;
        }

        return false;
    }

    private void myWindow(int _id)
    {
        float w = WIN_W * Scale;
        float h = WIN_H * Scale;

        GUI.skin = m_custom;
        GUI.color = new Color(1f, 1f, 1f, 1);
        
        float scale = 1f*BaseScaleX;

        // Default icon for items that are neither the happy point nor the cake.
        Texture icon_tex = m_icons[0];

        // The icon is picked by comparing the localized item name, so each language needs its own
        // literals.
        if (Common.GetLanguage().Equals("Japanese"))
        {
            if (m_item_name == "ハッピーポイント")
            {
                icon_tex = m_icons[3];
            }
            else  if (m_item_name == "ケーキ")
            {
                icon_tex = m_icons[2];
            }
        }
        else
        {
            if (m_item_name == "HappyPoint")
            {
                icon_tex = m_icons[3];
            }
            else if (m_item_name == "Cake")
            {
                icon_tex = m_icons[2];
            }
        }

        drawTexture( SetViewScale(0), 0, m_base, scale);
        drawTexture( SetViewScale(0),SetViewScale(300), m_plate, scale);

        drawTexture(SetViewScale(50), SetViewScale(300), icon_tex, scale);

        GUI.skin.label.fontSize = FontSize(28f);

        GUI.skin.label.alignment = TextAnchor.UpperCenter;
        GUI.Label(new Rect(0, h * 0.02f, w, h), m_title);
        GUI.Label(new Rect(0, h * 0.23f, w, h), m_howto);

        GUI.skin.label.alignment = TextAnchor.UpperLeft;
        GUI.Label(new Rect(w * 0.3f, h * 0.51f, w, h), m_item_name);
        // The comment label wraps at a fixed width. Resetting it to 0 afterwards matters because
        // later labels use the same skin.
        GUI.skin.label.fixedWidth = SetViewScale(430);
        GUI.Label(new Rect(w * 0.3f, h * 0.6f, w, h), m_item_comment);
        GUI.skin.label.fixedWidth = 0;

        GUI.skin.button.fontSize = FontSize(28f);

        string strBtnTitleChange = "Change Award";
        string strBtnCancel = "Cancel";
        string strBtnRelease = "Get!";
        string strBtnLock = "Locked";

        if (Common.GetLanguage().Equals("Japanese"))
        {
            strBtnTitleChange = "称号変更";
            strBtnCancel = "やめる";
            strBtnRelease = "ゲット！";
            strBtnLock = "未達成";
        }

        // An owned award offers Change Award (1) or Cancel (2). An unowned award offers Get! (1)
        // when its condition is met, or Locked (2), which only closes the popup.
        if (SaveData.GetAwardList(m_award_id))
        {
            if (GUI.Button(new Rect(SetViewScale(100), SetViewScale(510), SetViewScale(200), SetViewScale(60)), strBtnTitleChange))
            {
                m_select = 1;
            }

            if (GUI.Button(new Rect(SetViewScale(360), SetViewScale(510), SetViewScale(200), SetViewScale(60)), strBtnCancel))
            {
                m_select = 2;
            }
        }
        else
        {
            //解放条件をチェックして、メッセージ設定
            if (checkRelease(m_release_type, m_release_value))
            {
                if (GUI.Button(new Rect(SetViewScale(50), SetViewScale(510), SetViewScale(580), SetViewScale(60)), strBtnRelease))
                {
                    m_select = 1;
                }
            }
            else
            {
                if (GUI.Button(new Rect(SetViewScale(50), SetViewScale(510), SetViewScale(580), SetViewScale(60)), strBtnLock))
                {
                    m_select = 2;
                }
            }
        }

        // The SNS skin styles the empty-text button at the top left. It posts the currently saved
        // AwardText, not this popup's title.
        GUI.skin = m_sns;

        if (GUI.Button(new Rect(SetViewScale(0), SetViewScale(10), SetViewScale(100), SetViewScale(100)), ""))
        {
            if (Common.GetLanguage().Equals("Japanese"))
            {
                twitter("称号「" + SaveData.AwardText + "」になりました！");
            }
            else
            {
                twitter("Award [" + SaveData.AwardText + "] Get!");
            }
        }
    }

    public override void Draw()
    {
        GUI.skin = m_custom;

        // Zoom-in: count 5 gives 0.25, and from count 10 on the window is full size and centred on
        // screen.
        Scale = m_anim_count*m_anim_count / 100.0f;
        if (Scale > 1.0f)
        {
            Scale = 1.0f;
        }

        if (m_anim_count < 100)
        {
            m_anim_count++;
        }

        if (m_custom)
        {
            GUI.skin = m_custom;
        }

        float w = WIN_W * Scale;
        float h = WIN_H * Scale;

        GUI.Window(0, new Rect(Screen.width / 2 - w / 2, Screen.height / 2 - h / 2, w, h), myWindow, "");

    }

    public override void Exec()
    {
        TapOn();

        if (m_select > 0)
        {
            if (m_select == 1)
            {
                // Selecting 1 always equips this award, whether it was just earned or already
                // owned.
                SaveData.Award = m_award_id;

                // Ownership is checked before the SetAwardList call below. In the reverse order,
                // every first-time claim would take the already-owned branch and skip the item
                // popup.
                if (!SaveData.GetAwardList(m_award_id))
                {
                    Scene sc = parent.GetComponent<Scene>();
                    // The item-get popup grants one unit in its Init, so new awards give no item
                    // here.
                    sc.createPopup(2, new PopupItemGetParam(m_item_name, m_item_comment, m_item_type, "" + 1, m_item_id));
                }
                else
                {
                    Debug.Log("すでにもってる:" + m_item_type + ":" + m_item_id);

                    // When the award is already owned, only dress items are granted again; other
                    // types get nothing.
                    if (m_item_type == "dress")
                    {
                        Common.ReceivePresent(m_item_type, m_item_id, 1);
                    }
                }

                SaveData.SetAwardList(m_award_id);
                
                GameObject mainCamera = GameObject.Find("Main Camera");
                if (mainCamera)
                {
                    //キャラクター取得後変更
                    MainSugoroku main = mainCamera.GetComponent<MainSugoroku>();
                    if (main)
                    {
                        // Lets MainSugoroku pick up the changed award through CharacterSet and
                        // Refresh.
                        main.CharacterSet();
                        main.Refresh();
                    }
                }
            }

            // Both 1 and 2 close the popup; 0 keeps it open.
            m_end = true;
        }

    }

}
