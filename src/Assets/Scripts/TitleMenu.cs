/*
 * Plays the scene's BGM and, each physics step, raises two objects found by name. The first rises
 * ten times faster than the second, and each wraps back to y = -2.1 after passing y = 2.
 */
using UnityEngine;
using MiniJSON;

public class TitleMenu : MonoBehaviour {

	private GameObject scroll_a;
	private GameObject scroll_b;

	/// 初期化.
	void Start () {
		SaveData.playBGM (audio);
		scroll_a = GameObject.Find ("scrolla");
		scroll_b = GameObject.Find ("scrollb");
	}

	void FixedUpdate () {
		if( scroll_a ){
			Transform sa= scroll_a.transform;
			sa.position += new Vector3 ( 0,0.01f,0);
			if( sa.position.y > 2.0f){
				sa.position = new Vector3 ( 0.5f ,-2.1f, 10);
			}
		}
		if( scroll_b ){
			Transform sb= scroll_b.transform;
			sb.position += new Vector3 ( 0,0.001f,0);
			if( sb.position.y > 2.0f){
				sb.position = new Vector3 ( 0.5f ,-2.1f, 10);
			}
		}
	}
}
