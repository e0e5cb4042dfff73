/*
 * Fills and runs a purchase confirmation dialog. One SetData overload copies an item slot and the
 * other a character entry; each stores the type and IDs and shows the image, price and text. OK
 * looks up the matching shop record and requests the purchase, and Cancel hides the dialog.
 */
using UnityEngine;

public class ShopBuyCtrl : MonoBehaviour {

	public UISprite ItemImg;
	public UISprite CostImg;
	public UILabel Label_Cost;
	public UILabel Label_Text;

	private bool m_IsCash = false;
	private int m_Cost;

	private ShopSlotCtrl.TYPE m_Type;
	private int m_Grade;
	private int m_CharID;
	private int m_ID;
	private int m_SubID;

	public void SetData(ShopSlotCtrl data){
		m_Type = data.Type;
		m_Grade = data.Grade;
		m_CharID = data.CharID;
		m_ID = data.ID;
		m_SubID = data.SubID;
		ItemImg.spriteName = data.ItemImg.spriteName;
		ItemImg.MakePixelPerfect();
		// Applied after MakePixelPerfect, so the image ends up at 1.5 times its pixel-perfect
		// size.
		ItemImg.transform.localScale = new Vector3(ItemImg.transform.localScale.x*1.5f, ItemImg.transform.localScale.y*1.5f, ItemImg.transform.localScale.z);
		CostImg.spriteName = data.CostImg.spriteName;
		m_IsCash = data.IsCash;
		m_Cost = data.Cost;
		Label_Cost.text = m_Cost.ToString();
		Label_Text.text = data.Text;
	}

	public void SetData(ShopCharCtrl data){
		m_Type = data.ShopType;
		// Characters have no grade or sub-item, so these are fixed at 1, and only m_CharID
		// identifies the purchase in CallBuy.
		m_Grade = 1;
		m_CharID = data.ID;
		m_ID = 1;
		m_SubID = 1;
		// IDs outside 1 to 5 leave the previous sprite name in place.
		switch(data.ID){
		case 1:
			ItemImg.spriteName = "Cat_Face_N_1";
			break;
		case 2:
			ItemImg.spriteName = "Ele_Face_N_1";
			break;
		case 3:
			ItemImg.spriteName = "Bear_Face_N_1";
			break;
		case 4:
			ItemImg.spriteName = "Rud_Face_N_1";
			break;
		case 5:
			ItemImg.spriteName = "Rab_Face_N_1";
			break;
		}
		ItemImg.MakePixelPerfect();
		ItemImg.transform.localScale = new Vector3(ItemImg.transform.localScale.x*1.5f, ItemImg.transform.localScale.y*1.5f, ItemImg.transform.localScale.z);
		if(data.IsCash){
			CostImg.spriteName = "gem";
		}
		else{
			CostImg.spriteName = "coin_01_size_small";
		}
		m_IsCash = data.IsCash;
		m_Cost = data.Cost;
		Label_Cost.text = m_Cost.ToString();
		Label_Text.text = data.Text;
	}

	private void BT_Event(GameObject o){
		if(o.name == "BT_OK"){
			CallBuy();
		}
		else if(o.name == "BT_Cancel"){
			this.gameObject.SetActive(false);
		}
	}

	private void OnEnable(){
		// The atlas follows the type stored by SetData: DAN items use atlas 0 and all others the
		// character's atlas, after which the size is reset and scaled by 1.5 again.
		if(m_Type == ShopSlotCtrl.TYPE.DAN){
			ItemImg.atlas = TitleUICtrl.GetInstance().GetAtlas(0);
		}
		else{
			ItemImg.atlas = TitleUICtrl.GetInstance().GetAtlas(m_CharID);
		}
		ItemImg.MakePixelPerfect();
		ItemImg.transform.localScale = ItemImg.transform.localScale * 1.5f;
	}

	private void CallBuy(){
		Shop_SkinData data = null;
		switch(m_Type){
		case ShopSlotCtrl.TYPE.CHARACTER: 	data = DataCtrl.GetInstance().ShopDataList.GetCharacterData(m_CharID); 	break;
		case ShopSlotCtrl.TYPE.HEAD: 		data = DataCtrl.GetInstance().ShopDataList.GetHeadData(m_Grade, m_CharID, m_SubID); 	break;
		case ShopSlotCtrl.TYPE.BODY: 		data = DataCtrl.GetInstance().ShopDataList.GetBodyData(m_Grade, m_CharID, m_SubID); 	break;
		case ShopSlotCtrl.TYPE.ACC: 		data = DataCtrl.GetInstance().ShopDataList.GetAccData(m_Grade, m_CharID, m_SubID); 	break;
		case ShopSlotCtrl.TYPE.DAN: 		data = DataCtrl.GetInstance().ShopDataList.GetManData(m_Grade, m_ID); 	break;
		}
		// If no shop record matches the stored type and IDs, OK does nothing and the dialog stays
		// open.
		if(data != null){
			TitleUICtrl.GetInstance().CallBuySkinItem(data.SkinSN, (int)m_Type);
		}
	}
}
