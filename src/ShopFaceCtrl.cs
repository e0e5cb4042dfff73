/*
 * Handles input for the face shop. Tapping a slot steps its grade and previews the face on the
 * player, and the buy button opens the purchase dialog for a locked slot or equips an unlocked
 * one. Back closes this panel and refreshes the shop UI.
 */
using UnityEngine;

public class ShopFaceCtrl : MonoBehaviour {

	private void BT_Event(GameObject o){
		string[] buf = o.name.Split('_');

		if(o.name == "BT_Back"){
			this.gameObject.SetActive(false);
			ShopUICtrl shopCtrl = TitleUICtrl.GetInstance().GetShopUI().GetComponent<ShopUICtrl>();
			shopCtrl.TutorialIndex = 1;
			shopCtrl.gameObject.BroadcastMessage("OnEnable", SendMessageOptions.DontRequireReceiver);	

			if(shopCtrl.SkinName.Contains("BT_Slot_Face")){
				shopCtrl.RemoveIcon(true);
			}
		}
		else if(buf[1] == "ShopSlot"){
			ShopSlotCtrl slot = o.GetComponent<ShopSlotCtrl>();
			// Grades 1 to 3 cycle 1, 2, 3, 1, while a grade of 4 or more is left unchanged on
			// every tap.
			if(slot.Grade < 4){
				slot.Grade += 1;
				if(slot.Grade > 3){
					slot.Grade = 1;
				}
			}
			ShopUICtrl shopUI = TitleUICtrl.GetInstance().GetShopUI().GetComponent<ShopUICtrl>();
			o.SendMessage("OnEnable", SendMessageOptions.DontRequireReceiver);	

			TitleUICtrl.GetInstance().Playerinfo.ChangeHead(DataCtrl.GetInstance().SelectPlayInfo.CharacterID, slot.Grade, slot.SubID, true);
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
				TitleUICtrl.GetInstance().Playerinfo.ChangeHead(DataCtrl.GetInstance().SelectPlayInfo.CharacterID, slot.Grade, slot.SubID, true);
				SoundCtrl.PlaySound(0);
			}
			else{
				TitleUICtrl.GetInstance().SetHead(slot.Grade, slot.SubID);
				ShopUICtrl shopUI = TitleUICtrl.GetInstance().GetShopUI().GetComponent<ShopUICtrl>();
				shopUI.gameObject.BroadcastMessage("OnEnable", SendMessageOptions.DontRequireReceiver);	
				SoundCtrl.PlaySound(2);
			}
		}		
	}
}
