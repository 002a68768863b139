/*
 * Pulses a GUITexture banner while SaveData.LoveChance is positive and deactivates the object once
 * it is zero or less.
 */
using UnityEngine;

public class LoveChance : MonoBehaviour {
	
	private GameObject text;		

	private int scale_count;

	// Use this for initialization
	void Start () {
		text = GameObject.Find ("lovechance");
		scale_count = 0;
		if (SaveData.LoveChance <= 0) {
			gameObject.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (SaveData.LoveChance <= 0) {
			gameObject.SetActive (false);
		} else {
			Rect px=guiTexture.pixelInset;
			scale_count++;
			if(scale_count>3600){
				scale_count = 0;
			}
			// The sine plus 3.14 ranges from 2.14 to 4.14, so the scale swings between about 1.14
			// and 1.28 of the 300×50 banner.
			float dw=(Mathf.Sin ((float)scale_count/10)+3.14f);
			float scale = 1 + dw / 15;
			px.width = 300*scale;
			px.height = 50*scale;
				px.x =-px.width / 2;
				px.y = Screen.height / 2 - px.height-30;
			
			px.width = 300*scale;
			px.height = 50*scale;
			guiTexture.pixelInset=px;
		}
	}
	
}
