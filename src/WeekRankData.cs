/*
 * Serializable reward rows for last week's ranking and daily attendance: item type, value and a
 * bAction flag.
 */
using UnityEngine;

// 지난주 랭킹 보상
[System.Serializable]
public class STWeekRankData
{
	public int nRank;
	public int nItemType;
	public int nItemValue;
	public bool bAction;
}

// 출석 보상
[System.Serializable]
public class STDayRewardData
{
	public int nItemType;
	public int nItemValue;
	public bool bAction;
}
