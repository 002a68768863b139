/*
 * A page-style UIScroll. Each page is a label loaded from Resources, and the scroll length grows
 * by one screen width per page. SetScrollResource is emptied, so the base Update only tracks
 * scrolling. Draw lays out three consecutive pages from scr_index, wrapping, one screen width
 * apart and centred.
 */
using UnityEngine;

/**
 * 画像リソース画面
 */
internal class UIPageScroll : UIScroll {

	public UIPageScroll() {

	}


	/// <summary>
	/// Hides UIScroll.AddLabel and the other new members, so callers need a UIPageScroll-typed
	/// reference.
	/// </summary>
	public new void AddLabel( string _path ){
		UILabel _label = new UILabel();

		Texture _tex = Resources.Load(_path) as Texture;
		if( _tex ){
			_label.Init ( _tex );
		}else{
			Debug.Log("テクスチャが読めない" + _path );
		}
		m_list.Add( _label );
		// スクロールサイズ変更
		all_scroll += Screen.width;
	}

	public override void SetScrollResource(){
	}


	// リソースを移動させる
	public new void Draw(){

		GUI.color = new Color(1,1,1,1);
		for(int i = 0 ; i < 3 ; i++ ){

			int _index = scr_index + i;
			// Wraps past the last page; with no pages the modulo divides by zero, so at least one
			// page is required.
			if( _index >= m_list.Count ){
				_index %= m_list.Count;
			}
			UILabel _label = ( UILabel )m_list[_index];
		
			// Centres each page. For example, screen 1080 and label width 1000 give _addW 80: 40
			// pixels each side plus the fixed 5.
			float _addW = Screen.width - ( _label.W * BaseScaleX );

			_label.X = GetX()  - scr_x + _addW/2 + ( i * Screen.width ) + 5;
			_label.Y = GetY();


			_label.Draw ();

		}
	}

	public new int Select(){

		int index = scr_index;
		// Rounds to the nearer page: past half a screen counts as the next one, wrapping to page 0
		// after the last.
		if (scr_x > Screen.width / 2) {
						index ++;
				}
		index %= m_list.Count;
		return index;
	}

}
