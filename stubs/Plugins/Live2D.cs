// Stand-in for the Live2D character renderer (LAppModel and live2d.Live2DModelUnity): nothing is drawn,
// it reports the motion and texture asked for.
using UnityEngine;

public class LAppModel : MonoBehaviour
{
	live2d.Live2DModelUnity m_model = new live2d.Live2DModelUnity();

	public void SetFunMotion(string name, int no)
	{
		Debug.Log("Live2D motion: fun " + name + " " + no);
	}

	public void startMotion(string name, int no, int priority)
	{
		Debug.Log("Live2D motion: " + name + " " + no + " (priority " + priority + ")");
	}

	public object getLive2DModel()
	{
		return m_model;
	}
}

namespace live2d
{
	public class Live2DModelUnity
	{
		public void setTexture(int no, Texture2D texture)
		{
			Debug.Log("Live2D texture " + no + ": " + (texture ? texture.name : "none"));
		}
	}
}
