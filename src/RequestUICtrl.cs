/*
 * Lists friends returned by the friend-list service when the panel is enabled. Each JSON entry
 * becomes a RequestItemData, and one RequestItemCtrl item is added to the grid per entry.
 * Disabling the panel clears both the data and the grid, so every opening starts fresh. The tab
 * buttons hide all screens and then show the chosen one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class RequestItemData
{
	public string 	UserID;
	public string	UserName;
	public string	PictureUrl;
	
	/// <summary>
	/// True unless the FriendGiftConfirm field reads "0".
	/// </summary>
	public bool		IsBlocked;
	/// <summary>
	/// Parsed from the friend's present and request cool-time fields.
	/// </summary>
	public int		SendTime;
	public int		ReuqestTime;
}

public class RequestUICtrl : MonoBehaviour
{
	public UIDraggablePanel DraggablePanel;
	public UIGrid Grid;
	public GameObject RequestItem;
	
	public List<RequestItemData> listItem = new List<RequestItemData>();
	
	private void BT_Event(GameObject o)
	{
		// Every button hides all screens first, including this one, so the Request tab reopens it
		// and triggers a new fetch through OnEnable.
		TitleUICtrl.GetInstance().AllHide();
		
		switch(o.name)
		{	
        case "BT_Back":
            TitleUICtrl.GetInstance().GetMainRankUI().SetActive(true);
            break;
		case "BT_Tap_GiftBox":				TitleUICtrl.GetInstance().GetGiftUI().SetActive(true);		break;
		case "BT_Tap_Invite":				TitleUICtrl.GetInstance().GetInviteUI().SetActive(true);		break;
		case "BT_Tap_Request":				TitleUICtrl.GetInstance().GetRequestUI().SetActive(true);	break;
		}
	}
	
	void OnEnable()
	{
		CallFriendListToPresent();
	}
	
	void OnDisable()
	{
		listItem.Clear();
		
		foreach(Transform child in Grid.transform)
		{
			Destroy(child.gameObject);
		}
	}
	
	/// <summary>
	/// Deactivates the first child of each item whose world y lies outside -1.5 to 1, so only items
	/// near the visible area are drawn.
	/// </summary>
	void FixedUpdate()
	{
		for(int i=0; i<listItem.Count; ++i)
		{
			Transform item = Grid.transform.GetChild(i);
			
			if(item.position.y < -1.5f || item.position.y > 1)
			{
				item.GetChild(0).gameObject.SetActive(false);
			}
			else
			{
				item.GetChild(0).gameObject.SetActive(true);
			}	
		}	
	}
	
	/// <summary>
	/// 리스트화 실행
	/// </summary>
	public void ShowRank()
    {     
        for (int i = 0; i < listItem.Count; ++i)
        {
            GameObject item = NGUITools.AddChild(Grid.gameObject, RequestItem);
            RequestItemCtrl requestItem = item.GetComponentInChildren<RequestItemCtrl>();
			requestItem.SetData(listItem[i]);
        }

        Grid.Reposition();
        DraggablePanel.ResetPosition();
    }
	
	#region Server Call
	
	void CallFriendListToPresent()
	{
		GameCtrl.LodingMessage(true, "Loading...");
		
		// 하트 보내기 가능 친구 리스트 가져오기
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		
		NetCtrl.Instance.SendServerMessage("getFriendListToPresent", form, "CallBackFriendListToPresent", this.gameObject);		
	}
	
	void CallBackFriendListToPresent(string data)
	{		
		GameCtrl.LodingMessage(false, string.Empty);		
		// JSON 문자열 파싱..
        JSONObject j = new JSONObject(data);
		
		// A message field marks an error reply, which is shown with its result code.
		if(j.HasField("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : "+j.GetField("result").ToString(), j.GetField("message").ToString(), false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);			
			return;
		}
		
		// 넣어줄 list한테 보내줘서 데이터 삽입
		if(j.GetField("list").list.Count == 0)		return;
		
		listItem.Clear();	
		
		foreach(JSONObject info in j.GetField("list").list)
		{
			RequestItemData item 	= new RequestItemData();		
			item.UserID 			= info.GetField("FriendUserID").ToString();
			item.UserName			= info.GetField("FriendNickName").ToString();
			item.PictureUrl			= FaceBookServiceCtrl.GetInstance().GetUserPictureURL(item.UserID);
			// Any value other than "0" counts as blocked.
			item.IsBlocked			= info.GetField("FriendGiftConfirm").ToString()=="0"?false:true;
			item.SendTime			= int.Parse(info.GetField("FriendPresentCoolTime").ToString());
			item.ReuqestTime		= int.Parse(info.GetField("FriendRequestCoolTime").ToString());
			
			listItem.Add(item);	
		}
		
		ShowRank();
	}
	
	#endregion
}
