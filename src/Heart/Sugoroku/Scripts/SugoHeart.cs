/*
 * Sets a colour on the heart's material in Start: red for the first two HeartType values and blue
 * for the rest. Update turns the heart every frame toward a point at the camera's x, ground height
 * 0 and z = -800.
 */
using UnityEngine;

/// <summary>
/// 双六用ハートクラス
/// </summary>
public class SugoHeart : Heart{
	
	/// ハートの種類
	public enum HeartType {
		NONE_TYPE1 = 0,
		NONE_TYPE2 = 1,
		NONE_TYPE3 = 2,
		NONE_TYPE4 = 3,
		NONE_TYPE5 = 4,

	}
	public HeartType m_Type;

	public Camera m_Camera;
	// Use this for initialization
	void Start () {
		switch (m_Type) {
		case HeartType.NONE_TYPE1 :
			this.renderer.material.SetColor ("_Color", Color.red);
			break;
		case HeartType.NONE_TYPE2 :
			this.renderer.material.SetColor ("_Color", Color.red);
			break;
		default :
			this.renderer.material.SetColor ("_Color", Color.blue);
			break;
		}
	}

	// Update is called once per frame
	void Update () {
		Vector3 vec = m_Camera.transform.position;

		vec.y = 0;
		vec.z = -800;
		this.transform.LookAt (vec);
	}
}
