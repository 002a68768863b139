using UnityEngine;
using System.Collections;

/// <summary>
/// A self-destroying object: fades to the image, loads the level, fades back in, then removes
/// itself.
/// </summary>
public class LoadTransition : MonoBehaviour {
	public string levelIndexOrName = "0";
	public bool isIndex = true; // only used when script is instantiated manually
	public float fadeOutSeconds=1f;
	public float fadeInSeconds=1f;
	public int guiDepth = -10;
	public Texture image;
	public Color imageOpaqueColor = Color.white;
	public Color imageClearColor = new Color(1,1,1,0);

	private float percentFadeInOrOut;
	private bool fadingIn; // else fading out

	// 0 - completely transparent (ie, the game screen behind)
	// 1 - completely opaque (ie, fade texture)
	private float showingPercent
	{
		get
		{ 
			// Fade-out runs opacity from 0 to 1; fade-in runs it from 1 to 0.
			return fadingIn
				? 1-this.percentFadeInOrOut //scene will already be drawn behind this
					: this.percentFadeInOrOut;
		}
	}
	
	private IEnumerator Fade(bool fade_in, float seconds)
	{
		fadingIn = fade_in;
		percentFadeInOrOut = 0;
		// Real time is used, so fades still advance when Time.timeScale is 0. The first yield
		// comes before measuring, so every fade lasts at least one frame.
		float startTimestamp = Time.realtimeSinceStartup;
		while (percentFadeInOrOut<1)
		{
			yield return null;

			float secFromStart = Time.realtimeSinceStartup-startTimestamp;
			percentFadeInOrOut = Mathf.Min(secFromStart/seconds, 1);
		}
	}
	
	IEnumerator Start()
	{
		// This also keeps the object alive through LoadLevel, so the fade-in can run in the new
		// scene.
		DontDestroyOnLoad (gameObject); // so OnGUI calls don't get rendered late, causing a flicker

		yield return StartCoroutine(Fade(false, fadeOutSeconds)); // fade out current scene
		yield return new WaitForEndOfFrame();
		
		yield return null; // a bit of time for start() elsewost

		// In index mode, levelIndexOrName must parse as an integer, or int.Parse throws
		// FormatException.
		if (isIndex)
			Application.LoadLevel(int.Parse(levelIndexOrName)); // next scene, but do not show yet since faded out
		else
			Application.LoadLevel(levelIndexOrName);
			
		// Two frames pass after the load before the fade-in starts.
		yield return null;
		yield return null;
		yield return StartCoroutine(Fade(true,fadeInSeconds)); // fade in new scene
		
		yield return null;

		// Runs only after the fade-in reaches 1.
		Destroy (gameObject); // self delete
	}
	
	void OnGUI()
	{
		// A lower depth draws later, on top; -10 is above the default of 0.
		GUI.depth = guiDepth; // draw over existing scene
		 
		if (image != null)
		{
			GUI.color = Color.Lerp(imageClearColor, imageOpaqueColor, showingPercent);
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), image);
		}
	}
	
	/// <summary>
	/// Instantiates loadTransition and sets defaults
	/// </summary>
	static private LoadTransition InstantiateManually(float secondsFade, Texture image, Color color)
	{
        GameObject newObj = new GameObject("loadTransition", typeof(LoadTransition));
        LoadTransition newLoadTransition = newObj.GetComponent<LoadTransition>();
        newLoadTransition.fadeInSeconds = secondsFade;
        newLoadTransition.fadeOutSeconds = secondsFade;
		
		// A null image leaves nothing to draw, but the load and its timing still go ahead.
		if (image != null)
        	newLoadTransition.image = image;
		newLoadTransition.imageOpaqueColor = color;
		newLoadTransition.imageClearColor = color;
		
		// Only the RGB of the passed colour is kept; alpha is forced to 1 when opaque and 0 when
		// clear.
		newLoadTransition.imageOpaqueColor.a = 1;
		newLoadTransition.imageClearColor.a = 0;
		
		return newLoadTransition;
	}
	
	static public LoadTransition Load(string levelName, float secondsFade, Texture image, Color color)
	{
		LoadTransition newLoadTransition = LoadTransition.InstantiateManually(secondsFade, image, color);
        // Set parameters manually instead of calling Instantiate to control when Start is called.
        newLoadTransition.isIndex = false;
        newLoadTransition.levelIndexOrName = levelName;
        return newLoadTransition;
    }
	
	static public LoadTransition Load(int levelIndex, float secondsFade, Texture image, Color color)
	{
		LoadTransition newLoadTransition = LoadTransition.InstantiateManually(secondsFade, image, color);
        // Set parameters manually instead of calling Instantiate to control when Start is called.
        newLoadTransition.isIndex = true;
        newLoadTransition.levelIndexOrName = levelIndex.ToString();
        return newLoadTransition;
    }
	
	private IEnumerator WaitUntilFinishedProc()
	{
		// Finished means the fade-in has reached 1. Waiting continues through the whole fade-out
		// and the load.
		while (!fadingIn || percentFadeInOrOut < 1)
		{
			yield return null;
		}
	}
	
	public YieldInstruction WaitUntilFinished()
	{
		// The coroutine runs on this component, so it ends when the object is destroyed.
		return StartCoroutine(WaitUntilFinishedProc());
	}

	static public LoadTransition InstantiateWithLevel(LoadTransition prefab, string levelName)
	{
		LoadTransition newLoadTransition = (LoadTransition)Instantiate(prefab);
        // Set parameters manually instead of calling Instantiate to control when Start is called.
        newLoadTransition.isIndex = false;
        newLoadTransition.levelIndexOrName = levelName;
        return newLoadTransition;
    }
	
	static public LoadTransition InstantiateWithLevel(LoadTransition prefab, int levelIndex)
	{
		LoadTransition newLoadTransition = (LoadTransition)Instantiate(prefab);
        // Set parameters manually instead of calling Instantiate to control when Start is called.
        newLoadTransition.isIndex = true;
        newLoadTransition.levelIndexOrName = levelIndex.ToString();
        return newLoadTransition;
    }
}
