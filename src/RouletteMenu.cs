/*
 * Roulette selection menu. Character buttons choose CharID 1 to 5, and skin buttons choose a skin
 * slot with its grade; each choice is passed to the shop's RouletteUI, and only the chosen button
 * stays white while the others are greyed to half brightness. Enabling the menu resets the
 * highlights to the first entries and the roulette to character 1, grade 1.
 */
using UnityEngine;

public class RouletteMenu : MonoBehaviour
{
	public UISprite[] CharList;
	public UISprite[] SkinTextList;
	public UISprite[] SkinBGList;
	
	public UILabel Label_Text;
	
	private bool m_IsRoutteReady;
	
	public int m_CharID;
	public int m_SkinID;
	
	void OnEnable()
	{		
		m_IsRoutteReady = false;
		
		for(int i=0; i<CharList.Length; ++i)
		{
			if(0 == i)
			{
				CharList[i].color = Color.white;
			}
			else
			{
				CharList[i].color = new Color(0.5f, 0.5f, 0.5f);
			}
		}
		
		// SkinBGList is indexed alongside SkinTextList, so it needs at least as many entries.
		for(int i=0; i<SkinTextList.Length; ++i)
		{
			if(0 == i)
			{
				SkinTextList[i].color = Color.white;
				SkinBGList[i].color = Color.white;
			}
			else
			{
				SkinTextList[i].color = new Color(0.5f, 0.5f, 0.5f);
				SkinBGList[i].color = new Color(0.5f, 0.5f, 0.5f);
			}
		}
		
		ShopUICtrl ui = TitleUICtrl.GetInstance().GetShopUI().GetComponent<ShopUICtrl>();
		ui.RouletteUI.SetData(1, 1);
		m_CharID = 1;
		
		Label_Text.text = LocalizeCtrl.GetInstance().GetText("SYSTEM_ROULETTE_CASH_01");
	}
	
	void BT_CharEvent(GameObject o)
	{
		// An unmatched name keeps the previous m_CharID.
		if(o.name == "BT_Char_1")			m_CharID = 1;
		else if(o.name == "BT_Char_2")		m_CharID = 2;
		else if(o.name == "BT_Char_3")		m_CharID = 3;		
		else if(o.name == "BT_Char_4")		m_CharID = 4;
		else if(o.name == "BT_Char_5")		m_CharID = 5;
		TitleUICtrl.GetInstance().GetShopUI().GetComponent<ShopUICtrl>().RouletteUI.CharID = m_CharID;
		
		for(int i=0; i<CharList.Length; ++i)
		{
			// Button ids start at 1, so the highlight for m_CharID is at index m_CharID - 1.
			if(m_CharID == i+1)
			{
				CharList[i].color = Color.white;
			}
			else
			{
				CharList[i].color = new Color(0.5f, 0.5f, 0.5f);
			}
		}
	}
	
	void BT_SkinEvent(GameObject o)
	{		
		ShopUICtrl ui = TitleUICtrl.GetInstance().GetShopUI().GetComponent<ShopUICtrl>();
		// Face maps to grade 1, Acc to grade 3 and Dan to grade 4. An unmatched name keeps the
		// previous m_SkinID and uses grade 1.
		int i_Grade = 1;
		
		if(o.name == "BT_Face")
		{
			m_SkinID = 1;
			i_Grade = 1;
		}
		else if(o.name == "BT_Acc")
		{
			m_SkinID = 2;
			i_Grade = 3;
		}
		else if(o.name == "BT_Dan")
		{
			m_SkinID = 3;
			i_Grade = 4;
		}
		
		for(int i=0; i<SkinTextList.Length; ++i)
		{
			if(m_SkinID == i+1)
			{
				SkinTextList[i].color = Color.white;
				SkinBGList[i].color = Color.white;
			}
			else
			{
				SkinTextList[i].color = new Color(0.5f, 0.5f, 0.5f);
				SkinBGList[i].color = new Color(0.5f, 0.5f, 0.5f);
			}
		}
		
		ui.RouletteUI.SetData(m_CharID, i_Grade);
	}
    
	void BT_Event(GameObject o)
	{
		if(o.name == "BT_Back")
		{
			TitleUICtrl.GetInstance().GetShopUI().GetComponent<ShopUICtrl>().RouletteUI.gameObject.SetActive(false);
		}
		else if(o.name == "BT_Start")
		{
			// Asks for confirmation first. The first callback starts the cash roulette through the
			// shop, and the second one does nothing.
			GameCtrl.ShowMessageBox("CashRoulette", LocalizeCtrl.GetInstance().GetText("SYSTEM_ROULETTE_01"), string.Empty, string.Empty,
				delegate(string data) 
				{						
					TitleUICtrl.GetInstance().GetShopUI().GetComponent<ShopUICtrl>().CallRouletteByCashMoney();						
				},
				delegate(string data) 
				{
					
				}
			);
		}
	}
}
