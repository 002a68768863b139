// Stand-in for the native phone dialog plugin: it reports the message and answers the callback
// as its one button would.
using System;
using UnityEngine;

public class DialogManager
{
	static DialogManager s_instance = new DialogManager();
	string m_close = "Close";

	public static DialogManager Instance { get { return s_instance; } }

	public void SetLabel(string decide, string cancel, string close)
	{
		m_close = close;
	}

	public void ShowSubmitDialog(string message, Action<bool> del)
	{
		Debug.Log("Dialog: " + message + " [" + m_close + "]");
		del(true);
	}
}
