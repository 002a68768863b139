/*
 * Shows an animated reward window for one item and grants the item as soon as Init runs. Init
 * picks the icon texture and calls Common.ReceivePresent. Draw grows the window to full size over
 * ten frames while m_anim_count counts up to 100. myWindow draws a fading, expanding copy of the
 * icon behind a fixed one, then the title and comment. Exec closes the popup on a tap once the
 * count passes 80, and notifies the Scene on the Main Camera.
 */
using UnityEngine;

public class PopupItemGetParam : PopupParam
{
    public string ItemType { get; set; }
    public string ItemValue { get; set; }
    public int ItemId { get; set; }
    public string Title { get; set; }
    public string Comment { get; set; }

    public PopupItemGetParam()
    {
    }

    public PopupItemGetParam(string _title, string _comment, string _item_type, string _value, int _id)
    {
        this.Title = _title;
        this.Comment = _comment;
        this.ItemType = _item_type;
        this.ItemValue = _value;
        this.ItemId = _id;
    }

    public override void setValue()
    {
    }

    public override PopupParam getValue()
    {
        return this;
    }
}

public class PopupItemGet : PopupBase {

    string m_title = string.Empty;
    string m_comment = string.Empty;
    public GUISkin m_custom;
    public Texture m_icon;
    public Texture m_scale_icon;
    public Texture m_base;
        
    public int m_anim_count;

    GameObject parent;

    static float WIN_W = 720.0f;
    static float WIN_H = 540.0f;

    private float Scale { get; set; }

    public override void Init(PopupParam _param=null)
    {
        if (_param != null)
        {
            PopupItemGetParam param = (PopupItemGetParam)_param.getValue();
            m_icon = GetTextureItemIcon(param.ItemType);

            // The amount arrives as a string and is parsed here, so a non-numeric ItemValue throws
            // before the title and comment are stored.
            Common.ReceivePresent(param.ItemType, param.ItemId, int.Parse(param.ItemValue));
            m_title = param.Title;
            m_comment = param.Comment;
        }
    }

    private Texture GetTextureItemIcon(string _type)
    {
        // Any type other than dress, point or cake falls back to this texture under Login/.
        string path = "scratch_off";

        switch (_type)
        {
            case "dress": path="scratch_on_ihuku";break;
            case "point": path="scratch_on_point";break;
            case "cake": path="scratch_on_okashi";break;
                
        }

        return (Texture)Resources.Load("Login/"+path);
    }

    public override void Start()
    {
        parent = GameObject.Find("Main Camera");
        Application.targetFrameRate = 30;
        m_anim_count = 0;
    }

    private void myWindow(int _id)
    {
        float w = WIN_W * Scale;
        float h = WIN_H * Scale;

        // Alpha falls with the square of the count: 0 gives 1, 50 gives 0.75 and 100 gives 0.
        float alpha = (10000 - (m_anim_count * m_anim_count)) / 10000.0f;
        
        GUI.color = new Color(1f, 1f, 1f, alpha);

        float movek = ( m_anim_count * m_anim_count )*0.0002f;
        // At count 50, movek is 0.5 and k is 1.75, which halves to 0.875. At count 100, movek is 2
        // and k peaks at 4, which halves to 2. The copy therefore grows to twice its size while it
        // fades.
        float k = 4*movek - movek*movek;
                
        k*=0.5f;
       
        drawCenterTexture(w / 2.0f,h / 2.0f-65,m_icon,k);
        GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        GUI.Label(new Rect(w / 2.0f - m_icon.width * Scale / 2, h / 2 - m_icon.height / 2 * Scale-65, m_icon.width * Scale, m_icon.height * Scale), m_icon);
        
        GUI.skin.label.alignment = TextAnchor.UpperCenter;

        GUI.skin.label.fontSize = 28;
        GUI.Label(new Rect(0, h * 0.59f, w, h), m_title);
        GUI.Label(new Rect(0, h * 0.69f, w, h), m_comment);
        
    }

    public override void Draw()
    {
        GUI.skin = m_custom;
        SetViewScale();

        // Zoom-in scale: count 5 gives 0.25, and any count of 10 or more is clamped to 1.
        Scale = m_anim_count * m_anim_count / 100.0f;
        if (Scale >1.0f)
        {
            Scale = 1.0f;
        }

        if (m_anim_count < 100)
        {
            m_anim_count++;
        }

        float w = WIN_W*Scale;
        float h = WIN_H * Scale;
        
        // The window centre is fixed at (360, 640) and does not depend on the screen size.
        GUI.Window(0, new Rect(360-w / 2, 640-h / 2, w, h), myWindow, m_base);
    }

    public override void Exec()
    {
        TapOn();
        
        // Taps are ignored until the count passes 80, so an early tap cannot skip the
        // grow-and-fade animation.
        if (m_tap_on_frame && m_anim_count>80)
        {
            Scene sc = parent.GetComponent<Scene>();
            sc.selectItemPopup();
            m_end = true;
        }
    }
}
