/*
 * Draws a tension indicator in OnGUI. A fixed base UILabel is drawn first, then an overlay whose
 * texture is m_TentionTex[Common.GetTentionType()]. The type is re-read on every GUI pass, so a
 * change shows up at once.
 */
using UnityEngine;

public class Tention : BaseBehaviour {
    public Texture m_Base;
    public Texture[] m_TentionTex;

    private int TentionType { get; set; }
    UILabel label;
    UILabel base_label;

    void Start() {
        TentionType = Common.GetTentionType();

        // Both coordinates use BaseScaleX; the overlay sits 15 and 10 scaled units up-left of the
        // base.
        float _x = 250 * BaseScaleX;
        float _y = 280 * BaseScaleX;

        label = new UILabel();
        // The tension type is used directly as an index, so m_TentionTex needs an entry for every
        // value Common.GetTentionType returns.
        label.Init(m_TentionTex[TentionType]);
        label.SetAnim(4, 0);
        label.X = _x - (SetViewScale(15, 1f));
        label.Y = _y - (SetViewScale(10, 1f));
        label.Center = true;

        base_label = new UILabel();
        base_label.Init(m_Base);
        base_label.SetAnim(4, 0);
        base_label.X = _x;
        base_label.Y = _y;
        base_label.Center = true;
    }

    void OnGUI() {
        base_label.Update();
        base_label.Draw();

        TentionType = Common.GetTentionType();
        label.SetTex(m_TentionTex[TentionType]);
        label.Update();
        label.Draw();
    }
}
