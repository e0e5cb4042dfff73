/*
 * Lists cash packages and starts a store purchase. A package button records the store product id
 * and the package SN in PlayerPrefs, then asks the server for a purchase nonce. The reply handler
 * stores the nonce, reads the product id back and passes both to InappBillingCtrl.BuyItem. A
 * second request-and-handler pair posts a purchase directly and copies the returned cash balance
 * into DataCtrl.
 */
using UnityEngine;

public class BuyCashUI : MonoBehaviour {

	public GameObject[] ItemList;


	#region - BT_Event -
	/// <summary>
	/// Item_n maps to CashDataList[n-1] and to product id cash_n. The values go to PlayerPrefs
	/// because the purchase continues in a later callback.
	/// </summary>
	void BT_Event (GameObject o)
	{
		switch (o.name)
		{
		case "BT_Back":
			TitleUICtrl.GetInstance ().AllHide ();
			TitleUICtrl.GetInstance ().GetMainRankUI ().SetActive (true);
			break;
		case "Item_1":
			PlayerPrefs.SetString ("InappItem", "cash_1");
			PlayerPrefs.SetInt ("InappItemSN", DataCtrl.GetInstance ().ShopDataList.CashDataList[0].SN);
			CallCheckInAppItem( DataCtrl.GetInstance ().ShopDataList.CashDataList[0].SN);
			break;
		case "Item_2":
			PlayerPrefs.SetString ("InappItem", "cash_2");
			PlayerPrefs.SetInt ("InappItemSN", DataCtrl.GetInstance ().ShopDataList.CashDataList[1].SN);
			CallCheckInAppItem( DataCtrl.GetInstance ().ShopDataList.CashDataList[1].SN);
			break;
		case "Item_3":
			PlayerPrefs.SetString ("InappItem", "cash_3");
			PlayerPrefs.SetInt ("InappItemSN", DataCtrl.GetInstance ().ShopDataList.CashDataList[2].SN);
			CallCheckInAppItem( DataCtrl.GetInstance ().ShopDataList.CashDataList[2].SN);
			break;
		case "Item_4":
			PlayerPrefs.SetString ("InappItem", "cash_4");
			PlayerPrefs.SetInt ("InappItemSN", DataCtrl.GetInstance ().ShopDataList.CashDataList[3].SN);
			CallCheckInAppItem( DataCtrl.GetInstance ().ShopDataList.CashDataList[3].SN);
			break;
		case "Item_5":
			PlayerPrefs.SetString ("InappItem", "cash_5");
			PlayerPrefs.SetInt ("InappItemSN", DataCtrl.GetInstance ().ShopDataList.CashDataList[4].SN);
			CallCheckInAppItem( DataCtrl.GetInstance ().ShopDataList.CashDataList[4].SN);
			break;
		}
	}
	#endregion
	
	/// <summary>
	/// Refills the item buttons from the current cash data each time the panel opens.
	/// </summary>
	void OnEnable ()
	{
		TitleUICtrl.GetInstance ().SetBuyItemData (ItemList, DataCtrl.GetInstance ().ShopDataList.CashDataList.ToArray ());
	}

	#region - Call BuyInapp -
	/// <summary>
	/// The parameter receives a package SN, which is sent as nCashItemSN to getGooglePlayRequest;
	/// the loading message stays up until the callback.
	/// </summary>
	void CallCheckInAppItem(int nIndex)
	{
		GameCtrl.LodingMessage (true, "Loading...");
		WWWForm webForm = new WWWForm();
		webForm.AddField("nUserSN", GameCtrl.UserSN);
		webForm.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		webForm.AddField("nCashItemSN", nIndex);
		NetCtrl.Instance.SendServerMessage("getGooglePlayRequest", webForm, "CallBackCheckInAppItem", this.gameObject);
	}
	void CallBackCheckInAppItem(string data)
	{
		GameCtrl.LodingMessage (false, string.Empty);
		JSONObject jsonObject = new JSONObject(data);
		if (jsonObject.HasField("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + jsonObject.GetField("result").ToString(), 
			                        jsonObject.GetField("message").ToString(), false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
			return;
		}

		// The nonce is kept under InappKey and passed to the store purchase together with the
		// saved product id; if no product id was saved, the purchase is not started.
		string strNonce = jsonObject.GetField ("Nonce").ToString ();
		PlayerPrefs.SetString ("InappKey", strNonce);

		string strItem = PlayerPrefs.GetString ("InappItem", null);
		if (strItem == null) return;
		InappBillingCtrl.BuyItem (strItem, strNonce);
	}
	#endregion


	#region - TEST InAPP -
	void CallTestBuyInAppItem(int nIndex)
	{
		WWWForm webForm = new WWWForm();
		webForm.AddField("nUserSN", GameCtrl.UserSN);
		webForm.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		webForm.AddField("nItemSN", nIndex);
		NetCtrl.Instance.SendServerMessage("setBuyInAppItem", webForm, "CallBackTestBuyInAppItem", this.gameObject);
	}
	void CallBackTestBuyInAppItem(string data)
	{
		JSONObject jsonObject = new JSONObject(data);
		if (jsonObject.HasField("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + jsonObject.GetField("result").ToString(), 
			                        jsonObject.GetField("message").ToString(), false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
			return;
		}	
		
		// CashMoney replaces the Jewel value in DataCtrl before the shared cash display is
		// refreshed.
		int nMyCash = int.Parse(jsonObject.GetField ("CashMoney").ToString ());

		DataCtrl.GetInstance ().Jewel = nMyCash;
		TitleUICtrl.GetInstance().CommonUI.UpdateCash();
	}
	#endregion
}
