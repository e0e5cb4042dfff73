/*
 * Handles input for the Dan shop. Next and Prev cycle through page objects, and tapping a slot
 * steps its grade and previews it. The buy button opens the purchase dialog for a locked slot or
 * equips an unlocked one, and Back closes this panel and refreshes the shop UI.
 */
using UnityEngine;

public class ShopDanCtrl : MonoBehaviour {
	
	public int index;
	public GameObject[] PageList;
	
	private void OnEnable(){
		for(int i=0;i<PageList.Length;i++){
			PageList[i].SetActive(false);
		}
		PageList[index].SetActive(true);
	}
	
	private void BT_Event(GameObject o){
		string[] buf = o.name.Split('_');
		
		if(o.name == "BT_Back"){
			this.gameObject.SetActive(false);
			ShopUICtrl shopCtrl = TitleUICtrl.GetInstance().GetShopUI().GetComponent<ShopUICtrl>();
			shopCtrl.TutorialIndex = 1;
			shopCtrl.gameObject.BroadcastMessage("OnEnable", SendMessageOptions.DontRequireReceiver);  

			if(shopCtrl.SkinName.Contains("BT_Slot_Dan")){
				shopCtrl.RemoveIcon(true);
			}
		}
		else if(o.name == "BT_Next"){
			PageList[index].SetActive(false);
			index++;
			if(index >= PageList.Length){
				index = 0;
			}
			PageList[index].SetActive(true);
		}
		else if(o.name == "BT_Prev"){ 
			PageList[index].SetActive(false);
			// Wraps backwards: from index 0, Prev gives -1, which is set to the last page,
			// PageList.Length - 1.
			index--;
			if(index < 0){
				index = PageList.Length-1;
			}
			PageList[index].SetActive(true);
		}
		else if(buf[1] == "ShopSlot"){
			ShopSlotCtrl slot = o.GetComponent<ShopSlotCtrl>();
			slot.Grade += 1;
			if(slot.Grade > 3){
				slot.Grade = 1;
			}
			ShopUICtrl shopUI = TitleUICtrl.GetInstance().GetShopUI().GetComponent<ShopUICtrl>();
			// Sends OnEnable to the slot after its grade changes; DontRequireReceiver keeps this
			// from raising an error when the slot has no such method.
			o.SendMessage("OnEnable", SendMessageOptions.DontRequireReceiver);	
			
			// Unlike the accessory and body previews, this call passes no character ID, only the
			// grade and sub-ID.
			TitleUICtrl.GetInstance().Playerinfo.ChaangeDandelion(slot.Grade, slot.SubID);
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
				TitleUICtrl.GetInstance().Playerinfo.ChaangeDandelion(slot.Grade, slot.SubID);
				SoundCtrl.PlaySound(0);
			}
			else{
				TitleUICtrl.GetInstance().SetDan(slot.Grade, slot.SubID);
				ShopUICtrl shopUI = TitleUICtrl.GetInstance().GetShopUI().GetComponent<ShopUICtrl>();
				shopUI.gameObject.BroadcastMessage("OnEnable", SendMessageOptions.DontRequireReceiver);	
				SoundCtrl.PlaySound(2);
			}
		}		
	}
}
