/*
 * Bottom menu bar: loads a background texture at start and draws a 100-pixel box across the screen
 * bottom; its in and out hooks do nothing.
 */
using UnityEngine;

public class MenuInfo : AssemblyCSharp.Menu {
	public GameObject menuText;
	public bool off = false;
	[HideInInspector] public Texture SomeWhiteTexture;
	public GUISkin custom;

	// Use this for initialization
	public override void Start ()
	{
		base.Start();
		SomeWhiteTexture = Resources.Load("back_menu1") as Texture;

		off = false;
	}


	public override void OnGUI ()
	{
		if( custom )
		{
			GUI.skin = custom;
		}
		// Depth 20 places this box behind GUI drawn with lower depth values.
		GUI.depth = 20;
		GUI.Box( new Rect(0,Screen.height - 100,Screen.width,100),string.Empty);
	}


	public override void Update ()
	{
		base.Update();
	}
	/// <summary>
	/// UpdateIn this instance.
	/// </summary>
	public override void UpdateIn ()
	{
	}
	/// <summary>
	/// UpdateOut this instance.
	/// </summary>
	public override void UpdateOut ()
	{
	}

}
