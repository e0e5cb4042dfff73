/*
 * Shows one friend row with send and request buttons, each locked while its cooldown counts down.
 * SetData stores the row data and calls OnEnable. OnEnable restarts the picture download if needed
 * and one countdown coroutine per button. Each countdown decrements the row data every second and
 * unlocks its button at zero. A button press first sends a Facebook request; when that returns
 * non-empty data, it posts to the server. A successful reply for this friend sets the new cooldown
 * and calls OnEnable again, which restarts the countdowns.
 */
using UnityEngine;
using System.Collections;

//-----------------------------------------------------------------------------------------
// List데이터 구조
public class RequestItemCtrl : MonoBehaviour {
	public UITexture	UserPicture;
	public UILabel		UserName;
	public UISprite	SendImg;
	public UISprite	RequestImg;
	public UILabel		SendTime;
	public UILabel		RequestTime;

	public RequestItemData	infoData;

	/// <summary>
	/// A button works only while its flag is true; both start false and become true only when their
	/// countdown reaches zero.
	/// </summary>
	bool m_IsSend;
	bool m_IsRequest;
	
	bool m_IsLoadImg;
	
	//-----------------------------------------------------------------------------------------
	public void SetData(RequestItemData data)
	{
		infoData = data;
		
		UserName.text = infoData.UserName;
		
		OnEnable();
	}
	
	//-----------------------------------------------------------------------------------------
	void OnEnable()
	{
		// Stopping everything first keeps a repeated OnEnable from running two countdowns at once,
		// which would subtract two seconds each second. It also cancels an unfinished picture
		// download, which the next line restarts.
		StopAllCoroutines();
		if(!m_IsLoadImg)
			StartCoroutine(LoadImage());
		
		// A positive time locks the button and shows the waiting sprite; with zero the countdown
		// ends at once and unlocks it.
		if(infoData.SendTime > 0) {
			m_IsSend = false;
			SendImg.spriteName = "FB_UI_Friend_Send_2";
		}
		StartCoroutine(SendTimeUpdate());

		if(infoData.ReuqestTime > 0) {
			m_IsRequest = false;
			RequestImg.spriteName = "FB_UI_Friend_Request_2";
		}
		StartCoroutine(ReuqestTimeUpdate());
	}

	//-----------------------------------------------------------------------------------------
	void BT_Event(GameObject o)
	{
		switch(o.name) {
		case "BT_Send" :
			// A press while locked is ignored.
			if(!m_IsSend)
				return;
			
			FaceBookServiceCtrl.GetInstance().CallSendRequest(2, infoData.UserID,
																LocalizeCtrl.GetInstance().GetText("FACEBOOK_MESSAGE_03"),
															(string data) => {
																// An empty reply from the Facebook request stops
																// here, and no server call is made.
																if(data.Length == 0)
																	return;
																
																CallPresentSend();
															});
			break;
			
		case "BT_Request" :
			if(!m_IsRequest)
				return;
			
			FaceBookServiceCtrl.GetInstance().CallSendRequest(2, infoData.UserID,
																LocalizeCtrl.GetInstance().GetText("FACEBOOK_MESSAGE_02"),
															(string data) => {
																if(data.Length == 0)
																	return;
																
																CallPresentRequest();
															});
			break;
		}
	}
	
	//-----------------------------------------------------------------------------------------
	IEnumerator LoadImage()
	{
		// Tries the download up to five times; after five failures the picture keeps its current
		// texture.
		for(int i = 0; i < 5; i++) {
			WWW www = new WWW(infoData.PictureUrl);
			yield return www;
			
			if(www.error != null)
				continue;
			
			UserPicture.mainTexture = www.texture;
			break;
		}
		
		m_IsLoadImg = true;
	}
	
	//-----------------------------------------------------------------------------------------
	IEnumerator SendTimeUpdate()
	{
		// The row data is decremented in place, so a re-enabled row resumes from the remaining
		// time; no time is counted while the row is disabled.
		while(infoData.SendTime > 0) {
			// 시/분/초를 보여줌
			int h = (infoData.SendTime / 3600);
			int m = (infoData.SendTime % 3600) / 60;
			// Example: 3725 seconds gives h 1, m 2 and s 5 and shows 1h2m5s, while 65 seconds
			// shows 1m5s.
			int s = (infoData.SendTime % 3600) % 60 % 60;
			if(h > 0) {
				SendTime.text = string.Format("{0}h{1}m{2}s", h, m, s);
			} else if(m > 0) {
				SendTime.text = string.Format("{0}m{1}s", m, s);
			} else {
				SendTime.text = string.Format("{0}s", s);
			}
			// The label is written before the wait, so the last value shown is 1s, and then the
			// label clears.
			yield return new WaitForSeconds(1.0f);
			
			infoData.SendTime--;
		}
		
		// Reached once the time is zero or below, at once if it started there.
		SendImg.spriteName = "FB_UI_Friend_Send_1";
		SendTime.text = string.Empty;
		m_IsSend = true;
	}
	
	//-----------------------------------------------------------------------------------------
	IEnumerator ReuqestTimeUpdate()
	{
		// Same countdown as SendTimeUpdate, applied to the request button.
		while(infoData.ReuqestTime > 0) {
			// 시/분/초를 보여줌
			int h = (infoData.ReuqestTime / 3600);
			int m = (infoData.ReuqestTime % 3600) / 60;
			int s = (infoData.ReuqestTime % 3600) % 60 % 60;
			if(h > 0) {
				RequestTime.text = string.Format("{0}h{1}m{2}s", h, m, s);
			} else if(m > 0) {
				RequestTime.text = string.Format("{0}m{1}s", m, s);
			} else {
				RequestTime.text = string.Format("{0}s", s);
			}
			yield return new WaitForSeconds(1.0f);
			
			infoData.ReuqestTime--;
		}
		
		RequestImg.spriteName = "FB_UI_Friend_Request_1";
		RequestTime.text = string.Empty;
		m_IsRequest = true;
	}
	
	//-----------------------------------------------------------------------------------------
	void CallPresentSend()
	{
		GameCtrl.LodingMessage(true, "Loading...");
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		form.AddField("szFriendUserID", infoData.UserID);

		NetCtrl.Instance.SendServerMessage("setPresentSend", form, "CallBackPresentSend", this.gameObject);
	}
	void CallBackPresentSend(string data)
	{
		GameCtrl.LodingMessage(false, string.Empty);
		
		JSONObject json = new JSONObject(data);
		
		// Error 발생했을때
		if(json.HasField("message")) {
			GameCtrl.ShowMessageBox("ErrorCode : " + json.GetField("result").ToString(),
				json.GetField("message").ToString(),
				false,
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty);
			return;
		}
		
		// The cooldown is applied only if the reply names this row's friend; otherwise the reply
		// changes nothing.
		string szFriendUserID = json.GetField("FriendUserID").ToString();
		int coolTime = int.Parse(json.GetField("PresentCoolTime").ToString());
		if(szFriendUserID == infoData.UserID) {
			infoData.SendTime = coolTime;
			// OnEnable restarts both countdowns, which locks the send button for the new time.
			OnEnable();
		}
	}

	//-----------------------------------------------------------------------------------------
	void CallPresentRequest()
	{
		GameCtrl.LodingMessage(true, "Loading...");
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		form.AddField("szFriendUserID", infoData.UserID);

		NetCtrl.Instance.SendServerMessage("setPresentRequest", form, "CallBackPresentRequest", this.gameObject);
	}
	void CallBackPresentRequest(string data)
	{
		GameCtrl.LodingMessage(false, string.Empty);
		
		JSONObject json = new JSONObject(data);
		
		// Error 발생했을때
		if(json.HasField("message")) {
			GameCtrl.ShowMessageBox("ErrorCode : " + json.GetField("result").ToString(),
				json.GetField("message").ToString(),
				false,
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty);
			return;
		}
		
		string szFriendUserID = json.GetField("FriendUserID").ToString();
		// Same rule as the send reply, using RequestCoolTime for the request button.
		int coolTime = int.Parse(json.GetField("RequestCoolTime").ToString());
		if(szFriendUserID == infoData.UserID) {
			infoData.ReuqestTime = coolTime;
			OnEnable();
		}
	}
}
