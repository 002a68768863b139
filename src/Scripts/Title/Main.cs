using UnityEngine;

/// <summary>
/// Every lifecycle method is empty.
/// </summary>
public class Main : MonoBehaviour {
	
	// Use this for initialization
	public void Awake () {
	}
	
	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
}
