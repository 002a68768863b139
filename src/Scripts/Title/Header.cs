/*
 * Draws the title screen's top bar: the award text, the KP value, an invisible button to the
 * "3dmoe" scene and a mood comment in a speech label. Awake creates that label only when its base
 * texture is assigned and picks the comment. Start sets the slide animation and stretches the bar
 * texture across the screen. OnGUI places everything below the transform's current height, so the
 * animation moves the bar and its contents together.
 */
using UnityEngine;

public class Header : AnimBehaviour{

	public GameObject text;
	public GUISkin m_custom;
	private UILabel m_comment;
	public Texture m_CommentBaseTex;
	public string Comment{ get; set; }

	void Awake()
	{
		if (m_CommentBaseTex != null) {
			m_comment = new UILabel ();
			m_comment.Init (m_CommentBaseTex);
			m_comment.X=SetViewScale(40,1);
			m_comment.Y=SetViewScale(130,1);
			setComment();
		}
	}
	
	/// <summary>
	/// Picks one of four lines by Common.GetTentionType(), which must return 0 to 3 or the indexing
	/// throws. Any language other than "Japanese" gets the English set.
	/// </summary>
	public void setComment()
	{
		if (Common.GetLanguage ().Equals ("Japanese")) {
			string[] com = {
				"・・疲れちゃった(´・ω・`)"
					,"ちょっとテンションが低いみたい"
					,"今日は気分良いよ！"
					,"絶好調(*´∀｀*)"
			};
			Comment = com [Common.GetTentionType ()];
		} else {
			string[] com = {
				"・・tired (´・ω・`)"
					,"I lost my motivation"
					,"Pretty good."
					,"I am excited!(*´∀｀*)"
			};
			Comment = com [Common.GetTentionType ()];
		}
	}

	// Use this for initialization
	void Start () {

		base.Init();
		SetAnimation(2, 0.51f);
	
		Rect px=guiTexture.pixelInset;
		
		m_custom.label.fontSize	=FontSize (28);
		
		// The inset is as wide as the screen and starts half a width to the left of the object's
		// position, with its height scaled and hanging fully below that position.
		px.width = Screen.width;
		px.x = -Screen.width/2;
		px.height *=BaseScaleX;
		px.y = -px.height;
		guiTexture.pixelInset = px;
		
	
	}
	
	void Update () {
		AnimationUpdate();
	}

	
	void OnGUI () {
		
		if (m_custom) {
			GUI.skin = m_custom;
			GUI.depth = 1;
			Vector3 v;
			v= transform.position;
			
			float dw = 0;
			// Converts viewport height to a GUI top offset: y 1 gives 0 and y 0.9 gives a tenth of
			// the screen height.
			float dh = (1-v.y)*Screen.height;
			
			
			GUI.skin.label.normal.textColor = Color.white;
			GUI.skin.label.alignment = TextAnchor.UpperLeft;
			GUI.Label(new Rect(dw+(180*BaseScaleX),dh+(16*BaseScaleX),(550*BaseScaleX),100),SaveData.AwardText);
			GUI.skin.label.alignment = TextAnchor.UpperRight;
			GUI.skin.label.padding.right = SetViewScale(25,1);
			GUI.Label(new Rect(dw+(240*BaseScaleX),dh+(72*BaseScaleX),(200*BaseScaleX),(100*BaseScaleX)),(string.Empty+SaveData.KP.ToString()));
			
	
			// While sleeping, the scene button below is drawn disabled.
			if(Common.IsSleep()){
				GUI.enabled = false;
			}
			if (GUI.Button (new Rect (dw+(590*BaseScaleX), dh+10, 100*BaseScaleX, 100*BaseScaleX), string.Empty)) {
				moveScene("3dmoe",-1);
			}

		}
		// When the property was never set it is null, which differs from string.Empty, so the
		// block still runs and the m_comment check stops the drawing.
		if (Comment != string.Empty) {
			GUI.skin.label.fontSize	=FontSize (28);	
			GUI.skin.label.normal.textColor = Color.black;
			GUI.skin.label.alignment = TextAnchor.UpperLeft;
			if(m_comment!=null){
			m_comment.Update();
			m_comment.Draw();
			m_comment.drawString (SetViewScale (24+120+0,1), SetViewScale (61+72+11,1), Comment);
			}
		}
	}
	
	

		
}
