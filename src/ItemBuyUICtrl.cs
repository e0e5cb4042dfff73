/*
 * Drives the item shop panel. It tracks one selected item ID and shows that item's cost, name and
 * description. Buying IDs 1 to 3 sends an upgrade request, and any other ID goes through the title
 * controller's purchase call. OnEnable rebuilds the badge labels from owned item values and
 * upgrade levels, then redraws the selection when it is item 1. After a successful upgrade the
 * reply updates the shared shop data and refreshes the character. It then plays an effect, redraws
 * the panel and deducts the spent coin or cash.
 */
using UnityEngine;

public class ItemBuyUICtrl : MonoBehaviour {
	public GameObject	BuyButton;
	public UILabel		Label_Cost;
	public UILabel		Label_ItemName;
	public UILabel		Label_ItemText;
	public UISprite		SelectImg;
	
	//-----------------------------------------------------------------------------------------
	public GameObject[]	ItemList;
	public UILabel[]	ItemLabelList;
	public GameObject	ItemEffect;
	
	/// <summary>
	/// Selected item ID, from 1 to 9 through the buttons: IDs 1 to 3 are upgrades and 4 to 9 are
	/// items, and ID n is marked by ItemList[n - 1].
	/// </summary>
	int m_nItemID;

	//-----------------------------------------------------------------------------------------
	void Awake()
	{
		// Starts on the first upgrade so that the first OnEnable has a selection to show.
		m_nItemID = 1;
	}
	
	//-----------------------------------------------------------------------------------------
	void HideSelectItem()
	{
		// Deactivates every selection marker so that the caller can activate just one.
		for(int i = 0; i < ItemList.Length; i++) {
			ItemList[i].SetActive(false);
		}
	}
	
	//-----------------------------------------------------------------------------------------
	void SetItem(int sn)
	{
		ShopBuyItemData data = DataCtrl.GetInstance().ShopDataList.GetItemData(sn);
		// For an unknown ID the labels keep showing the previous item.
		if(data != null) {
			Label_Cost.text = data.Cost.ToString();
			// Text keys use two-digit IDs: sn 4 gives ITEM_NAME_04 and ITEM_DESC_04, and the
			// description template receives data.Value as its first argument.
			Label_ItemName.text = LocalizeCtrl.GetInstance().GetText(string.Format("ITEM_NAME_{0:D2}", sn));
			Label_ItemText.text = string.Format(LocalizeCtrl.GetInstance().GetText(string.Format("ITEM_DESC_{0:D2}", sn)), data.Value);
			// A negative cost hides both the price and the buy button, so the item cannot be
			// bought; a cost of zero or more shows them.
			if(data.Cost < 0) {
				Label_Cost.gameObject.SetActive(false);
				BuyButton.gameObject.SetActive(false);
			} else {
				Label_Cost.gameObject.SetActive(true);
				BuyButton.gameObject.SetActive(true);
			}
		}
	}
	
	//-----------------------------------------------------------------------------------------
	void SetItemValue(int sn, int value)
	{
		// IDs 1 to 3 show a level such as Lv.2, and other IDs show a plain number; label index is
		// sn - 1, so sn must be between 1 and the list length.
		if(sn > 0 && sn < 4) {
			ItemLabelList[sn - 1].text = "Lv." + value;
		} else {
			ItemLabelList[sn - 1].text = value.ToString();
		}
		// A value of zero or less hides the badge, so an owned count of 0 shows nothing.
		if(value > 0) {
			ItemLabelList[sn - 1].gameObject.SetActive(true);
		} else {
			ItemLabelList[sn - 1].gameObject.SetActive(false);
		}
	}

	//-----------------------------------------------------------------------------------------
	void OnEnable()
	{
		// All badges are hidden first, so an item missing from the owned list stays hidden.
		for(int i = 0; i < ItemLabelList.Length; i++) {
			ItemLabelList[i].gameObject.SetActive(false);
		}
		for(int i = 0; i < DataCtrl.GetInstance().ItemList.Count; i++) {
			SetItemValue(DataCtrl.GetInstance().ItemList[i].ID, DataCtrl.GetInstance().ItemList[i].Value);
		}
		// Upgrade IDs 1 to 3 take their level from shop data; this loop runs second, so it
		// overwrites any owned-value label for those IDs.
		for(int i = 1; i < 4; i++) {
			ShopBuyItemData data = DataCtrl.GetInstance().ShopDataList.GetItemData(i);
			SetItemValue(i, data.Level);
		}
		
		// The selection is redrawn only for item 1; for any other ID the marker and detail labels
		// from the last selection stay as they were.
		if(m_nItemID == 1) {
			HideSelectItem();
			ItemList[m_nItemID - 1].SetActive(true);
			SelectImg.spriteName = "Ready_Upgrade1";
			SetItem(m_nItemID);
		}
	}

	//-----------------------------------------------------------------------------------------
	void BT_Event(GameObject o)
	{
		switch(o.name) {
		case "BT_Back" :				// 뒤로가기
			TitleUICtrl.GetInstance().AllHide();
			TitleUICtrl.GetInstance().GetMainRankUI().SetActive(true);
			break;
		case "BT_Buy" :					// 아이템구매
			// IDs below 4 are upgraded through this panel's own request, and other IDs are bought
			// through the title controller with 3 as the second argument.
			if(m_nItemID < 4)
				CallUpgradeItem(m_nItemID);
			else
				TitleUICtrl.GetInstance().CallBuyItem(m_nItemID, 3);
			break;
		case "BT_Start" :				// 스타트
			TitleUICtrl.GetInstance().CommonUI.CallTokenSpend();
			break;
		case "BT_Info" :
			break;
			
		// Each selection case hides all markers, shows the marker at index ID - 1, stores the ID,
		// sets the preview sprite and redraws the details.
		case "BT_Upgrade_1" :			// 업그레이드1
			HideSelectItem();
			ItemList[0].SetActive(true);
			m_nItemID = 1;
			SelectImg.spriteName = "Ready_Upgrade1";
			SetItem(m_nItemID);
			break;
		case "BT_Upgrade_2" :			// 업그레이드2
			HideSelectItem();
			ItemList[1].SetActive(true);
			m_nItemID = 2;
			SelectImg.spriteName = "Ready_Upgrade2";
			SetItem(m_nItemID);
			break;
		case "BT_Upgrade_3" :			// 업그레이드3
			HideSelectItem();
			ItemList[2].SetActive(true);
			m_nItemID = 3;
			SelectImg.spriteName = "Ready_Upgrade3";
			SetItem(m_nItemID);
			break;
		case "BT_Item_1" :				// 아이템1
			HideSelectItem();
			ItemList[3].SetActive(true);
			m_nItemID = 4;
			SelectImg.spriteName = "shop_booster_01";
			SetItem(m_nItemID);
			break;
		case "BT_Item_2" :				// 아이템2
			HideSelectItem();
			ItemList[4].SetActive(true);
			m_nItemID = 5;
			SelectImg.spriteName = "shop_shield";
			SetItem(m_nItemID);
			break;
		case "BT_Item_3" :				// 아이템3
			HideSelectItem();
			ItemList[5].SetActive(true);
			m_nItemID = 6;
			SelectImg.spriteName = "shop_bomb";
			SetItem(m_nItemID);
			break;
		case "BT_Item_4" :				// 아이템4
			HideSelectItem();
			ItemList[6].SetActive(true);
			m_nItemID = 7;
			SelectImg.spriteName = "shop_revive";
			SetItem(m_nItemID);
			break;
		case "BT_Item_5" :				// 아이템5
			HideSelectItem();
			ItemList[7].SetActive(true);
			m_nItemID = 8;
			SelectImg.spriteName = "shop_booster_01";
			SetItem(m_nItemID);
			break;
		case "BT_Item_6" :				// 아이템6
			HideSelectItem();
			ItemList[8].SetActive(true);
			m_nItemID = 9;
			SelectImg.spriteName = "shop_booster_01";
			SetItem(m_nItemID);
			break;
		}
	}
	
	//-----------------------------------------------------------------------------------------
	public void ShowBuyEffect()
	{
		GameObject obj;
		
		obj = (GameObject) Instantiate(ItemEffect);
		// The effect is parented under the parent of the selected item's marker and placed at
		// local position (0, 10, -1).
		obj.transform.parent = ItemList[m_nItemID - 1].transform.parent.transform;
		obj.transform.localPosition = new Vector3(0, 10, -1);
	}

	//-----------------------------------------------------------------------------------------
	void CallUpgradeItem(int ItemSN)
	{
		GameCtrl.LodingMessage(true, "Loding...");
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		form.AddField("nItemSN", ItemSN);

		NetCtrl.Instance.SendServerMessage("setUpgradeItem", form, "CallBackUpgradeItem", this.gameObject);
	}
	void CallBackUpgradeItem(string strData)
	{
		GameCtrl.LodingMessage(false, string.Empty);
		
		JSONObject json = new JSONObject(strData);
		
		// Coin이 부족할때
		if(json.HasField("message")) {
			// Any reply with a message field is an error. Result 202 shows the localized
			// not-enough-coin text, 203 shows the server message under a MaxLevel title, and any
			// other result shows the code with the message.
			if(json.GetField("result").ToString() == "202") {
				GameCtrl.ShowMessageBox(string.Empty,
					LocalizeCtrl.GetInstance().GetText("CASH_MESSAGE_01"),
					false,
					string.Empty,
					string.Empty,
					string.Empty,
					string.Empty,
					string.Empty,
					string.Empty);
			} else if(json.GetField("result").ToString() == "203") {
				GameCtrl.ShowMessageBox("MaxLevel",
					json.GetField("message").ToString(),
					false,
					string.Empty,
					string.Empty,
					string.Empty,
					string.Empty,
					string.Empty,
					string.Empty);
			} else {
				GameCtrl.ShowMessageBox("ErrorCode : " + json.GetField("result").ToString(),
					json.GetField("message").ToString(),
					false,
					string.Empty,
					string.Empty,
					string.Empty,
					string.Empty,
					string.Empty,
					string.Empty);
			}
			return;
		}

		// The shop entry is looked up by the ItemSN in the reply, not by m_nItemID, so the data
		// updated is the item the server upgraded.
		int nItemSN = int.Parse(json.GetField("ItemSN").ToString());
		int nItemLevel = int.Parse(json.GetField("ItemLevel").ToString());
		int nNextUpgradeCost = int.Parse(json.GetField("NextUpgradeCost").ToString());
		float currentItemAttributeValue = float.Parse(json.GetField("CurrentItemAttributeValue").ToString());
		float nextItemAttributeValue = float.Parse(json.GetField("NextItemAttributeValue").ToString());
		int nUpgradeCostType = int.Parse(json.GetField("UpgradeCostType").ToString());
		int nUpgradeCost = int.Parse(json.GetField("UpgradeCost").ToString());

		ShopBuyItemData data = DataCtrl.GetInstance().ShopDataList.GetItemData(nItemSN);
		if(data != null) {
			data.Level = nItemLevel;
			// Cost becomes the next upgrade's cost, so the price that SetItem shows below is the
			// price of the following level.
			data.Cost  = nNextUpgradeCost;
			data.Value = currentItemAttributeValue;
			data.NextValue = nextItemAttributeValue;
		}
		TitleUICtrl.GetInstance().ChangeCharacter(DataCtrl.GetInstance().SelectPlayInfo.CharacterID,
			DataCtrl.GetInstance().SelectPlayInfo.HeadGrade, DataCtrl.GetInstance().SelectPlayInfo.HeadID,
			DataCtrl.GetInstance().SelectPlayInfo.BodyGrade, DataCtrl.GetInstance().SelectPlayInfo.BodyID,
			DataCtrl.GetInstance().SelectPlayInfo.ACCGrade, DataCtrl.GetInstance().SelectPlayInfo.ACCID,
			DataCtrl.GetInstance().SelectPlayInfo.ManDelionGrade, DataCtrl.GetInstance().SelectPlayInfo.ManDelionID);
		
		// Buy Effect
		ShowBuyEffect();
		
		// SetItem redraws the price and description first; OnEnable then redraws the level badges
		// from the updated shop data.
		SetItem(m_nItemID);
		OnEnable();
		
		// Cost type 1 is paid in coin; any other type is taken from cash, and only the matching
		// balance label is refreshed.
		if(nUpgradeCostType == 1) {
			DataCtrl.GetInstance().UseCoin(nUpgradeCost);
			TitleUICtrl.GetInstance().CommonUI.UpdateCoin();
		} else {
			DataCtrl.GetInstance().UseCash(nUpgradeCost);
			TitleUICtrl.GetInstance().CommonUI.UpdateCash();
		}
	}
}
