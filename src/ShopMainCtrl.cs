/*
 * Sets up the two roulette price displays each time the main shop view is enabled. When the player
 * holds free tickets, it shows the ticket sprite and the ticket count. Otherwise it shows the coin
 * or jewel sprite with the roulette cost from the shop data.
 */
using UnityEngine;

public class ShopMainCtrl : MonoBehaviour {
	
	public UISprite GoldImg;
	public UILabel Label_GoldValue;
	public UISprite CashImg;
	public UILabel Label_CashValue;
	
	private void OnEnable(){
		SetGoldTicket();
		SetCashTicket();
	}
	
	private void SetGoldTicket(){
		// Only a positive count shows the ticket, so zero or a negative count falls back to the
		// gold cost. Each sprite gets its own position and scale because the ticket and coin
		// images differ in shape, and the label is moved to match.
		if(DataCtrl.GetInstance().GoldTicket > 0){
			GoldImg.spriteName = "Shop_Roulette_freeticket_gold";
			GoldImg.transform.localPosition = new Vector3(-24, GoldImg.transform.localPosition.y, GoldImg.transform.localPosition.z);
			GoldImg.transform.localScale = new Vector3(79.2f, 36.8f, 1f);
			Label_GoldValue.text = DataCtrl.GetInstance().GoldTicket.ToString();
			Label_GoldValue.transform.localPosition = new Vector3(14, Label_GoldValue.transform.localPosition.y, Label_GoldValue.transform.localPosition.z);
		}
		else{
			GoldImg.spriteName = "coin_01_size_small";
			GoldImg.transform.localPosition = new Vector3(-39.5f, GoldImg.transform.localPosition.y, GoldImg.transform.localPosition.z);
			GoldImg.transform.localScale = new Vector3(47.89399f, 49.39067f, 1f);
			Label_GoldValue.text = DataCtrl.GetInstance().ShopDataList.GoldRouletteCost.ToString();
			Label_GoldValue.transform.localPosition = new Vector3(-18f, Label_GoldValue.transform.localPosition.y, Label_GoldValue.transform.localPosition.z);
		}
	}
	
	private void SetCashTicket(){
		if(DataCtrl.GetInstance().CashTicket > 0){
			CashImg.spriteName = "Shop_Roulette_freeticket_crystal";
			CashImg.transform.localPosition = new Vector3(-24, CashImg.transform.localPosition.y, CashImg.transform.localPosition.z);
			CashImg.transform.localScale = new Vector3(79.2f, 36.8f, 1f);
			Label_CashValue.text = DataCtrl.GetInstance().CashTicket.ToString();
			Label_CashValue.transform.localPosition = new Vector3(14, Label_CashValue.transform.localPosition.y, Label_CashValue.transform.localPosition.z);
		}
		else{
			// Mirrors the gold display, using the jewel sprite, its own offset and scale, and
			// CashRouletteCost in place of the ticket count.
			CashImg.spriteName = "Shop_Item_Jewel";			
			CashImg.transform.localPosition = new Vector3(-41.29996f, CashImg.transform.localPosition.y, CashImg.transform.localPosition.z);
			CashImg.transform.localScale = new Vector3(53.2095f, 59.07243f, 1f);
			Label_CashValue.text = DataCtrl.GetInstance().ShopDataList.CashRouletteCost.ToString();
			Label_CashValue.transform.localPosition = new Vector3(-18f, Label_CashValue.transform.localPosition.y, Label_CashValue.transform.localPosition.z);
		}
	}
}
