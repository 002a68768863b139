/*
 * One judgement sprite, drawn centred at its point by DrawGUI; it grows and fades over 20 calls,
 * then sets end.
 */
using UnityEngine;

/// <summary>
/// 判定 (great/good/miss) の表示
/// 少しの間ふくらみながら消え、終わったらendがtrue
/// </summary>
public class Result
{
	private const int ANIM_COUNT = 20;

	private Texture m_tex;
	private float m_x;
	private float m_y;
	private int m_count = 0;

	public bool end = false;

	public Result(Texture _tex, float _x, float _y)
	{
		m_tex = _tex;
		m_x = _x;
		m_y = _y;
	}

	public void DrawGUI()
	{
		// Scale grows by 2% per call relative to a 720-wide screen, e.g. call 10 on a 1440-wide
		// screen gives 1.2 × 2 = 2.4.
		float scale = (1.0f + m_count * 0.02f) * Screen.width / 720f;
		float w = m_tex.width * scale;
		float h = m_tex.height * scale;

		// Alpha drops by 1/20 per call, and GUI.color is reset afterwards so later drawing is not
		// faded.
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f - (float)m_count / ANIM_COUNT);
		GUI.DrawTexture(new Rect(m_x - w / 2, m_y - h / 2, w, h), m_tex);
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

		m_count++;
		if (m_count >= ANIM_COUNT)
		{
			end = true;
		}
	}
}
