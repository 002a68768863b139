/*
 * Draws Message as a label near the bottom of the screen on each GUI pass, switching to the
 * m_custom skin when it is set.
 */
using UnityEngine;

/// <summary>
/// 一言メッセージ
/// </summary>
public class MiniMessage : BaseBehaviour
{
	public GUISkin m_custom;

	public string Message { get; set; }

	void OnGUI()
	{
		// Nothing is drawn while Message is null or empty.
		if (string.IsNullOrEmpty(Message))
		{
			return;
		}
		if (m_custom)
		{
			GUI.skin = m_custom;
		}
		// Font size and the label rect go through BaseBehaviour's scaling helpers.
		GUI.skin.label.fontSize = FontSize(28);
		GUI.Label(new Rect(SetViewScale(40), Screen.height - SetViewScale(300), SetViewScale(640), SetViewScale(100)), Message);
	}
}
