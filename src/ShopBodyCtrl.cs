/*
 * Handles input for the body shop. Tapping a slot previews that body on the player, and the buy
 * button opens the purchase dialog for a locked slot or equips an unlocked one. Back closes this
 * panel and refreshes the shop UI.
 */
using UnityEngine;

public class ShopBodyCtrl : MonoBehaviour {

	private void BT_Event(GameObject o){
		// The second underscore-separated part of the button name picks the slot case, as in
		// "X_ShopSlot_1". "BT_Buy" splits to "Buy" and so reaches the buy branch instead.
		string[] buf = o.name.Split('_');

		if(o.name == "BT_Back"){
			this.gameObject.SetActive(false);
			ShopUICtrl shopCtrl = TitleUICtrl.GetInstance().GetShopUI().GetComponent<ShopUICtrl>();
			shopCtrl.TutorialIndex = 1;
			shopCtrl.gameObject.BroadcastMessage("OnEnable", SendMessageOptions.DontRequireReceiver);	

			if(shopCtrl.SkinName.Contains("BT_Slot_Body")){
				shopCtrl.RemoveIcon(true);
			}
		}
		else if(buf[1] == "ShopSlot"){
			ShopSlotCtrl slot = o.GetComponent<ShopSlotCtrl>();
			TitleUICtrl.GetInstance().Playerinfo.ChangeBody(DataCtrl.GetInstance().SelectPlayInfo.CharacterID, slot.Grade, slot.SubID, true);
		}
		else if(o.name == "BT_Buy"){
			ShopSlotCtrl slot = o.transform.parent.GetComponent<ShopSlotCtrl>();
			if(slot.LockImg.gameObject.activeInHierarchy){
				if(!slot.IsBuy){
					return;
				}
				ShopUICtrl shopUI = TitleUICtrl.GetInstance().GetShopUI().GetComponent<ShopUICtrl>();
				shopUI.ShopBuyUI.SetData(slot);
				shopUI.GetBuyUI().SetActive(true);
				TitleUICtrl.GetInstance().Playerinfo.ChangeBody(DataCtrl.GetInstance().SelectPlayInfo.CharacterID, slot.Grade, slot.SubID, true);
				SoundCtrl.PlaySound(0);
			}
			else{
				TitleUICtrl.GetInstance().SetBody(slot.Grade, slot.SubID);
				ShopUICtrl shopUI = TitleUICtrl.GetInstance().GetShopUI().GetComponent<ShopUICtrl>();
				shopUI.gameObject.BroadcastMessage("OnEnable", SendMessageOptions.DontRequireReceiver);	
				SoundCtrl.PlaySound(2);
			}
		}		
	}
}
