using UnityEngine;

public class TextMenu : AssemblyCSharp.Menu 
{
	public TextMenu ()
	{

	}
	/// <summary>
	/// Start this instance.
	/// </summary>
	public override void Start()
	{
		base.Start ();
		// The texture starts just past the right edge, then slides in over 30 update steps.
		Rect pos = guiTexture.pixelInset;
		pos.x = Screen.width;
		guiTexture.pixelInset = pos;
		//	場所から入ってくる
		chgAnime (AssemblyCSharp.Menu.MenuState.STATE_IN, 30);
	}
	/// <summary>
	/// Update this instance.
	/// </summary>
	public override void Update ()
	{
		base.Update ();
	}
	/// <summary>
	/// UpdateIn this instance.
	/// </summary>
	public override void UpdateIn ()
	{
		Rect pos = guiTexture.pixelInset;
		// Each step moves a fifth of the remaining gap toward the right-aligned position. A
		// 100-pixel gap moves 20, then 16, leaving about 0.1% after 30 steps.
		if (pos.x > Screen.width - guiTexture.texture.width)
		{
			float wk = pos.x - (Screen.width - guiTexture.texture.width);
			pos.x -= wk / 5;
		}
		else
		{
			pos.x = Screen.width - guiTexture.texture.width;
		}
		guiTexture.pixelInset = pos;
	}
	/// <summary>
	/// UpdateOut this instance.
	/// </summary>
	public override void UpdateOut ()
	{
		Rect pos = guiTexture.pixelInset;
		if (pos.x < Screen.width)
		{
			// Eases back past the right edge by a fifth of the remaining distance each step.
			pos.x += (Screen.width - pos.x) / 5;
		}
		else
		{
			pos.x = Screen.width;
		}
		guiTexture.pixelInset = pos;
	}
}
