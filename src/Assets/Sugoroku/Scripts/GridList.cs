/*
 * Holds board square objects. Each FixedUpdate lays them out, ordered by their Grid award id, in
 * rows of four that alternate direction.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// すごろくのマスの一列
/// マスは称号IDの順に、4マスごとに折り返す道に並ぶ
/// </summary>
public class GridList
{
	// マスの間隔
	private const float GRID_SPACE = 0.5f;
	private const int GRID_LINE = 4;

	public ArrayList m_objects = new ArrayList();

	public void Init(IList _entries)
	{
		m_objects.Clear();
	}

	public void AddObject(GameObject _obj)
	{
		m_objects.Add(_obj);
	}

	/// マスを盤の上に置く
	public void FixedUpdate()
	{
		foreach (GameObject obj in m_objects)
		{
			// Destroyed objects are skipped.
			if (!obj)
			{
				continue;
			}
			int n = obj.GetComponent<Grid>().m_AwardId - 1;
			int line = n / GRID_LINE;
			int col = n % GRID_LINE;
			// Odd rows run right to left, e.g. award id 6 gives n 5, row 1, column 1 flipped to 2,
			// so x = (2 - 1.5) × 0.5 = 0.25 and z = 0.5.
			if (line % 2 == 1)
			{
				col = GRID_LINE - 1 - col;
			}
			obj.transform.position = new Vector3((col - (GRID_LINE - 1) / 2f) * GRID_SPACE, 0, line * GRID_SPACE);
		}
	}
}
