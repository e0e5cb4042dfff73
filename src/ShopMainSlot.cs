/*
 * Shows the player's selected head, body, accessory or Dan item on a shop slot, rebuilding the
 * sprite name from the selected player info on each enable. CHARACTER slots get only
 * MakePixelPerfect.
 */
using UnityEngine;

public class ShopMainSlot : MonoBehaviour {

	public UISprite ItemImg;
	/// <summary>
	/// Uses this class's own TYPE enum, which is separate from ShopSlotCtrl.TYPE.
	/// </summary>
	public TYPE Type;

	public enum TYPE{
		CHARACTER,
		HEAD,
		BODY,
		ACC,
		DAN,
	}

	void OnEnable(){
		switch(Type){
		case TYPE.HEAD:
			ItemImg.atlas = TitleUICtrl.GetInstance().GetAtlas(DataCtrl.GetInstance().SelectPlayInfo.CharacterID);
			// The name joins character prefix, part, grade letter and ID: CharacterID 2, HeadGrade
			// 3 and HeadID 5 give "Ele_Face_S_5".
			ItemImg.spriteName = GetCharacterType(DataCtrl.GetInstance().SelectPlayInfo.CharacterID)+"_Face_"+GetGradeToStr(DataCtrl.GetInstance().SelectPlayInfo.HeadGrade)+"_"+DataCtrl.GetInstance().SelectPlayInfo.HeadID;
			break;
		case TYPE.BODY:
			ItemImg.atlas = TitleUICtrl.GetInstance().GetAtlas(DataCtrl.GetInstance().SelectPlayInfo.CharacterID);
			ItemImg.spriteName = GetCharacterType(DataCtrl.GetInstance().SelectPlayInfo.CharacterID)+"_Body_"+GetGradeToStr(DataCtrl.GetInstance().SelectPlayInfo.BodyGrade)+"_"+DataCtrl.GetInstance().SelectPlayInfo.BodyID;
			break;
		case TYPE.ACC:
			ItemImg.atlas = TitleUICtrl.GetInstance().GetAtlas(DataCtrl.GetInstance().SelectPlayInfo.CharacterID);
			// An ACCID of 0 or less hides the image instead of naming a sprite.
			if(DataCtrl.GetInstance().SelectPlayInfo.ACCID > 0){
				ItemImg.gameObject.SetActive(true);
				ItemImg.spriteName = GetCharacterType(DataCtrl.GetInstance().SelectPlayInfo.CharacterID)+"_Acc_"+GetGradeToStr(DataCtrl.GetInstance().SelectPlayInfo.ACCGrade)+"_"+DataCtrl.GetInstance().SelectPlayInfo.ACCID;
			}
			else{
				ItemImg.gameObject.SetActive(false);
			}
			break;
		case TYPE.DAN:
			ItemImg.atlas = TitleUICtrl.GetInstance().GetAtlas(0);
			ItemImg.spriteName = "All_Dan_"+GetGradeToStr(DataCtrl.GetInstance().SelectPlayInfo.ManDelionGrade)+"_"+DataCtrl.GetInstance().SelectPlayInfo.ManDelionID;
			break;
		}
		ItemImg.MakePixelPerfect();
	}

	private string GetCharacterType(int id){
		switch(id){
		case 1:
			return "Cat";
		case 2:
			return "Ele";
		case 3:
			return "Bear";
		case 4:
			return "Rud";
		case 5:
			return "Rab";
		}
		// Unknown IDs return null, which string concatenation treats as empty, giving names such
		// as "_Face_N_1".
		return null;
	}

	private string GetGradeToStr(int grade){
		switch(grade){
		case 1:
			return "N";
		case 2:
			return "R";
		case 3:
			return "S";
		case 4:
			return "U";
		}
		return null;
	}
}
