/*
 * Level-up popup whose labels InGameUICtrl fills before activating it. It animates open when
 * enabled, and disabling it calls ShowRankFriendUI, so closing it moves the result popups on to
 * the rank step. Buttons are ignored while touch is locked; boasting posts a feed and closes only
 * in the post callback, and guests get a message instead.
 */
using UnityEngine;

public class LevelUPUI : UIAnimation
{	
	public UILabel		Label_Level;
	public UILabel		Label_Cash;
	public UILabel		Label_Gold;
	
	void OnEnable()
	{
		OpenWindowAni();
	}
	
	void OnDisable()
	{
		InGameUICtrl.GetInstance().ShowRankFriendUI();
	}
	
	void BT_Event( GameObject o )
	{
		if( !InGameUICtrl.GetInstance().bIsTouch )
			return;
		
		switch( o.name )
		{
			case "BT_Back" :
				
				CloseWindowAni();
				
				break;
			case "BT_Boast" :
				
				if( GameCtrl.IsGuest )
				{
					GameCtrl.ShowMessageBox( "FindingWind", LocalizeCtrl.GetInstance().GetText( "FACEBOOK_MESSAGE_09" ), false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty );
					return;
				}
				
				FaceBookServiceCtrl.GetInstance().CallSendFeed( "FindingWind", string.Format( LocalizeCtrl.GetInstance().GetText( "FACEBOOK_MESSAGE_01" ), Label_Level.text ), string.Empty, FaceBookServiceCtrl.GetInstance().GameIconURL, string.Empty, ( data ) => {
					
					CloseWindowAni();
					
				} );
				
				break;

		}
	}	
}
