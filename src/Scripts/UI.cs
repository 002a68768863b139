/*
 * Base for widgets created with new; the owner calls Update each frame and Draw to render. SetAnim
 * starts an entry animation that waits, then counts ten Update calls in state IN before switching
 * to LOOP. GetX, GetY and GetScale offset by the part of the animation still left. Scaling and
 * drawing helpers forward to one Scene instance shared by all widgets.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// UI部品の基底クラス
/// new で作り、持ち主が更新・描画する
/// </summary>
public class UI
{
	public enum eState
	{
		IN,
		LOOP,
		OUT,
	}

	// 出現アニメのフレーム数
	private const int ANIM_FRAME = 10;

	// 描画の共通処理は Scene のものを使う
	private static Scene s_view = new Scene();

	public float X { get; set; }
	public float Y { get; set; }
	public float W { get; set; }
	public float H { get; set; }
	public float Scale { get; set; }
	public bool Show { get; set; }
	public IDictionary Param { get; set; }
	public eState State { get; set; }

	private int m_anim_type;
	private int m_anim_wait;
	private int m_anim_count;

	public UI()
	{
		Scale = 1.0f;
		Show = true;
		State = eState.LOOP;
	}

	/// <summary>
	/// Resets like the constructor and clears the animation type, but leaves wait and count as they
	/// were.
	/// </summary>
	public void Init()
	{
		Scale = 1.0f;
		Show = true;
		State = eState.LOOP;
		m_anim_type = 0;
	}

	/// <summary>
	/// 出現アニメを_waitフレーム後に始める
	/// 1:上から 4:拡大 5:右から 9:右から少し 10:左から少し
	/// </summary>
	public void SetAnim(int _type, int _wait = 0)
	{
		m_anim_type = _type;
		m_anim_wait = _wait;
		m_anim_count = 0;
		State = eState.IN;
	}

	// アニメの進み具合 0～1
	private float AnimRate()
	{
		if (State != eState.IN)
		{
			return 1.0f;
		}
		// E.g. after 4 AnimIn calls the rate is 0.4.
		return (float)m_anim_count / ANIM_FRAME;
	}

	public float GetX()
	{
		// rest goes from 1 to 0: type 5 starts a full screen width to the right, and types 9 and
		// 10 start 200 base-scaled units right or left.
		float rest = 1.0f - AnimRate();
		switch (m_anim_type)
		{
		case 5:
			return X + rest * Screen.width;
		case 9:
			return X + rest * 200 * BaseScaleX;
		case 10:
			return X - rest * 200 * BaseScaleX;
		}
		return X;
	}

	public float GetY()
	{
		if (m_anim_type == 1)
		{
			// Type 1 starts 100 base-scaled units above Y and slides down.
			return Y - (1.0f - AnimRate()) * 100 * BaseScaleY;
		}
		return Y;
	}

	public float GetScale()
	{
		if (m_anim_type == 4)
		{
			// Type 4 grows from 0 to Scale.
			return Scale * AnimRate();
		}
		return Scale;
	}

	public virtual void Update()
	{
		switch (State)
		{
		case eState.IN:
			// Waiting calls do not advance the count, so a wait of 3 delays the first step by
			// three Updates.
			if (m_anim_wait > 0)
			{
				m_anim_wait--;
				return;
			}
			AnimIn();
			break;
		case eState.LOOP:
			AnimLoop();
			break;
		case eState.OUT:
			AnimOut();
			break;
		}
	}

	public virtual void AnimIn()
	{
		m_anim_count++;
		if (m_anim_count >= ANIM_FRAME)
		{
			// Once in LOOP, AnimRate returns 1, so every offset is zero.
			State = eState.LOOP;
		}
	}

	public virtual void AnimLoop()
	{
	}

	public virtual void AnimOut()
	{
	}

	public virtual void Draw()
	{
	}

	/// <summary>
	/// タップが描いた範囲の中ならtrue
	/// </summary>
	public bool HitCheck(Vector2 _pos, bool _tap)
	{
		if (!_tap || !Show)
		{
			return false;
		}
		// The hit area uses the animated position but the unscaled W and H.
		return new Rect(GetX(), GetY(), W, H).Contains(_pos);
	}

	public float BaseScaleX { get { return s_view.BaseScaleX; } }
	public float BaseScaleY { get { return s_view.BaseScaleY; } }

	public int SetViewScale(int _size, float _add = 1.0f) { return s_view.SetViewScale(_size, _add); }
	/// <summary>
	/// The float versions multiply by the base scale directly instead of calling the shared helper.
	/// </summary>
	public float SetViewScaleFloatX(float _size) { return _size * BaseScaleX; }
	public float SetViewScaleFloatY(float _size) { return _size * BaseScaleY; }
	public int FontSize(float _size = 28) { return s_view.FontSize(_size); }

	public void drawLabel(float _x, float _y, Texture _tex) { s_view.drawLabel(_x, _y, _tex); }
	public void drawCenterTexture(float _x, float _y, Texture _tex, float _scale = 1f) { s_view.drawCenterTexture(_x, _y, _tex, _scale); }
	public void drawString(float _x, float _y, string _str, bool _center = false) { s_view.drawString(_x, _y, _str, _center); }

	/// <summary>
	/// 縦横別の倍率で中央に表示
	/// </summary>
	public void drawCenterTexture2(float _x, float _y, Texture _tex, float _scaleX, float _scaleY)
	{
		// Draws the whole texture centred on the point with separate axis scales, e.g. 100×50 at 2
		// and 1 covers 200×50 from (_x - 100, _y - 25).
		GUI.DrawTextureWithTexCoords(new Rect(_x - _tex.width / 2 * _scaleX, _y - _tex.height / 2 * _scaleY, _tex.width * _scaleX, _tex.height * _scaleY), _tex, new Rect(0, 0, 1, 1));
	}
}
