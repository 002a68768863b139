using UnityEngine;

public class ListCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// SaveData.BGM is treated as a percentage, so 100 maps to a volume of 1.0.
		gameObject.audio.volume = ((float)SaveData.BGM)/100;
		SaveData.playBGM(gameObject.audio);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
