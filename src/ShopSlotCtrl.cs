/*
 * Fills one shop slot icon for a head, body, accessory or Dan item. OnEnable takes the selected
 * character and looks up two things for the slot's Type, Grade and IDs: the owned item from
 * DataCtrl and the shop entry from ShopDataList. From these it sets the lock, the cost, the text
 * and the item sprite. GetGradeToStr returns the grade letter used in sprite names. As a side
 * effect it also sets the background and two grade badges, greying the badge of each grade the
 * player does not own, which it checks with HasGrade. SetSelectImg finally shows the marker when
 * the slot matches the equipped item.
 */
using UnityEngine;

public class ShopSlotCtrl : MonoBehaviour {
	

	public UISprite BGImg;
	public UISprite CostImg;
	public UISprite GrideImg_1;
	public UISprite GrideImg_2;
	public UISprite ItemImg;
	public UISprite LockImg;
	public UILabel Label_Cost;
	public UILabel Label_Text;
	public GameObject SelectImg;
	/// <summary>
	/// For CHARACTER none of the switches in this class has a case, so OnEnable only refreshes
	/// CharID.
	/// </summary>
	public TYPE Type;
	/// <summary>
	/// Expected range is 1 to 4; GetGradeToStr maps these to N, R, S and U, and any other value
	/// gives null.
	/// </summary>
	public int Grade;
	/// <summary>
	/// Used instead of SubID and CharID for DAN lookups and sprite names.
	/// </summary>
	public int ID;
	public int SubID;
	public int CharID;

	/// <summary>
	/// IsBuy, IsCash and Cost are copied from the shop entry only when the item is not owned, so
	/// owned slots keep their previous values.
	/// </summary>
	public bool IsBuy;
	public bool IsCash;
	public int Cost;
	public string Text;

	public enum TYPE
	{
		CHARACTER = 1,
		HEAD = 2,
		BODY = 3,
		ACC = 4,
		DAN = 5,
	}

	// Use this for initialization
	void OnEnable () {

		// Overwritten on each enable, so head, body and accessory slots always follow the
		// currently selected character.
		CharID = DataCtrl.GetInstance().SelectPlayInfo.CharacterID;

		ItemData data = null;
		
		switch (Type)
		{
		case TYPE.HEAD:
			ItemImg.atlas = TitleUICtrl.GetInstance().GetAtlas(CharID);
			data = DataCtrl.GetInstance().GetHeadData(Grade, CharID, SubID);
			break;
			
		case TYPE.BODY:
			ItemImg.atlas = TitleUICtrl.GetInstance().GetAtlas(CharID);
			data = DataCtrl.GetInstance().GetBodyData(Grade, CharID, SubID);
			break;
			
		case TYPE.ACC:
			ItemImg.atlas = TitleUICtrl.GetInstance().GetAtlas(CharID);
			data = DataCtrl.GetInstance().GetAccData(Grade, CharID, SubID);
			break;
			
		case TYPE.DAN:
			// Dan items use atlas 0 and lookups that ignore CharID, so they are shared across
			// characters.
			ItemImg.atlas = TitleUICtrl.GetInstance().GetAtlas(0);
			data = DataCtrl.GetInstance().GetDanData(Grade, ID);
			break;
		}
		
		Shop_SkinData shopData = null;
		
		switch (Type)
		{
		case TYPE.HEAD:
			shopData = DataCtrl.GetInstance().ShopDataList.GetHeadData(Grade, CharID, SubID);
			break;
			
		case TYPE.BODY:
			shopData = DataCtrl.GetInstance().ShopDataList.GetBodyData(Grade, CharID, SubID);
			break;
			
		case TYPE.ACC:
			shopData = DataCtrl.GetInstance().ShopDataList.GetAccData(Grade, CharID, SubID);
			break;
			
		case TYPE.DAN:
			shopData = DataCtrl.GetInstance().ShopDataList.GetManData(Grade, ID);
			break;
		}

		// Without a shop entry the slot's visuals are left as they were, and only the selection
		// marker is updated.
		if (shopData != null)
		{
			Text = LocalizeCtrl.GetInstance().GetText(shopData.TextID);

			// Non-null owned data means the player has the item, so the lock and price are hidden
			// and the localized name is shown.
			if (data != null)
			{
				LockImg.gameObject.SetActive(false);
				CostImg.gameObject.SetActive(false);

				Label_Cost.text = string.Empty;
				Label_Text.text = Text;
			}
			else
			{
				LockImg.gameObject.SetActive(true);

				IsCash = shopData.IsCash;
				CostImg.gameObject.SetActive(true);
			

				IsBuy = shopData.IsBuy;

				// A locked item that cannot be bought shows neither price nor text, only the lock.
				if (IsBuy == true)
				{
					if (IsCash == true)
					{
						CostImg.spriteName = "gem";
					}
					else
					{
						CostImg.spriteName = "coin_01_size_small";
					}

					Cost = shopData.Cost;

					Label_Cost.text = Cost.ToString();
					Label_Text.text = string.Empty;
				}
				else
				{
					CostImg.gameObject.SetActive(false);
					Label_Cost.text = string.Empty;
					Label_Text.text = string.Empty;
				}
			}
		

			switch (Type)
			{
			case TYPE.HEAD:
				// For example, CharID 2, Grade 2 and SubID 3 give "Ele_Face_R_3".
				ItemImg.spriteName = GetCharacterType(CharID) + "_Face_" + GetGradeToStr(Grade) + "_" + SubID;
				break;
				
			case TYPE.BODY:
				// GetGradeToStr runs while this name is built, so the background and badge changes
				// below override the ones it made for body slots.
				ItemImg.spriteName = GetCharacterType(CharID) + "_Body_" + GetGradeToStr(Grade) + "_" + SubID;
				BGImg.spriteName = "Shop_Common_Icon_BG1";

				GrideImg_1.gameObject.SetActive(false);
				GrideImg_2.gameObject.SetActive(false);
                break;
				
			case TYPE.ACC:
				ItemImg.spriteName = GetCharacterType(CharID) + "_Acc_" + GetGradeToStr(Grade) + "_" + SubID;
				break;
				
			case TYPE.DAN:
				ItemImg.spriteName = "All_Dan_" + GetGradeToStr(Grade) + "_" + ID;
				break;
			}

			// Resizes the widget to the new sprite's native size.
			ItemImg.MakePixelPerfect();
		}

		// Runs even when no shop entry exists, so the marker still tracks the equipped item.
		SetSelectImg();
    }



    /// <summary>
    /// An id outside 1 to 5 returns null, which string concatenation treats as empty, giving names
    /// such as "_Face_N_1".
    /// </summary>
    string GetCharacterType(int id)
    {
        switch(id)
        {
            case 1 :
                return "Cat";

            case 2 :
                return "Ele";

            case 3:
                return "Bear";

            case 4:
                return "Rud";

            case 5:
                return "Rab";
        }

        return null;
    }

    /// <summary>
    /// Besides returning the letter, this sets the background and shows the badges of the two other
    /// grades. Each badge is white if that grade is owned and grey (0.5) if not. Grade 1, for
    /// example, gets BG_C, then badge A lit by HasGrade(3) and badge B lit by HasGrade(2).
    /// </summary>
    string GetGradeToStr(int grade)
    {
		// Both badges are switched on first, and the grade 4 and fallback branches hide them
		// again.
		GrideImg_1.gameObject.SetActive(true);
		GrideImg_2.gameObject.SetActive(true);
		
        switch(grade)
        {
            case 1 :
				BGImg.spriteName = "Shop_Common_Icon_BG_C";

				GrideImg_1.spriteName = "Shop_Common_Icon_A";
				if (HasGrade(3) == true)
					GrideImg_1.color = Color.white;
				else
					GrideImg_1.color = new Color(0.5f, 0.5f, 0.5f);

				GrideImg_2.spriteName = "Shop_Common_Icon_B";
				if (HasGrade(2) == true)
					GrideImg_2.color = Color.white;
				else
					GrideImg_2.color = new Color(0.5f, 0.5f, 0.5f);
                return "N";

            case 2 :
				BGImg.spriteName = "Shop_Common_Icon_BG_B";
				
				GrideImg_1.spriteName = "Shop_Common_Icon_C";
				if (HasGrade(1) == true)
					GrideImg_1.color = Color.white;
				else
					GrideImg_1.color = new Color(0.5f, 0.5f, 0.5f);

				GrideImg_2.spriteName = "Shop_Common_Icon_A";
				if (HasGrade(3) == true)
					GrideImg_2.color = Color.white;
				else
					GrideImg_2.color = new Color(0.5f, 0.5f, 0.5f);
                return "R";

            case 3:
				BGImg.spriteName = "Shop_Common_Icon_BG_A";
				
				GrideImg_1.spriteName = "Shop_Common_Icon_B";
				if (HasGrade(2) == true)
					GrideImg_1.color = Color.white;
				else
					GrideImg_1.color = new Color(0.5f, 0.5f, 0.5f);

				GrideImg_2.spriteName = "Shop_Common_Icon_C";
				if (HasGrade(1) == true)
					GrideImg_2.color = Color.white;
				else
					GrideImg_2.color = new Color(0.5f, 0.5f, 0.5f);
                return "S";

            case 4:
				BGImg.spriteName = "Shop_Common_Icon_BG1";
				
				GrideImg_1.gameObject.SetActive(false);
				GrideImg_2.gameObject.SetActive(false);
                return "U";

        }

		// Reached for a grade outside 1 to 4: plain background, no badges, and null as the letter.
		BGImg.spriteName = "Shop_Common_Icon_BG1";
		
		GrideImg_1.gameObject.SetActive(false);
		GrideImg_2.gameObject.SetActive(false);

		return null;
    }

	/// <summary>
	/// Checks whether the player owns the same item at another grade, keeping CharID and SubID, or
	/// ID for Dan items. For CHARACTER it returns false.
	/// </summary>
	bool HasGrade(int grade)
	{
		switch (Type)
		{
		case TYPE.HEAD:
			if (DataCtrl.GetInstance().GetHeadData(grade, CharID, SubID) != null)
				return true;
			else
				return false;
			
		case TYPE.BODY:
			if (DataCtrl.GetInstance().GetBodyData(grade, CharID, SubID) != null)
				return true;
			else
				return false;
			
		case TYPE.ACC:
			if (DataCtrl.GetInstance().GetAccData(grade, CharID, SubID) != null)
				return true;
			else
				return false;
			
		case TYPE.DAN:
			if (DataCtrl.GetInstance().GetDanData(grade, ID) != null)
				return true;
			else
				return false;
		}

		return false;
	}

	/// <summary>
	/// The marker is on only when the character, sub ID and grade all match what SelectPlayInfo has
	/// equipped.
	/// </summary>
	void SetSelectImg()
	{
		switch (Type)
		{
		case TYPE.HEAD:
			if (DataCtrl.GetInstance().SelectPlayInfo.CharacterID == CharID &&
			    DataCtrl.GetInstance().SelectPlayInfo.HeadID == SubID &&
			    DataCtrl.GetInstance().SelectPlayInfo.HeadGrade == Grade)
			{
				SelectImg.SetActive(true);
			}
			else
				SelectImg.SetActive(false);
			break;
			
		case TYPE.BODY:
			if (DataCtrl.GetInstance().SelectPlayInfo.CharacterID == CharID &&
			    DataCtrl.GetInstance().SelectPlayInfo.BodyID == SubID &&
			    DataCtrl.GetInstance().SelectPlayInfo.BodyGrade == Grade)
			{
				SelectImg.SetActive(true);
			}
			else
				SelectImg.SetActive(false);
			break;
			
		case TYPE.ACC:
			if (DataCtrl.GetInstance().SelectPlayInfo.CharacterID == CharID &&
			    DataCtrl.GetInstance().SelectPlayInfo.ACCID == SubID &&
			    DataCtrl.GetInstance().SelectPlayInfo.ACCGrade == Grade)
			{
				SelectImg.SetActive(true);
			}
			else
				SelectImg.SetActive(false);
			break;
			
		case TYPE.DAN:
			// For DAN the equipped ManDelion ID and grade are compared with SubID and Grade.
			if (DataCtrl.GetInstance().SelectPlayInfo.CharacterID == CharID &&
			    DataCtrl.GetInstance().SelectPlayInfo.ManDelionID == SubID &&
			    DataCtrl.GetInstance().SelectPlayInfo.ManDelionGrade == Grade)
			{
				SelectImg.SetActive(true);
			}
			else
				SelectImg.SetActive(false);
			break;
		}
	}
}
