using UnityEngine;

/// <summary>
/// One category's score totals, parsed from an entry of type_list.
/// </summary>
[System.Serializable]
public class AchievementTypeData
{
	public int nType;
	public int nTotalScore;
	public int nRewordScore;
	public int nComplateRate;
}

/// <summary>
/// One achievement row from list_0 to list_5.
/// </summary>
[System.Serializable]
public class AchievementItemData
{
	public int SN;
	public int nIndex;
	public bool isComplated;
	public bool isReward;
	public int nCurrValue;
	public int nComplateValue;
	public int nRewardScore;
	public int nRewardType;
	public int nRewardIndex;
}
