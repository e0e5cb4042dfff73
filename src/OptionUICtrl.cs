/*
 * Keeps the option toggle sprites in step with the saved BGM and sound-effect flags, and routes
 * option buttons by name. The logout and withdrawal buttons only open confirmation message boxes;
 * the actual action is named for UIManager.
 */
using UnityEngine;

public class OptionUICtrl : MonoBehaviour
{
	public UISprite BGM;
	public UISprite FX;
	public GameObject BT_LogOut;
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnEnable()
	{
		UpdateButtonState();
	}
	
	#region 버튼
	
	/// <summary>
	/// Each active sprite marks a setting that is on, and guests get no logout button. Game data is
	/// saved on every call, including each time the panel is enabled.
	/// </summary>
	void UpdateButtonState()
	{
		if(DataCtrl.GetInstance().IsBGM)	BGM.gameObject.SetActive(true);
		else								BGM.gameObject.SetActive(false);
		
		if(DataCtrl.GetInstance().IsFX)		FX.gameObject.SetActive(true);
		else								FX.gameObject.SetActive(false);
		
		if(GameCtrl.IsGuest)						BT_LogOut.SetActive(false);
		else										BT_LogOut.SetActive(true);
		DataCtrl.GetInstance().SaveGameData();
	}
	
	void BT_Event(GameObject o)
	{
		switch(o.name)
		{
		case "BT_Back":
			TitleUICtrl.GetInstance().AllHide();
			TitleUICtrl.GetInstance().GetMainRankUI().SetActive(true);
			break;
		case "BT_BGM":
			
			// Flips the flag and starts or stops background sound to match before the sprites
			// refresh.
			DataCtrl.GetInstance().IsBGM = !DataCtrl.GetInstance().IsBGM;
			if(DataCtrl.GetInstance().IsBGM)
			{
				SoundCtrl.PlayBGSound(true, 0);					
			}
			else
			{
				SoundCtrl.PlayBGSound(false, 0);								
			}
			UpdateButtonState();
			break;
		case "BT_FX":			
			DataCtrl.GetInstance().IsFX = !DataCtrl.GetInstance().IsFX;
			UpdateButtonState();
			break;			
		case "BT_Tutorial":
			GameCtrl.IsFirstTutorial = true;
			TitleUICtrl.GetInstance().GetLodingUI().GetComponent<LoadingUICtrl>().SetSceneType(LoadingUICtrl.SCENE_TYPE.SCENE_TUTORIAL);
			TitleUICtrl.GetInstance().LoadCutScene();
			break;
		case "BT_LogOut":
			GameCtrl.ShowMessageBox("FindingWind", LocalizeCtrl.GetInstance().GetText("FACEBOOK_MESSAGE_06"), true, "UIManager", "LogOut", string.Empty, string.Empty, string.Empty, string.Empty);
			break;
					
		case "BT_GameOut":		
			
			GameCtrl.ShowMessageBox("FindingWind", LocalizeCtrl.GetInstance().GetText("FACEBOOK_MESSAGE_07"), true, "UIManager", "CallUserWithDrawal", string.Empty, string.Empty, string.Empty, string.Empty);
			break;
		}
	}
	#endregion
}
