/*
 * Routes title button clicks by GameObject name after playing sound 0. Game start sets the loading
 * screen's target to the in-game scene and then loads the cut scene. The rank button toggles the
 * Facebook login, and the state button logs out.
 */
using UnityEngine;

public class MainTitleUICtrl : MonoBehaviour
{
	void BT_Event(GameObject o)
	{
		SoundCtrl.PlaySound(0);
		
		switch(o.name)
		{
		case "BT_GameStart":
			TitleUICtrl.GetInstance().GetLodingUI().GetComponent<LoadingUICtrl>().SetSceneType(LoadingUICtrl.SCENE_TYPE.SCENE_INGAME);
			TitleUICtrl.GetInstance().LoadCutScene();		
			
			break;	
		case "BT_Option":
			TitleUICtrl.GetInstance().AllHide();
			TitleUICtrl.GetInstance().GetOptionUI().SetActive(true);
			break;
		case "BT_Rank":
			
			if(FaceBookServiceCtrl.GetInstance().IsLogin)
				FaceBookServiceCtrl.GetInstance().LogOut();
			else
				FaceBookServiceCtrl.GetInstance().Login();					
			
			break;
		case "BT_Shop":
			
			TitleUICtrl.GetInstance().AllHide();
			TitleUICtrl.GetInstance().GetShopUI().SetActive(true);			
			break;
		case "BT_State": FaceBookServiceCtrl.GetInstance().LogOut();	break;
		}
	}
			
}
