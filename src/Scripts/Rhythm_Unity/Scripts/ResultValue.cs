/// <summary>
/// リズムゲームの結果
/// </summary>
public struct ResultValue
{
	/// <summary>
	/// A default value has every count at 0 and title null.
	/// </summary>
	public int combo_max;
	public int combo;
	public int great;
	public int good;
	public int miss;
	public int score;
	public string title;
}
