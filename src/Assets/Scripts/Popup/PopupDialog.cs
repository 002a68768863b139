/*
 * Shows a confirmation window that slides up and fades in, then reports the player's answer to the
 * Scene component on m_parent. A caller builds a PopupDialogParam with a title, a value that is
 * passed back unchanged, and a selection mode. Init copies these into fields, and Start sizes the
 * window. Each Draw call moves the slide one step and runs DoMyWindow, which sets m_end once a
 * button is pressed.
 */
using UnityEngine;

public class PopupDialogParam : PopupParam
{
    public string Title { get; set; }
    public int Value { get; set; }
    public int Select { get; set; }

    public PopupDialogParam()
    {
    }

    public PopupDialogParam(string _title, int _value = 0, int _sel = 2)
    {
        this.Title = _title;
        this.Value = _value;
        this.Select = _sel;
    }

    public override void setValue()
    {
    }

    public override PopupParam getValue()
    {
        return this;
    }
}

public class PopupDialog : PopupBase {

    public GUISkin custom;
    public AudioSource voiceSound;
    private int m_value = 0;

    public Rect windowRect = new Rect((Screen.width / 2) - 300, (Screen.height / 2) - 150, 600, 300);

    private int anim_count = 30;

    private string m_title = string.Empty;
    private int m_sel = 2;

    private GameObject parent;

    public override void Start()
    {
        // The window is 600 by 460 scaled units, and its top sits 230 above the screen centre, so
        // the window is centred in both directions.
        windowRect.x = (Screen.width / 2) - SetViewScale(300);
        windowRect.y = (Screen.height / 2) - SetViewScale(230);
        windowRect.width = SetViewScale(600);
        windowRect.height = SetViewScale(460);

        anim_count = 20;
    }

    public override void Init( PopupParam _param = null)
    {
        PopupDialogParam param = (PopupDialogParam)_param.getValue();
        m_title = param.Title;
        m_value = param.Value;
        m_sel = param.Select;
    }

    public override void Exec()
    {
    }

    public override void Draw()
    {
        if (custom)
        {
            GUI.skin = custom;
        }
        
        if(anim_count>0){
            anim_count--;
        }
        // The window starts below its resting place by anim_count cubed: 20 gives 8000, 10 gives
        // 1000, and 0 leaves it centred.
        windowRect.y = (Screen.height / 2) - SetViewScale(230) + anim_count * anim_count * anim_count;

        // The fade uses the same countdown: 20 gives alpha 0, 10 gives 0.5 and 0 gives 1.
        float alpha = 1.0f - (anim_count / 20.0f);
        GUI.color = new Color(1f,1f,1f,alpha);
        GUI.skin.window.fontSize = FontSize(28f);

        windowRect = GUI.Window(0, windowRect, DoMyWindow, m_title);

        GUI.color = new Color(1.0f,1.0f,1.0f,1.0f);

    }

    void DoMyWindow(int windowID)
    {
        bool endflag = false;
        Scene sc = m_parent.GetComponent<Scene>();

        string strBtnYes = "Yes";
        string strBtnNo = "No";
        if (Common.GetLanguage().Equals("Japanese"))
        {
            strBtnYes = "はい";
            strBtnNo = "いいえ";
        }

        // When m_sel is below 2, only Yes is drawn, and pressing it closes the window without
        // calling selectDialog. When m_sel is exactly 1, that button moves down by 60 scaled
        // units.
        int btn_ofs = 0;
        if (m_sel == 1)
            btn_ofs = 60;

        if (GUI.Button(new Rect(SetViewScale(20), SetViewScale(190 + btn_ofs), SetViewScale(560), SetViewScale(120)), strBtnYes))
        {
            endflag = true;

            // Yes reports answer 1 and No reports 0, each sent with the title and the caller's
            // value.
            if(m_sel>=2)
                sc.selectDialog(m_title, 1, m_value);
        }

        if (m_sel >= 2)
        {
            if (GUI.Button(new Rect(SetViewScale(20), SetViewScale(330), SetViewScale(560), SetViewScale(120)), strBtnNo))
            {
                sc.selectDialog(m_title, 0, m_value);

                endflag = true;
            }
        }

        if (endflag)
        {
             m_end = true;
        }
    }

}
