using UnityEngine;

public class SeverMessageCtrl
{
	// 업적 보상 종류 (서버 AM_Reward_Type)
	public enum eRewardType
	{
		COIN,
		GEM,
		SILVER_MEDAL,
		GOLD_MEDAL,
		CAT,
		SHOP_ITEM,
		FACE,
		BODY,
		ACC,
		MAN,
	}
}
