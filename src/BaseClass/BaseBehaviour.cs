/*
 * Scales GUI drawing from a 720×1280 reference layout to the real screen through BaseScaleX and
 * BaseScaleY. The size helpers and Button convert reference units; Button also anchors negative
 * coordinates from the right or bottom edge. drawTexNumber draws digits from a ten-glyph strip,
 * and other helpers draw centred textures or labels. The parameterless SetViewScale sets
 * GUI.matrix, so later GUI calls can use reference coordinates directly. twitter increments
 * SaveData.SNSCount and opens an Android text share.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 基底クラス.
/// </summary>
public class BaseBehaviour : MonoBehaviour
{
	/// <summary>
	/// 立幅
	/// </summary>
    public float BaseScaleX
    {
        get { 
            return Screen.width/720f;
        }
    }
	/// <summary>
	/// 立高さ
	/// </summary>
	public float BaseScaleY
	{
		get { 
			return Screen.height/1280f;
		}
	}
	/// <summary>
	/// スケール.
	/// </summary>
	/// <returns>スケール</returns>
	/// <param name="_size">サイズ</param>
	/// <param name="_add">_add 追加スケール</param>
	public int SetViewScale(int _size , float _add = 1.0f) {
        // Truncates toward zero; for example, 40 on a 1080-wide screen gives 60.
        return (int)(_size * BaseScaleX * _add);
    }

	/// <summary>
	/// 高さスケール.
	/// </summary>
	/// <returns>スケール</returns>
	/// <param name="_size">サイズ</param>
	public int SetViewScaleY(int _size) {
            return (int)(_size * BaseScaleY);
    }

	/// <summary>
	/// スケール調整付きボタン
	/// </summary>
	/// <returns>ボタンタップされたらtrue</returns>
	/// <param name="x">視点X</param>
	/// <param name="y">視点Y</param>
	/// <param name="w">幅</param>
	/// <param name="h">高さ</param>
	/// <param name="tex">テクスチャ</param>
	public bool Button(float x, float y, float w, float h, Texture tex = null)
    {
		// A negative coordinate is a scaled distance from the right or bottom edge; for example, x
		// = -100 on a 1080-wide screen gives 930. Positive x and y are used unscaled, while w and
		// h are always scaled.
		if ( x < 0 ) {
			x = Screen.width - (x * -1.0f) * BaseScaleX;
		}
		if (y < 0) {
			y = Screen.height - (y*-1.0f) * BaseScaleY;
		}
        return GUI.Button(new Rect(x, y, w*BaseScaleX, h*BaseScaleY), string.Empty);
    }

	/// <summary>
	/// フォントサイズ調整
	/// </summary>
	/// <returns>フォントサイズ</returns>
	/// <param name="size">フォントサイズ</param>
	public int FontSize(float size = 28) {
        return (int)(size * BaseScaleX);
    }

    public void drawTexNumber(float _x , float _y , int _num , Texture _tex , float scale = 1, int _layout = 0 , int _keta = -1) {
        // スコア計算
        ArrayList suuji = new ArrayList();
        // The texture is treated as ten equal-width glyphs for 0 to 9 from left to right, so each
        // digit uses a UV width of 0.1.
        int num = _tex.width / 10;
        float scoreX = 0.1f;
        int div = _num;

        // スコア分解
        while (true)
        {
            // Splits the number into digits with the most significant first; for example, 305
            // gives [3, 0, 5] and 0 gives [0].
            suuji.Insert(0, div % 10);
            if (div < 10) break;
            div = div / 10;
        }
        int comp = 0;
        int layout = 0;
        // Layout 1 shifts left by half the total width, so the digits centre on _x.
        if (_layout == 1) layout = (int)(-(num * scale * suuji.Count)) / 2;
        foreach (int t in suuji)
        {
            float x = scoreX * t;
            GUI.DrawTextureWithTexCoords(new Rect(_x + layout + num * scale * comp, _y, num * scale, _tex.height * scale), _tex, new Rect(x, 0, scoreX, 1));
            comp++;
        }

	}
	/// <summary>
	/// 中央表示テクスチャ
	/// </summary>
	/// <param name="_x">視点X</param>
	/// <param name="_y">視点Y</param>
	/// <param name="_tex">テクスチャ</param>
	/// <param name="_scale">縮小倍率</param>
	public void drawCenterTexture(float _x , float _y , Texture _tex , float _scale = 1f){
		// The texture width and height are halved as integers before scaling, then the full
		// texture is drawn centred on (_x, _y).
		GUI.DrawTextureWithTexCoords(new Rect(_x - _tex.width/2 * _scale, _y - _tex.height/2 * _scale,_tex.width *_scale , _tex.height*_scale) , _tex,new Rect(0,0,1,1));
	}

	/// <summary>
	/// 文字列表示
	/// </summary>
	/// <param name="_x">視点X</param>
	/// <param name="_y">視点Y</param>
	/// <param name="_str">文字列</param>
	/// <param name="_center">センタリング状態ならtrueを指定する</param>
	public void drawString(float _x , float _y , string _str , bool _center = false) {
		float disX = 0f;
		float width = 0f;
		if (_center) {
			int length = 0;
			if( _str != null)
				length = _str.Length;
			// Centring estimates the width as character count times the label font size; for
			// example, 10 characters at size 28 give 280, so the label starts 140 left of _x.
			width = length * GUI.skin.label.fontSize;
			disX = -width/2;
		}
		GUI.Label (new Rect (_x + disX, _y, width, SetViewScale(60)), _str);
	}

	/// <summary>
	/// ビュー設定
	/// </summary>
	public void SetViewScale()
	{
		// The matrix stays in force for later GUI calls until something else changes it.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity , new Vector3(BaseScaleX , BaseScaleY , 1));
	}

	/// <summary>
	/// Twitter投稿
	/// </summary>
	/// <param name="_text">投稿テキスト</param>
	public void twitter(string _text) {
		SaveData.SNSCount++;
		// Caps the counter at 99999999.
		if (SaveData.SNSCount > 99999999) {
			SaveData.SNSCount = 99999999;
		}
		// Androidの場合.
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
		intent.Call<AndroidJavaObject>("setAction", "android.intent.action.SEND").Dispose();
		intent.Call<AndroidJavaObject>("setType", "text/plain").Dispose();
		intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.TEXT", _text+" #ポケカノ").Dispose();
		ca.Call("startActivity",intent);
		intent.Dispose();
		ca.Dispose();
		up.Dispose();
	}

}
