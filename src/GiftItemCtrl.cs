/*
 * Shows one entry of the gift list and lets the player act on it. SetData fills the name, the
 * message and the accept sprite from a GiftItemData, then calls OnEnable, which starts the picture
 * download unless one has already finished. The accept button posts a present send for PostType 3
 * or a present receive for PostType 1 or 2, naming the reply handler by string together with this
 * GameObject. On a reply with a message field the handler shows an error box. Otherwise it applies
 * any balance change and asks the gift panel to remove this entry by its SN and parent object.
 */
using UnityEngine;
using System.Collections;

//-----------------------------------------------------------------------------------------
// List데이터 구조
public class GiftItemCtrl : MonoBehaviour {
	public UITexture	UserPicture;
	public UILabel		UserName;
	public UILabel		LabelMsg;
	public UISprite		AcceptImg;

	public GiftItemData		infoData;
	
	/// <summary>
	/// Set when LoadImage ends, whether or not a download succeeded, so later enables do not start
	/// the download again.
	/// </summary>
	bool m_IsLoadImg;
	/// <summary>
	/// True only for PostType 3 entries; it decides which server call the accept button makes.
	/// </summary>
	bool m_IsRequest;
	
	//-----------------------------------------------------------------------------------------
	public void SetData(GiftItemData data)
	{
		infoData = data;
		// Reset first so that a second SetData for a coin or cash entry does not keep the send
		// path of an earlier heart entry.
		m_IsRequest = false;
		
		UserName.text = infoData.UserName;
		
		// A PostType other than 1, 2 or 3 leaves the sprite and message text as they were.
		switch(infoData.PostType) {
					
		case 3 :	// 하트
			AcceptImg.spriteName = "FB_UI_Friend_Send_1";
			m_IsRequest = true;
			LabelMsg.text = LocalizeCtrl.GetInstance().GetText("FACEBOOK_MESSAGE_02");
			break;
		
		case 1 :	// 코인
		case 2 :	// 캐쉬
			AcceptImg.spriteName = "FB_UI_Post_Accept";
			LabelMsg.text = LocalizeCtrl.GetInstance().GetText("FACEBOOK_MESSAGE_10");
			break;
		}
		
		// Called directly because SetData can run while the object is already active, and Unity
		// does not call OnEnable again in that case.
		OnEnable();
	}
	
	//-----------------------------------------------------------------------------------------
	void OnEnable()
	{
		if(!m_IsLoadImg)
			StartCoroutine(LoadImage());
	}

	//-----------------------------------------------------------------------------------------
	void BT_Event(GameObject o)
	{
		switch(o.name) {
		case "BT_Accept" :
			if(m_IsRequest) {
				CallPresentSend();
			} else {
				CallPresentReceive();
			}
			break;
			
		case "BT_Remove" :
			// Removal is delegated to the gift panel, which receives the entry SN and this
			// object's parent.
			TitleUICtrl.GetInstance().GetGiftUI().GetComponent<GiftUICtrl>().RemoveItem(infoData.SN, transform.parent.gameObject);
			break;
		}
	}

	//-----------------------------------------------------------------------------------------
	IEnumerator LoadImage()
	{
		// Tries the download up to five times; a failed try simply retries, and after five
		// failures the picture keeps its current texture.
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
	// 선물보내기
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
			// Any reply with a message field counts as an error: the result field is shown as the
			// code, and the entry stays in the list.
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
		
		// Reached only on success, so the entry leaves the list after the present is sent.
		TitleUICtrl.GetInstance().GetGiftUI().GetComponent<GiftUICtrl>().RemoveItem(infoData.SN, transform.parent.gameObject);
	}

	//-----------------------------------------------------------------------------------------
	// 선물받기
	void CallPresentReceive()
	{
		GameCtrl.LodingMessage(true, "Loading...");
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		form.AddField("nPostListSN", infoData.SN);

		NetCtrl.Instance.SendServerMessage("setPresentReceive", form, "CallBackPresentReceive", this.gameObject);
	}
	void CallBackPresentReceive(string data)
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
		// ItemCount is assigned, not added. Type 1 overwrites the coin count, type 2 overwrites
		// the jewel count, and type 3 is passed to the token counter; any other type changes no
		// balance, but the entry is still removed.
		int type = int.Parse(json.GetField("PostType").ToString());
		int itemCnt = int.Parse(json.GetField("ItemCount").ToString());
		
		switch(type) {
		case 1 :
			DataCtrl.GetInstance().Coin = itemCnt;
			TitleUICtrl.GetInstance().CommonUI.UpdateCoin();
			break;
			
		case 2 :
			DataCtrl.GetInstance().Jewel = itemCnt;
			TitleUICtrl.GetInstance().CommonUI.UpdateCash();
			break;
			
		case 3 :	// 토큰
			TitleUICtrl.GetInstance().CommonUI.SetTokenCnt(itemCnt);
			break;
		}
		
		TitleUICtrl.GetInstance().GetGiftUI().GetComponent<GiftUICtrl>().RemoveItem(infoData.SN, transform.parent.gameObject);
	}
}
