/*
 * Caps the app at 20 frames per second when the object wakes. Start and EndScreen have empty
 * bodies.
 */
using UnityEngine;
using System.Collections;

public class Transition : MonoBehaviour {
	public GameObject[] gameStarters;
	public ShootHearts shootHearts;
	// Use this for initialization
	public void Awake () {
	
		Application.targetFrameRate = 20;
	}
	
	public void Start() {
	}
	
	
	
	IEnumerator wait (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
	}
	
	
	
	public void EndScreen() {
	}
}
