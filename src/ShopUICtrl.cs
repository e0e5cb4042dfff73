/*
 * Runs the shop screen. On enable it dresses the preview character from the selected play info and
 * redraws the "NewIcon" markers under Shop_Main. BT_Event handles the buttons: it opens category
 * panels from UIList, goes back to the main rank screen, or asks for roulette confirmation after
 * checking tickets and currency. The roulette requests go to the server through NetCtrl. Their
 * callbacks deduct the cost, record the prize in DataCtrl's lists through GetItem, and show the
 * result. m_IconType and m_nCharID remember a new-item marker waiting for a character that is not
 * selected, so ShowNewIcon() can place it on the right slot once that character is chosen.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopUICtrl : MonoBehaviour {

	public ShopBuyCtrl ShopBuyUI;
	public RouletteUICtrl RouletteUI;

	public UISlider Gage_Speed;
	public UISlider Gage_Weight;
	public UISlider Gage_EnergyAdd;
	public UISlider Gage_EnergyDec;
	public UISlider Gage_EnergyCrash;
	public UILabel Label_EnergyAdd;
	public UILabel Label_EnergyDec;
	public UILabel Label_EnergyCrash;
	public UILabel Label_CharDesc;
	/// <summary>
	/// Indexed directly by the getters below (0 head, 1 body, 2 acc, 3 dan, 4 buy, 6 main), so it
	/// needs at least seven entries for GetMainUI.
	/// </summary>
	public GameObject[] UIList;

	public string SkinName;
	public float CharOptionTotalValue;
	/// <summary>
	/// Passed to the tutorial info popup; it starts at 1 and becomes 3 once any category panel is
	/// opened here.
	/// </summary>
	public int TutorialIndex = 1;

	/// <summary>
	/// The character a pending marker belongs to; 0 means it is not tied to any character.
	/// </summary>
	int m_nCharID = 0;
	/// <summary>
	/// CHARACTER means no marker is pending.
	/// </summary>
	ShopSlotCtrl.TYPE m_IconType = ShopSlotCtrl.TYPE.CHARACTER;

	/// <summary>
	/// Clears all stat gauges and percentage labels and the running CharOptionTotalValue.
	/// </summary>
	public void ResetGage()
	{
		Gage_Speed.sliderValue = 0.0f;
		Gage_Weight.sliderValue = 0.0f;
		Gage_EnergyAdd.sliderValue = 0.0f;
		Gage_EnergyDec.sliderValue = 0.0f;
		Gage_EnergyCrash.sliderValue = 0.0f;

		Label_EnergyAdd.text = "0%";
		Label_EnergyDec.text = "0%";
		Label_EnergyCrash.text = "0%";

		CharOptionTotalValue = 0.0f;
	}

	void OnEnable()
	{
		TitleUICtrl.GetInstance ().ChangeCharacter (	DataCtrl.GetInstance ().SelectPlayInfo.CharacterID,
		                                            DataCtrl.GetInstance ().SelectPlayInfo.HeadGrade, DataCtrl.GetInstance ().SelectPlayInfo.HeadID,
		                                            DataCtrl.GetInstance ().SelectPlayInfo.BodyGrade, DataCtrl.GetInstance ().SelectPlayInfo.BodyID,
		                                            DataCtrl.GetInstance ().SelectPlayInfo.ACCGrade, DataCtrl.GetInstance ().SelectPlayInfo.ACCID,
		                                            DataCtrl.GetInstance ().SelectPlayInfo.ManDelionGrade, DataCtrl.GetInstance ().SelectPlayInfo.ManDelionID);

		// Existing markers are removed before the pending one is redrawn, so re-entering the shop
		// does not stack copies.
		RemoveIcon (false);
		ShowNewIcon ();
	}

	/// <summary>
	/// Adds one marker prefab as a child of Shop_Main next to the named button, and does nothing if
	/// Shop_Main cannot be found.
	/// </summary>
	public void ShowNewIcon(string parentName)
	{
		GameObject parent = GameObject.Find ("Shop_Main");

		if(parent != null)
		{
			SkinName = parentName;

			GameObject newIcon = Resources.Load ("Shop/NewIcon") as GameObject;
			string name = newIcon.name;

			newIcon = NGUITools.AddChild (parent, newIcon);
			// The prefab's own name is reapplied, and RemoveIcon finds markers by names containing
			// "NewIcon".
			newIcon.name = name;
			
			GameObject child = GameObject.Find(parentName);
			if(child != null)
			{
				// The marker sits 50 units up and right of the target, so a button at (100, 20)
				// gives (150, 70, -10). If the target is not found, it stays where AddChild put
				// it.
				newIcon.transform.localPosition = new Vector3 (  child.transform.localPosition.x + 50.0f, child.transform.localPosition.y + 50.0f, -10.0f);
			}
		}		
	}

	public void ShowNewIcon()
	{
		if (m_IconType == ShopSlotCtrl.TYPE.CHARACTER)
			return;

		// A marker tied to another character is held back until that character is the selected
		// one.
		if (m_nCharID > 0 && DataCtrl.GetInstance().SelectPlayInfo.CharacterID != m_nCharID)
			return;


		switch (m_IconType)
		{
		case ShopSlotCtrl.TYPE.HEAD:
			ShowNewIcon ("BT_Slot_Face");
			break;
			
		case ShopSlotCtrl.TYPE.BODY:
			ShowNewIcon ("BT_Slot_Body");
			break;
			
		case ShopSlotCtrl.TYPE.ACC:
			ShowNewIcon ("BT_Slot_Acc");
			break;
			
		case ShopSlotCtrl.TYPE.DAN:
			ShowNewIcon ("BT_Slot_Dan");
			break;
		}
	}

	/// <summary>
	/// With IsReset false only the visible markers go, and the pending type is kept so
	/// ShowNewIcon() can restore it.
	/// </summary>
	public void RemoveIcon(bool IsReset = false)
	{
		if (IsReset == true)
			m_IconType = ShopSlotCtrl.TYPE.CHARACTER;

		// Shop_Main must exist and be active, because parent is used below without a null check.
		GameObject parent = GameObject.Find ("Shop_Main");

		// Matches are gathered first and destroyed afterwards, rather than destroying children
		// during the transform loop.
		List<GameObject> list = new List<GameObject> ();
		
		foreach (Transform child in parent.transform)
		{
			if(child.name.Contains("NewIcon") == true)
				list.Add(child.gameObject);
		}
		
		for (int i = 0; i < list.Count; i++) {
			Destroy (list [i]);
		}
	}

	void BT_Event(GameObject o)
	{
		// Every button press clears the markers, and the ShowNewIcon() call at the end redraws the
		// pending one.
		RemoveIcon (false);

		if (o.name == "BT_Back")
		{
			// A pending character selection is saved through TitleUICtrl before leaving the shop.
			if (TitleUICtrl.GetInstance().bIsCharSave == true)
				TitleUICtrl.GetInstance().CallSetSelectCharacter();

			TitleUICtrl.GetInstance().AllHide();

			TitleUICtrl.GetInstance().GetMainRankUI().SetActive(true);

			// Clearing the pending type here makes the final ShowNewIcon() draw nothing.
			m_IconType = ShopSlotCtrl.TYPE.CHARACTER;
		}
		else if (o.name == "BT_CashRoulette")
		{
			// A usable cash ticket or enough cash leads to the confirmation box; otherwise the
			// player is offered a cash purchase. Both answers go to UIManager's
			// OnCallBackMessageBox with the given Yes/No keys.
			if( DataCtrl.GetInstance().IsUseCashTicket(DataCtrl.GetInstance().CashTicket) == true ||
				DataCtrl.GetInstance().IsUseCash(DataCtrl.GetInstance().ShopDataList.CashRouletteCost) == true)
			{	
				GameCtrl.ShowMessageBox("GoldRoulette", LocalizeCtrl.GetInstance().GetText("SYSTEM_ROULETTE_CASH_03"), true, "UIManager", "OnCallBackMessageBox", "CashRouletteMsg_Yes", "UIManager", "OnCallBackMessageBox", "CashRouletteMsg_No");
			}
			else
			{
				GameCtrl.ShowMessageBox(string.Empty, LocalizeCtrl.GetInstance().GetText("SHOP_BUY_ERROR_GEM1"), true, "UIManager", "OnCallBackMessageBox", "GotoBuyCash_Yes", "UIManager", "OnCallBackMessageBox", "GotoBuyCash_No");
			}
			
		}
		else if (o.name == "BT_GoldRoulette")
		{
			// Same check for the gold roulette, using the gold ticket or enough coins.
			if( DataCtrl.GetInstance().IsUseGoldTicket(DataCtrl.GetInstance().GoldTicket) == true ||
				DataCtrl.GetInstance().IsUseCoin(DataCtrl.GetInstance().ShopDataList.GoldRouletteCost) == true)
			{		
				GameCtrl.ShowMessageBox("GoldRoulette", LocalizeCtrl.GetInstance().GetText("SYSTEM_ROULETTE_GOLD_01"), true, "UIManager", "OnCallBackMessageBox", "GoldRouletteMsg_Yes", "UIManager", "OnCallBackMessageBox", "GoldRouletteMsg_No");
			}
			else
			{
				GameCtrl.ShowMessageBox(string.Empty, LocalizeCtrl.GetInstance().GetText("SHOP_BUY_ERROR_COIN"), true, "UIManager", "OnCallBackMessageBox", "GotoBuyGold_Yes", "UIManager", "OnCallBackMessageBox", "GotoBuyGold_No");
			}
		}
		else if (o.name == "BT_Slot_Acc")
		{
			GetAccUI().SetActive(true);
			TutorialIndex = 3;
		}
		else if (o.name == "BT_Slot_Body")
		{
			GetBodyUI().SetActive(true);
			TutorialIndex = 3;
		}
		else if (o.name == "BT_Slot_Dan")
		{
			GetDanUI().SetActive(true);
			TutorialIndex = 3;
		}
		else if (o.name == "BT_Slot_Face")
		{
			GetHeadUI().SetActive(true);
			TutorialIndex = 3;
		}

		ShowNewIcon ();
	}


	public GameObject GetHeadUI()
	{
		return UIList[0];
	}

	public GameObject GetBodyUI()
	{
		return UIList[1];
	}

	public GameObject GetAccUI()
	{
		return UIList[2];
	}

	public GameObject GetDanUI()
	{
		return UIList[3];
	}

	public GameObject GetBuyUI()
	{
		return UIList[4];
	}

	public GameObject GetMainUI()
	{
		return UIList[6];
	}



	void BT_Info(GameObject o)
	{
		TitleUICtrl.GetInstance().TutoUICtrl.ShowInfo(TutorialIndex);
	}

	/// <summary>
	/// Records a roulette prize locally. Types 1 to 4 are skins, 5 a consumable item, 6 cash and 7
	/// coins. Each call first clears any pending marker. For a skin of another character, the
	/// marker goes on that character's "BT_P" button and is remembered as pending. For example, a
	/// head for character 3 won while character 1 is selected marks "BT_P3" and sets HEAD and 3.
	/// </summary>
	void GetItem(int nItemType, int nItemSN)
	{
		m_IconType = ShopSlotCtrl.TYPE.CHARACTER;
		m_nCharID = 0;

		switch(nItemType)
		{
		case 1:
			Shop_SkinData headData = DataCtrl.GetInstance().ShopDataList.GetHeadData(nItemSN);
			
			ItemData headitem = new ItemData();
			// The owned item takes SN from SkinSN, the character from the shop SN, and its sub ID
			// and grade from the shop entry.
			headitem.SN = headData.SkinSN;
			headitem.ID = headData.SN;
			headitem.SubID = headData.SubSN;
			headitem.Grade = headData.Grade;
			headitem.Value = 1;

			DataCtrl.GetInstance().HeadItemList.Add(headitem);

			if(DataCtrl.GetInstance().SelectPlayInfo.CharacterID == headData.SN)
			{				
				ShowNewIcon("BT_Slot_Face");
			}
			else
			{
				ShowNewIcon("BT_P" + headData.SN);

				m_IconType = ShopSlotCtrl.TYPE.HEAD;
				m_nCharID = headData.SN;
			}

			break;

		case 2:
			
			Shop_SkinData bodyData = DataCtrl.GetInstance().ShopDataList.GetBodyData(nItemSN);
			
			ItemData bodyitem = new ItemData();
			bodyitem.SN = bodyData.SkinSN;
			bodyitem.ID = bodyData.SN;
			bodyitem.SubID = bodyData.SubSN;
			bodyitem.Grade = bodyData.Grade;
			bodyitem.Value = 1;
			
			DataCtrl.GetInstance().BodyItemList.Add(bodyitem);

			if(DataCtrl.GetInstance().SelectPlayInfo.CharacterID == bodyData.SN)
			{
				ShowNewIcon("BT_Slot_Body");
			}
			else
			{
				ShowNewIcon("BT_P" + bodyData.SN);

				m_IconType = ShopSlotCtrl.TYPE.BODY;
				m_nCharID = bodyData.SN;
			}
			
			break;

		case 3:
			
			Shop_SkinData accData = DataCtrl.GetInstance().ShopDataList.GetAccData(nItemSN);
			
			ItemData accitem = new ItemData();
			accitem.SN = accData.SkinSN;
			accitem.ID = accData.SN;
			accitem.SubID = accData.SubSN;
			accitem.Grade = accData.Grade;
			accitem.Value = 1;
			
			DataCtrl.GetInstance().AccItemList.Add(accitem);

			if(DataCtrl.GetInstance().SelectPlayInfo.CharacterID == accData.SN)
			{
				ShowNewIcon("BT_Slot_Acc");
			}
			else
			{
				ShowNewIcon("BT_P" + accData.SN);

				m_IconType = ShopSlotCtrl.TYPE.ACC;
				m_nCharID = accData.SN;
			}

			
			break;

		case 4:
			
			Shop_SkinData danData = DataCtrl.GetInstance().ShopDataList.GetManData(nItemSN);
			
			ItemData danitem = new ItemData();
			danitem.SN = danData.SkinSN;
			danitem.ID = danData.SN;
			danitem.SubID = danData.SubSN;
			danitem.Grade = danData.Grade;
			danitem.Value = 1;
			
			DataCtrl.GetInstance().DanItemList.Add(danitem);
			// Dan skins are not tied to a character, so their marker always goes on the Dan slot.
			ShowNewIcon("BT_Slot_Dan");

			break;

		case 5:
			// A consumable already held has its count raised by one; otherwise a new entry starts
			// at 1.
			BuyItemData buyitem = DataCtrl.GetInstance().GetItemData(nItemSN);
			if(buyitem != null)
			{
				buyitem.Value += 1;
			}
			else
			{
				buyitem = new BuyItemData();
				buyitem.ID = nItemSN;
				buyitem.Value = 1;
				DataCtrl.GetInstance().ItemList.Add(buyitem);
			}

			break;
		
		case 6:
			// For types 6 and 7, nItemSN is the amount to add, not an item ID.
			DataCtrl.GetInstance().GainCash(nItemSN);
			TitleUICtrl.GetInstance().CommonUI.UpdateCash();
			break;

		case 7:
			DataCtrl.GetInstance().GainCoin(nItemSN);
			TitleUICtrl.GetInstance().CommonUI.UpdateCoin();
			break;

		default:
			break;
		}
	}

	public void CallRouletteByGameMoney()
	{
		WWWForm form 	= new WWWForm ();

		form.AddField ("nUserSN",  GameCtrl.UserSN);
		form.AddField ("szUserAuthCode", GameCtrl.UserAuthCode);
		NetCtrl.Instance.SendServerMessage ("setRouletteByGameMoney", form, "CallBackRouletteByGameMoney", gameObject);

		// The overlay is hidden again at the start of CallBackRouletteByGameMoney.
		GameCtrl.LodingMessage(true, "Loading...");
	}

	void CallBackRouletteByGameMoney(string data)
	{
		JSONObject temp = new JSONObject (data);
		
		GameCtrl.LodingMessage(false, string.Empty);
		
		// Only a "message" other than "success" is an error; a reply with no message field is
		// treated as success.
		if (temp.HasField ("message"))
		{
			if (temp.GetField("message").ToString() != "success")
			{
				GameCtrl.ShowMessageBox("ErrorCode : " + temp.GetField ("result").ToString(), temp.GetField ("message").ToString(), false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				return;
			}
		}
		
		// Each field is parsed from its JSON text, so it must hold a plain integer for int.Parse
		// to succeed.
		int itemType 			= int.Parse(temp.GetField ("ItemType").ToString ());
		int itemSN				= int.Parse(temp.GetField ("ItemSN").ToString ());
		int costType			= int.Parse(temp.GetField ("CostType").ToString ());
		int cost				= int.Parse(temp.GetField ("Cost").ToString ());
		
		// CostType 1 means a gold ticket was spent; any other value deducts coins.
		if(costType == 1)
		{
			DataCtrl.GetInstance().UseGoldTicket(cost);
			GetMainUI().SendMessage("SetGoldTicket", SendMessageOptions.DontRequireReceiver);					
		}
		else
		{
			DataCtrl.GetInstance().UseCoin(cost);
			TitleUICtrl.GetInstance().CommonUI.UpdateCoin();
		}
		
		GetItem(itemType, itemSN);	
		// The popup is told the prize before ShowRouletteUI opens it.
		RouletteUI.PopWindowUI.ItemType = itemType;
		RouletteUI.PopWindowUI.ItemSN 	= itemSN; 
		RouletteUI.ShowRouletteUI ();
    }

	public void CallRouletteByCashMoney()
	{
		WWWForm form 	= new WWWForm ();

		form.AddField ("nUserSN",  GameCtrl.UserSN);
		form.AddField ("szUserAuthCode", GameCtrl.UserAuthCode);
		// The character and skin type chosen in the roulette UI are sent with the request.
		form.AddField ("nCharacterSN",  RouletteUI.CharID);
		form.AddField ("byItemType", RouletteUI.SkinID);		
		NetCtrl.Instance.SendServerMessage ("setRouletteByCashMoney", form, "CallBackRouletteByCashMoney", gameObject);

		GameCtrl.LodingMessage(true, "Loading...");
	}
	
	void CallBackRouletteByCashMoney(string data)
	{
		JSONObject temp = new JSONObject (data);

		// The choice is cleared before the error check, so a failed request also resets it.
		RouletteUI.CharID = 0;
		RouletteUI.SkinID = 0;

		GameCtrl.LodingMessage(false, string.Empty);
		
		if (temp.HasField ("message"))
		{
			if (temp.GetField("message").ToString() != "success")
			{
				GameCtrl.ShowMessageBox("ErrorCode : " + temp.GetField ("result").ToString(), temp.GetField ("message").ToString(), false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				return;
			}
		}
		
		int itemType 			= int.Parse(temp.GetField ("ItemType").ToString ());
		int itemSN				= int.Parse(temp.GetField ("ItemSN").ToString ());
		int costType			= int.Parse(temp.GetField ("CostType").ToString ());
		int cost				= int.Parse(temp.GetField ("Cost").ToString ());
		
		// CostType 1 means a cash ticket was spent; any other value deducts cash.
		if(costType == 1)
		{
			DataCtrl.GetInstance().UseCashTicket(cost);			
			GetMainUI().SendMessage("SetCashTicket", SendMessageOptions.DontRequireReceiver);					
		}
		else
		{
			DataCtrl.GetInstance().UseCash(cost);
			TitleUICtrl.GetInstance().CommonUI.UpdateCash();
		}
		
		GetItem(itemType, itemSN);	
		RouletteUI.PopWindowUI.ItemType = itemType;
		RouletteUI.PopWindowUI.ItemSN 	= itemSN; 
		RouletteUI.ShowRouletteUI ();
    }
}
