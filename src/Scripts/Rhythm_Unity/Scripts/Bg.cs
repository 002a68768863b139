using UnityEngine;

/// <summary>
/// ステージの背景
/// </summary>
public class Bg : MonoBehaviour
{
	/// ステージの背景画像 (Game/bg/ステージ名) を表示する
	public void SetBgFile(string _name)
	{
		renderer.material.mainTexture = Resources.Load("Game/bg/" + _name) as Texture;
	}
}
