/*
 * Represents one character entry in the shop. On enable it shows a lock unless the character is
 * owned. A tap then opens the purchase dialog for a locked entry, or selects an owned character
 * and refreshes the shop UI.
 */
using UnityEngine;

public class ShopCharCtrl : MonoBehaviour {

	public UISprite LockImg;
	public ShopSlotCtrl.TYPE ShopType;

	public int ID;
	public bool IsCash;
	public int Cost;
	public string Text;

	private void OnEnable(){
		ShopUICtrl shopUI = TitleUICtrl.GetInstance().GetShopUI().GetComponent<ShopUICtrl>();
		ItemData data = DataCtrl.GetInstance().GetCharacterData(ID);
		Shop_SkinData shopData = DataCtrl.GetInstance().ShopDataList.GetCharacterData(ID);
		Text = LocalizeCtrl.GetInstance().GetText(shopData.TextID);

		// Cost and IsCash are refreshed only for unowned characters, since only locked entries
		// reach the buy dialog.
		if(data != null){
			LockImg.gameObject.SetActive(false);
		}
		else{
			LockImg.gameObject.SetActive(true);
			IsCash = shopData.IsCash;
			Cost = shopData.Cost;
		}
	}

	private void BT_Event(GameObject o){
		if(LockImg.gameObject.activeInHierarchy){
			ShopUICtrl shopUI = TitleUICtrl.GetInstance().GetShopUI().GetComponent<ShopUICtrl>();
			shopUI.ShopBuyUI.SetData(this);
			shopUI.GetBuyUI().SetActive(true);
		}
		else{
			TitleUICtrl.GetInstance().SetCharacter(ID);
			ShopUICtrl shopUI = TitleUICtrl.GetInstance().GetShopUI().GetComponent<ShopUICtrl>();
			shopUI.gameObject.BroadcastMessage("OnEnable", SendMessageOptions.DontRequireReceiver);	
		}
	}
}
