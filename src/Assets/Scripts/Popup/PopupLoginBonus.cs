/*
 * Shows a 4 by 4 grid of sixteen login bonuses and lets the player claim one unclaimed cell. Start
 * loads each cell's item and claimed flag through SetData, then lays out the icons, adding a "get"
 * overlay on claimed cells. Exec opens a confirmation dialog through the Scene when an unclaimed
 * cell is tapped. Once the Scene's Select becomes 1, Exec saves the chosen index and ends the
 * popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupLoginBonus : PopupBase
{
    string m_title = string.Empty;

    public GUISkin m_custom;

    public Texture m_base_tex;
    public Texture[] m_icon_tex;
    public Texture m_cover_tex;
    public Texture m_get_tex;

    public UILabel m_Base;
    /// <summary>
    /// Start fills every m_Icon entry. An m_IconGet entry stays null for an unclaimed cell, and
    /// that null is what makes the cell tappable in Exec.
    /// </summary>
    public UILabel[] m_Icon = new UILabel[16];
    public UILabel[] m_IconGet = new UILabel[16];
    public int m_select_index;
    private struct LoginBonusItem
    {
        public string icon_type;
        public int value;
        public bool cover;

        public void setValue(string _icon_type, int _value, bool _cover)
        {
            icon_type = _icon_type;
            value = _value;
            cover = _cover;
        }
    }

    GameObject parent;
    int wait = 0;
    ArrayList m_bonuslist;

    public void SetData(IList _param)
    {
        // The argument is not read; all sixteen entries come from Common.GetLoginBonus and
        // SaveData.GetLogin by index.
        m_bonuslist = new ArrayList();

        for (int i = 0; i < 16; i++)
        {
            LoginBonusItem tmp;
            tmp = new LoginBonusItem();

            bool cover = SaveData.GetLogin(i);

            IDictionary dic = Common.GetLoginBonus(i);
            // Concatenating with an empty string turns the stored object into text, so int.Parse
            // can read it.
            string value = "" + dic["item_value"];

            tmp.setValue((string)dic["item_type"], int.Parse(value), cover);

            m_bonuslist.Add(tmp);
        }
    }

    /// <summary>
    /// Returns an index into m_icon_tex; unknown types share slot 0 with point.
    /// </summary>
    private int GetIconFromType(string _type)
    {
        switch (_type)
        {
            case "cake":
                return 1;
            case "point":
                return 0;
            case "dress":
                return 2;
        }

        return 0;
    }


    public override void Start()
    {
        parent = GameObject.Find("Main Camera");

        m_Base = new UILabel();
        m_Base.Init(m_base_tex);
        m_Base.X = SetViewScale(30);
        m_Base.Y = SetViewScale(90);
        m_Base.SetAnim(1);

        m_title = "今月のログインボーナス";


        this.SetData(Common.LoginBonusList);

        float x = Screen.width / 2 - m_base_tex.width / 2;
        float y = m_Base.Y + SetViewScale(210);

        float w = m_base_tex.width / 2;
        float h = SetViewScale(m_icon_tex[0].width * 4 + 15);

        // The base-width terms cancel, so x becomes Screen.width/2 minus h/2 and the grid of width
        // h is centred horizontally.
        x += w - h / 2;

        for (int i = 0; i < m_Icon.Length; i++)
        {
            m_Icon[i] = new UILabel();

            LoginBonusItem tmp = (LoginBonusItem)m_bonuslist[i];
            
            // A cover flag of true means the cell is already claimed; it gets its item icon plus
            // the "get" overlay.
            if (!tmp.cover)
            {
                m_Icon[i].Init(m_cover_tex);
            }
            else
            {
                m_Icon[i].Init(m_icon_tex[GetIconFromType(tmp.icon_type)]);

                m_IconGet[i] = new UILabel();
                m_IconGet[i].Init(m_get_tex);
                m_IconGet[i].Show = true;
            }

            // Cell i sits in column i%4 and row i/4, so i=6 is column 2, row 1. The step uses the
            // size of that item type's icon, even when the cover texture is shown.
            m_Icon[i].X = x + SetViewScale((i % 4) * m_icon_tex[GetIconFromType(tmp.icon_type)].width + 5);
            m_Icon[i].Y = y + SetViewScale((i / 4) * m_icon_tex[GetIconFromType(tmp.icon_type)].height + 5);

            if (m_IconGet[i] != null)
            {
                m_IconGet[i].X = m_Icon[i].X;
                m_IconGet[i].Y = m_Icon[i].Y;
                m_IconGet[i].SetAnim(1);
            }


            m_Icon[i].SetAnim(1);
            
        }
        
    }

    public override void Draw()
    {
        GUI.skin = m_custom;

        m_Base.Update();
        m_Base.Draw();

        GUI.skin.label.fontSize = FontSize(28f);
        GUI.skin.label.normal.textColor = Color.white;
        
        m_Base.drawString(m_Base.GetX() + SetViewScale(110), m_Base.GetY() + SetViewScale(108), m_title);


        int i = 0;
        foreach (UILabel icon in m_Icon)
        {
            icon.Update();
            icon.Draw();
            i++;
        }

        // Overlays are drawn after all the icons so they appear on top.
        foreach (UILabel icon in m_IconGet)
        {
            if (icon != null)
            {
                icon.Update();
                icon.Draw();
            }
        }
    }

    public override void Exec()
    {
        // The 10-frame wait set after a tap keeps the same touch from being handled again while
        // the dialog opens.
        if (wait > 0)
        {
            wait--;
            return;
        }
        
        TapOn();

        //選択してからOK判定
        Scene sc = parent.GetComponent<Scene>();
        // Any other Select value leaves the popup open, and taps are handled again.
        if (sc.Select == 1)
        {
            m_end = true;
            sc.Select = -1;
            Debug.Log("LOGOLOG:" + m_select_index);
            SaveData.SetLogin(m_select_index);
            m_select_index = -1;
        }
        else
        {
            //選択
            if (m_tap_on_frame)
            {
                int i = 0;
                foreach (UILabel icon in m_Icon)
                {
                    if (m_IconGet[i] == null && icon.HitCheck(m_tap_pos, m_tap_on_frame)){

                        sc.createPopup(1, new PopupDialogParam("これでいいですか？", 0, 2));
                        wait = 10;
                        // Clearing the flag means HitCheck receives false for the remaining cells
                        // in this loop.
                        m_tap_on_frame = false;
                        m_select_index = i;

                    }

                    i++;
                }
            }
        }
    }

}
