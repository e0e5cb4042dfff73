/*
 * Shows a completed-achievement popup. SetData fills the name and goal labels from localized text
 * keyed by the achievement index, and picks a reward icon by reward type. BT_Event handles the
 * back button and the share button. The window plays its open animation whenever it is enabled. It
 * closes through the inherited close animation, either at once or from the feed post's callback,
 * and guests get a message box instead of a feed post.
 */
using UnityEngine;

public class AchievementUI : UIAnimation {

	public UILabel Label_Message 			= null;
	public UILabel Label_Descrip 			= null;
	
	public UISprite	ItemImg					= null;
	
	void OnEnable()
	{
		OpenWindowAni();
	}
	
	/// <summary>
	/// Cases are matched against the clicked object's name; any other name does nothing.
	/// </summary>
	void BT_Event(GameObject o){
		switch (o.name)
		{
			case "BT_Back":
				CloseWindowAni();
				break;
				
			case "BT_Boast":
				
				if(GameCtrl.IsGuest)
				{
					GameCtrl.ShowMessageBox("FindingWind", LocalizeCtrl.GetInstance().GetText("FACEBOOK_MESSAGE_09")
				                   , false, string.Empty,string.Empty,string.Empty,string.Empty,string.Empty);
				}
				else
				{
					// The window stays open until the feed call invokes this callback, whatever
					// string it passes.
					FaceBookServiceCtrl.GetInstance().CallSendFeed("FindingWind", "업적달성", string.Empty
					                                               , FaceBookServiceCtrl.GetInstance().GameIconURL, string.Empty
					                                               , delegate(string data) {
							CloseWindowAni();
					});
				}
				
				break;
		}
	}
	
	
	public void SetData(ComplateAchievementItemData data)
	{
		// Keys use a two-digit index, so nIndex 7 looks up "AM_NAME_07".
		Label_Message.text = LocalizeCtrl.GetInstance().GetText(string.Format("AM_NAME_{0:D2}", data.nIndex));
		
		// Goal text may hold {0} and {1} placeholders for current and target values; if
		// string.Format throws, the raw localized text is shown instead.
		try {
			Label_Descrip.text = string.Format(
				LocalizeCtrl.GetInstance().GetText(string.Format("AM_GOAL_{0:D2}", data.nIndex))
				, data.nCurrValue, data.nComplateValue);
		} catch {
			Label_Descrip.text = LocalizeCtrl.GetInstance().GetText(string.Format("AM_GOAL_{0:D2}", data.nIndex));
		}
		
		// Reward types not listed here leave the icon's sprite and atlas as they were.
		switch(data.nRewardType)
		{
			case (int)SeverMessageCtrl.eRewardType.COIN: ItemImg.spriteName = "ArchiveIcon_64"; break;
			case (int)SeverMessageCtrl.eRewardType.GEM: ItemImg.spriteName = "ArchiveIcon_51"; break;
			case (int)SeverMessageCtrl.eRewardType.SILVER_MEDAL: ItemImg.spriteName = "ArchiveIcon_63"; break;
			case (int)SeverMessageCtrl.eRewardType.GOLD_MEDAL: ItemImg.spriteName = "ArchiveIcon_62"; break;
				
			// These rewards use the reward index directly, so index 12 gives "ArchiveIcon_12".
			case (int)SeverMessageCtrl.eRewardType.CAT: ItemImg.spriteName = string.Format("ArchiveIcon_{0}", data.nRewardIndex); break;
			case (int)SeverMessageCtrl.eRewardType.SHOP_ITEM: ItemImg.spriteName = string.Format("ArchiveIcon_{0}", data.nRewardIndex); break;
			
			case (int)SeverMessageCtrl.eRewardType.FACE: 
				// Skin rewards switch to the atlas chosen by the skin's SN; when no data exists
				// for the index, the icon keeps its previous atlas and sprite.
				Shop_SkinData headData = DataCtrl.GetInstance().ShopDataList.GetHeadData(data.nRewardIndex);
			
				if(headData != null)
				{
					ItemImg.atlas = TitleUICtrl.GetInstance().GetAtlas(headData.SN);
					ItemImg.spriteName = GetSkinName(data.nRewardType, headData);		
				}
				
				break;
			
			case (int)SeverMessageCtrl.eRewardType.BODY: 
			
				Shop_SkinData bodyData = DataCtrl.GetInstance().ShopDataList.GetBodyData(data.nRewardIndex);
			
				if(bodyData != null)
				{
					ItemImg.atlas = TitleUICtrl.GetInstance().GetAtlas(bodyData.SN);
					ItemImg.spriteName = GetSkinName(data.nRewardType, bodyData);		
				}
				
				break;
			
			case (int)SeverMessageCtrl.eRewardType.ACC: 
			
				Shop_SkinData accData = DataCtrl.GetInstance().ShopDataList.GetAccData(data.nRewardIndex);
			
				if(accData != null)
				{
					ItemImg.atlas = TitleUICtrl.GetInstance().GetAtlas(accData.SN);
					ItemImg.spriteName = GetSkinName(data.nRewardType, accData);		
				}
				
				break;
			
			case (int)SeverMessageCtrl.eRewardType.MAN: 
			
				// Atlas 0 is set before the lookup, so it changes even when no data is found.
				ItemImg.atlas = TitleUICtrl.GetInstance().GetAtlas(0);
				
				Shop_SkinData manData = DataCtrl.GetInstance().ShopDataList.GetManData(data.nRewardIndex);
			
				if(manData != null)
				{	
					// Grade 2 with SN 5 yields "All_Dan_R_5".
					ItemImg.spriteName = string.Format("All_Dan_{0}{1}", GetGradeName(manData.Grade), manData.SN);		
				}
				
				break;
		}
	}
	
	/// <summary>
	/// Joins an animal prefix, a part name, the grade and the sub number. For example, SN 3, BODY,
	/// grade 4 and SubSN 2 give "Bear_Body_U_2". An unmatched SN or type adds nothing.
	/// </summary>
	string GetSkinName(int skinType, Shop_SkinData skin)
	{
		string sName = string.Empty;
			
		switch(skin.SN)
		{				
			case 1:	sName = "Cat_"; break;
			case 2: sName = "Ele_"; break;
			case 3: sName = "Bear_"; break;
			case 4: sName = "Rud_"; break;	
			case 5: sName = "Rab_"; break;
		}
		
		switch (skinType)
		{
			case (int)SeverMessageCtrl.eRewardType.FACE: sName += "Face_"; break;
			case (int)SeverMessageCtrl.eRewardType.BODY: sName += "Body_"; break;
			case (int)SeverMessageCtrl.eRewardType.ACC: sName += "Acc_"; break;
		}
		
		sName += GetGradeName(skin.Grade);
		sName += skin.SubSN;
		
		return sName;
	}
	
	/// <summary>
	/// Grades 1 to 4 map to a letter plus underscore; any other grade gives an empty string, so the
	/// name has no grade part.
	/// </summary>
	string GetGradeName(int grade)
	{
		switch (grade)
		{
			case 1: return "N_"; 
			case 2: return "R_"; 
			case 3: return "S_"; 
			case 4: return "U_";
			default: return string.Empty;
		}
		
	}
}
