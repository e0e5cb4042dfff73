/*
 * Serializable record of one completed achievement, filled from the game-result reply and passed
 * to the achievement popup.
 */
using UnityEngine;

[System.Serializable]
public class ComplateAchievementItemData
{
	public int SN;
	public int nIndex;
	public int nType;
	public int nRewardScore;
	public int nRewardType;
	public int nRewardIndex;
	public int nCurrValue;
	public int nComplateValue;
}
