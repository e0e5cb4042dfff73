/*
 * Gold package screen. Enabling it fills the buttons from the shop's gold list, and a click buys
 * the matching entry through TitleUICtrl.CallBuyItem.
 */
using UnityEngine;

public class BuyGoldUI : MonoBehaviour {

	public GameObject[] ItemList;
	
	#region - BT_Event -
	/// <summary>
	/// Item_n buys GoldDataList[n-1], passing its SN and nType; BT_Back hides all title panels and
	/// reopens the main rank screen.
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
			TitleUICtrl.GetInstance().CallBuyItem( DataCtrl.GetInstance ().ShopDataList.GoldDataList[0].SN ,DataCtrl.GetInstance ().ShopDataList.GoldDataList[0].nType);
			break;
		case "Item_2":
			TitleUICtrl.GetInstance().CallBuyItem( DataCtrl.GetInstance ().ShopDataList.GoldDataList[1].SN ,DataCtrl.GetInstance ().ShopDataList.GoldDataList[1].nType);
			break;
		case "Item_3":
			TitleUICtrl.GetInstance().CallBuyItem( DataCtrl.GetInstance ().ShopDataList.GoldDataList[2].SN ,DataCtrl.GetInstance ().ShopDataList.GoldDataList[2].nType);
			break;
		case "Item_4":
			TitleUICtrl.GetInstance().CallBuyItem( DataCtrl.GetInstance ().ShopDataList.GoldDataList[3].SN ,DataCtrl.GetInstance ().ShopDataList.GoldDataList[3].nType);
			break;
		case "Item_5":
			TitleUICtrl.GetInstance().CallBuyItem( DataCtrl.GetInstance ().ShopDataList.GoldDataList[4].SN ,DataCtrl.GetInstance ().ShopDataList.GoldDataList[4].nType);
			break;
		}
	}
	#endregion
	
	/// <summary>
	/// Runs on every enable, so the buttons reflect the current gold list.
	/// </summary>
	void OnEnable ()
	{
		TitleUICtrl.GetInstance ().SetBuyItemData (ItemList, DataCtrl.GetInstance ().ShopDataList.GoldDataList.ToArray ());
	}

}
