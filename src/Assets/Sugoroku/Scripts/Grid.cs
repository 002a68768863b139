/*
 * Data for one sugoroku board square: award and tribute ids plus a present list.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// すごろくのマス
/// </summary>
public class Grid : MonoBehaviour
{
	public int m_AwardId;
	public int m_TributeId;
	public IList m_Present;
}
