/*
 * Shows one achievement row and claims its reward. SetData stores the AchievementItemData, fills
 * the labels from localized text and picks the reward icon and atlas by reward type. A click goes
 * through BT_Event to CallGetReward, which posts a claim request. The reply arrives in
 * CallBackGetReward, which credits coins, gems, tickets or a shop item locally, marks the data
 * rewarded and hides the button. SetData must run before any click, since the claim path reads the
 * stored data.
 */
using UnityEngine;

public class AchievementsItemCtrl : MonoBehaviour 
{
	public UILabel	Label_Title;
	public UILabel	Label_Msg;
	public UILabel	Label_Score;
	public UILabel	Label_RewardValue;
	public UISprite ItemImg;
	public UISprite TopImg;
	public GameObject ComplateObj;
	public GameObject ButtonObj;

	public string	strTopImgName;

	private AchievementItemData _achiData;

	public void SetData( AchievementItemData data )
	{		
		_achiData = data;

		// The index is padded to two digits, so nIndex 7 looks up AM_NAME_07; the goal key below
		// is built the same way.
		Label_Title.text = LocalizeCtrl.GetInstance().GetText(string.Format("AM_NAME_{0:D2}", _achiData.nIndex));
		// The goal text may carry slots for the current and target values. If formatting it
		// throws, the raw text is shown instead.
		try
		{
			Label_Msg.text = string.Format(LocalizeCtrl.GetInstance().GetText(string.Format("AM_GOAL_{0:D2}", _achiData.nIndex)), _achiData.nCurrValue, _achiData.nComplateValue);
		}
		catch
		{
			Label_Msg.text = LocalizeCtrl.GetInstance().GetText(string.Format("AM_GOAL_{0:D2}", _achiData.nIndex));
		}
		
		Label_Score.text = string.Format( LocalizeCtrl.GetInstance().GetText("AM_COUNT_01") , _achiData.nRewardScore);

		switch(_achiData.nRewardType)
		{
			// For coin, gem and both medal types, nRewardIndex holds the amount. It is shown as
			// the reward value and is what the matching Gain call credits on claim.
			case (int)SeverMessageCtrl.eRewardType.COIN:
				ItemImg.spriteName = "ArchiveIcon_64";
				Label_RewardValue.text = _achiData.nRewardIndex.ToString();
				break;
			case (int)SeverMessageCtrl.eRewardType.GEM:
				ItemImg.spriteName = "ArchiveIcon_51";
				Label_RewardValue.text = _achiData.nRewardIndex.ToString();
				break;
			case (int)SeverMessageCtrl.eRewardType.SILVER_MEDAL:
				ItemImg.spriteName = "ArchiveIcon_63";
				Label_RewardValue.text = _achiData.nRewardIndex.ToString();
				break;
			case (int)SeverMessageCtrl.eRewardType.GOLD_MEDAL:
				ItemImg.spriteName = "ArchiveIcon_62";
				Label_RewardValue.text = _achiData.nRewardIndex.ToString();
				break;
			// Cat and shop item icons are named from the reward index, so index 12 gives
			// ArchiveIcon_12, and the count shown here is 1.
			case (int)SeverMessageCtrl.eRewardType.CAT:
				ItemImg.spriteName = string.Format("ArchiveIcon_{0}", _achiData.nRewardIndex);
				Label_RewardValue.text = "1";
				break;
			case (int)SeverMessageCtrl.eRewardType.SHOP_ITEM: // 아이탬
				ItemImg.spriteName = string.Format("ArchiveIcon_{0}", _achiData.nRewardIndex);
				Label_RewardValue.text = "1";
				break;
			// For face, body and accessory rewards, the atlas is chosen by the skin's SN and the
			// sprite name comes from GetSkinName. A null lookup leaves the icon as it was, and
			// these types never set the reward value label.
			case (int)SeverMessageCtrl.eRewardType.FACE: // 얼굴
				var headData = DataCtrl.GetInstance().ShopDataList.GetHeadData(_achiData.nRewardIndex);
				if (headData != null)
				{
					ItemImg.atlas = TitleUICtrl.GetInstance().GetAtlas(headData.SN);
					ItemImg.spriteName = GetSkinName(_achiData.nRewardType, headData);
				}
				break;
			case (int)SeverMessageCtrl.eRewardType.BODY: // 몸
				var bodyData = DataCtrl.GetInstance().ShopDataList.GetBodyData(_achiData.nRewardIndex);
				if (bodyData != null)
				{
					ItemImg.atlas = TitleUICtrl.GetInstance().GetAtlas(bodyData.SN);
					ItemImg.spriteName = GetSkinName(_achiData.nRewardType, bodyData);
				}		
				break;
			case (int)SeverMessageCtrl.eRewardType.ACC: // 악세사리
				var accData = DataCtrl.GetInstance().ShopDataList.GetAccData(_achiData.nRewardIndex);
				if (accData != null)
				{
					ItemImg.atlas = TitleUICtrl.GetInstance().GetAtlas(accData.SN);
					ItemImg.spriteName = GetSkinName(_achiData.nRewardType, accData);
				}			
				break;
			case (int)SeverMessageCtrl.eRewardType.MAN: // 주인공
				// The atlas is switched before the lookup, so it changes even when no man data
				// exists. Grade 2 with SN 3 gives All_Dan_R_3.
				ItemImg.atlas = TitleUICtrl.GetInstance().GetAtlas(0);
				var manData = DataCtrl.GetInstance().ShopDataList.GetManData(_achiData.nRewardIndex);
				if (manData != null)
				{
					ItemImg.spriteName = string.Format("All_Dan_{0}{1}", GetGradeName(manData.Grade), manData.SN);
				}
				break;
		}
		// The button shows only for completed achievements; BT_Event separately refuses a claim
		// once isReward is set.
		ButtonObj.SetActive(_achiData.isComplated);
		TopImg.spriteName = strTopImgName;
	}
	/// <summary>
	/// Joins an animal prefix chosen by SN, a part chosen by reward type, a grade letter and SubSN.
	/// SN 2, BODY, grade 3 and SubSN 4 give Ele_Body_S_4. An SN outside 1 to 5 or another type adds
	/// nothing for that segment.
	/// </summary>
	private string GetSkinName(int skinType, Shop_SkinData skin)
	{
		string strFilename = string.Empty;

		switch (skin.SN)
		{
			case 1:	strFilename = "Cat_"; break;
			case 2: strFilename = "Ele_"; break;
			case 3: strFilename = "Bear_"; break;
			case 4: strFilename = "Rud_"; break;
			case 5: strFilename = "Rab_"; break;
		}

		switch (skinType)
		{
			case (int)SeverMessageCtrl.eRewardType.FACE: strFilename += "Face_"; break;
			case (int)SeverMessageCtrl.eRewardType.BODY: strFilename += "Body_"; break;
			case (int)SeverMessageCtrl.eRewardType.ACC: strFilename += "Acc_"; break;
		}
		strFilename += GetGradeName(skin.Grade);
		strFilename += skin.SubSN;
		return strFilename;
	}
	/// <summary>
	/// Any grade outside 1 to 4 yields an empty string, so that segment is simply missing from the
	/// name.
	/// </summary>
	private string GetGradeName(int grade)
	{
		switch (grade)
		{
			case 1: return "N_";
			case 2: return "R_";
			case 3: return "S_";
			case 4: return "U_";
			default: return string.Empty;
		}
	}


	/// <summary>
	/// The clicked object is ignored. A claim is sent only while the data is not yet marked
	/// rewarded.
	/// </summary>
	private void BT_Event(GameObject o)
	{
		if(_achiData.isReward == false)
		{
			CallGetReward();
		}
	}
	/// <summary>
	/// The reply is delivered by method name to CallBackGetReward on this game object. The loading
	/// overlay stays up until that callback hides it.
	/// </summary>
	public void CallGetReward()
	{
		WWWForm message = new WWWForm();
		message.AddField("nUserSN", GameCtrl.UserSN);
		message.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		message.AddField("nUser_AM_SN", _achiData.SN);
		
		NetCtrl.Instance.SendServerMessage("setAMRewardRequest", message, "CallBackGetReward", this.gameObject);
		GameCtrl.LodingMessage(true, "Loading...");		
	}
	void CallBackGetReward(string data)
	{
		GameCtrl.LodingMessage (false, string.Empty);

		JSONObject json = new JSONObject(data);

		// A message field marks a failed claim. The method returns before isReward is set, so the
		// button stays and the claim can be retried.
		if (json.HasField("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + json.GetField("result").ToString(), json.GetField("message").ToString(), false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
			return;
		}

		int score = int.Parse(json.GetField("AM_Reward_Score").ToString());
		int type = int.Parse(json.GetField("AM_Reward_Type").ToString());
		int index = int.Parse(json.GetField("AM_Reward_Index").ToString());

		switch (type)
		{
			case (int)SeverMessageCtrl.eRewardType.COIN: // 코인
				DataCtrl.GetInstance().GainCoin(index);
				TitleUICtrl.GetInstance().CommonUI.UpdateCoin();
				break;
			case (int)SeverMessageCtrl.eRewardType.GEM: // 캐쉬
				DataCtrl.GetInstance().GainCash(index);
				TitleUICtrl.GetInstance().CommonUI.UpdateCash();
				break;
			case (int)SeverMessageCtrl.eRewardType.SILVER_MEDAL: // 실버
				DataCtrl.GetInstance().GainGoldTicket(index);
				break;
			case (int)SeverMessageCtrl.eRewardType.GOLD_MEDAL: // 골드
				DataCtrl.GetInstance().GainCashTicket(index);
				break;
			case (int)SeverMessageCtrl.eRewardType.CAT: // 고양이
				break;
			case (int)SeverMessageCtrl.eRewardType.SHOP_ITEM: // 상점아이탬					
				// The reward index is matched against the eItemNum max values to choose a shop
				// item; an index matching none leaves itemSN at N_MAX.
				int itemSN = (int)GameCtrl.eItemNum.N_MAX;
				switch (index)
				{
					case (int)GameCtrl.eItemNum.N_MAX: itemSN = (int)GameCtrl.eItemNum.NM_SHOP_ITEM_REVIVE; break;
					case (int)GameCtrl.eItemNum.SM_MAX: itemSN = (int)GameCtrl.eItemNum.NM_SHOP_ITEM_BOOSTER; break;
					case (int)GameCtrl.eItemNum.WM_MAX: itemSN = (int)GameCtrl.eItemNum.NM_SHOP_ITEM_COIN; break;
					case (int)GameCtrl.eItemNum.UM_MAX: itemSN = (int)GameCtrl.eItemNum.NM_SHOP_ITEM_DOUBLE; break;
				}
				// Adds one to the stored count, or starts it at 1 when no entry exists.
				BuyItemData itemData = DataCtrl.GetInstance().GetItemData(itemSN);
				if (itemData != null)
				{
					DataCtrl.GetInstance().SetItemData(itemSN, itemData.Value + 1);
				}
				else
				{
					DataCtrl.GetInstance().SetItemData(itemSN, 1);
				}
				break;
			case (int)SeverMessageCtrl.eRewardType.FACE: // 얼굴
				break;
			case (int)SeverMessageCtrl.eRewardType.BODY: // 몸				
				break;
			case (int)SeverMessageCtrl.eRewardType.ACC: // 악세사리				
				break;
			case (int)SeverMessageCtrl.eRewardType.MAN: // 주인공				
				break;
		}
		// Every type that reaches here ends marked rewarded with the button hidden, including the
		// cat and skin types that change nothing locally.
		_achiData.isReward = true;
		ButtonObj.SetActive(false);
	}
}
