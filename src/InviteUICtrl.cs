/*
 * Handles the invite panel's buttons. Tab buttons hide the title panels and show one panel. Invite
 * buttons send an invitation by email, Kakao link, Facebook request or SMS. The Facebook path
 * first queries the friend list through the Graph API and refills the shared invite-friend
 * collection from the JSON reply. It then joins the friend IDs with commas and hands that string
 * to CallRequestInvite.
 */
using UnityEngine;
using System.Collections.Generic;

public class InviteUICtrl : MonoBehaviour {
	//-----------------------------------------------------------------------------------------
	void BT_Event(GameObject o)
	{
		switch(o.name) {
		case "BT_Back" :	// 뒤로가기
			TitleUICtrl.GetInstance().AllHide();
			TitleUICtrl.GetInstance().GetMainRankUI().SetActive(true);
			break;
			
		case "BT_Tap_GiftBox" :	// 선물보내기
			TitleUICtrl.GetInstance().AllHide();
			TitleUICtrl.GetInstance().GetGiftUI().SetActive(true);
			break;
			
		case "BT_Tap_Invite" :	// 초대
			TitleUICtrl.GetInstance().AllHide();
			TitleUICtrl.GetInstance().GetInviteUI().SetActive(true);
			break;
			
		case "BT_Tap_Request" :	// 선물부탁
			TitleUICtrl.GetInstance().AllHide();
			TitleUICtrl.GetInstance().GetRequestUI().SetActive(true);
			break;
			
		case "BT_Invite_Email" :	// 초대 이메일
			// The same localized text is used as the subject and as the first line of the body,
			// with the store links after it.
			GameCtrl.SendEmail(string.Empty, LocalizeCtrl.GetInstance().GetText("FACEBOOK_MESSAGE_04"),
								string.Format("{0}\n\nIOS : http://itunes.apple.com/app/idYOUR_APP_ID \n\nAndroid : https://play.google.com/store/apps/details?id=com.pribenex.findingwind",
								LocalizeCtrl.GetInstance().GetText("FACEBOOK_MESSAGE_04")));
			break;
			
		case "BT_Invite_Kakao" :	// 초대 카카오
			KakaoLink.Instance.SendAppDataLink("같이게임해요", "FindingWind",
												"market://details?id=com.pribenex.findingwind",
												string.Empty,
												string.Empty);
			break;
			
		case "BT_Invite_FaceBook" :	// 초대 페이스북
			// Without a Facebook login no query is made, and a message box asks the player to log
			// in.
			if(FaceBookServiceCtrl.GetInstance().IsLogin) {
				GameCtrl.LodingMessage(true, "Loading...");
				FaceBookServiceCtrl.GetInstance().CallGraphAPI(
					FaceBookServiceCtrl.GetInstance().QueryInviteFriendList,
					(string data) => {
						// A null or empty reply only clears the loading message; no invitation is
						// sent.
						if(data == null || data.Length == 0) {
							GameCtrl.LodingMessage(false, string.Empty);
							return;
						}
						
						GameCtrl.DebugPrint("InviteFriendJsonData : " + data);

						JSONObject json = new JSONObject(data);
						// Cleared before refilling, so the collection holds only the friends from
						// this reply, keyed by user id.
						DataCtrl.GetInstance().FBUserInviteFriendList.Clear();
						// Each element of the reply is read as an object with id, name and
						// picture.data.url fields.
						for(int i = 0; i < json.list.Count; i++) {
							JSONObject item = json.list[i] as JSONObject;
							JSONObject item_picture = item.GetField("picture");
							JSONObject item_data = item_picture.GetField("data");

							FBUserData fbUserData = new FBUserData();
							fbUserData.UserID = item.GetField("id").ToString();
							fbUserData.UserName = item.GetField("name").ToString();
							fbUserData.PictureURL = item_data.GetField("url").ToString();
							DataCtrl.GetInstance().FBUserInviteFriendList.Add(fbUserData.UserID, fbUserData);
						}
						
						// Builds the id list with a comma before every entry after the first: ids
						// 111, 222 and 333 give 111,222,333, and an empty collection gives an
						// empty string.
						string userIDs = string.Empty;
						int index = 0;
						foreach(KeyValuePair<string, FBUserData> pair in DataCtrl.GetInstance().FBUserInviteFriendList) {
							if(index > 0)
								userIDs += ",";
							
							userIDs += pair.Value.UserID;
							index++;
						}
						// The loading message is cleared before the request starts, because the
						// request callback below does nothing.
						GameCtrl.LodingMessage(false, string.Empty);
						CallRequestInvite(userIDs);
					});
			} else {
				GameCtrl.ShowMessageBox("Invite", "Facebook login is required.", false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
			}
			break;
			
		case "BT_Invite_SMS" :	// 초대 SMS
			// When IsSendSMS returns false, an error box is shown instead of sending.
			if(GameCtrl.IsSendSMS()) {
				GameCtrl.SendSMS(string.Empty,
									string.Format("{0}\n\nIOS : http://itunes.apple.com/app/idYOUR_APP_ID \n\nAndroid : https://play.google.com/store/apps/details?id=com.pribenex.findingwind",
									LocalizeCtrl.GetInstance().GetText("FACEBOOK_MESSAGE_04")));
			} else {
				GameCtrl.ShowMessageBox("SMS Error", "SMS service is not available in Terminal.", false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
			}
			break;
		}
	}

	//-----------------------------------------------------------------------------------------
	// 초대요청 버튼 클릭시
	void CallRequestInvite(string friendData)	// 초대 Facebook
	{
		// Passes 3 as the first argument and the comma-joined ids as the recipients; the result
		// callback is ignored.
		FaceBookServiceCtrl.GetInstance().CallSendRequest(3, friendData,
														LocalizeCtrl.GetInstance().GetText("FACEBOOK_MESSAGE_04"),
														(string data) => {
														});
	}
}
