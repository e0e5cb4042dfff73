/*
 * Lists gifts from the server post list in a scrolling grid. Enabling requests the list; the reply
 * fills listItem, and ShowRank adds one grid row per entry. Disabling clears the list and destroys
 * the rows. Accepting all gifts updates the coin, jewel and token counts in the shared top bar,
 * then clears and reloads the list. Tab buttons switch to the gift, invite or request screens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GiftUICtrl : MonoBehaviour {

	public UIDraggablePanel DraggablePanel;
	public UIGrid Grid;
	
	public GameObject GiftItem;
	
	/// <summary>
	/// FixedUpdate pairs entry i with grid child i, so the list and the rows must keep the same
	/// order and count.
	/// </summary>
	public List<GiftItemData> listItem = new List<GiftItemData>();
	
	void BT_Event(GameObject o){
		switch (o.name)
		{
			case "BT_Back":
				TitleUICtrl.GetInstance().AllHide();
				TitleUICtrl.GetInstance().GetMainRankUI().SetActive(true);
				break;
			
			case "BT_Tap_GiftBox":
				TitleUICtrl.GetInstance().AllHide();
				TitleUICtrl.GetInstance().GetGiftUI().SetActive(true);
				break;	
			
			case "BT_Tap_Invite":
				TitleUICtrl.GetInstance().AllHide();
				TitleUICtrl.GetInstance().GetInviteUI().SetActive(true);
				break;	
				
			case "BT_Tap_Request":
				TitleUICtrl.GetInstance().AllHide();
				TitleUICtrl.GetInstance().GetRequestUI().SetActive(true);
				break;
			
			case "BT_AllAccept":
				CallPresentReceiveAll();
				break;
			
		}
	}
	
	
	void OnEnable()
	{
		CallPostList();
	}
	
	void OnDisable()
	{
		listItem.Clear ();
		
		foreach(Transform t in Grid.transform)
		{
			// Destroy takes effect at the end of the frame, so the children are still present
			// until then.
			Destroy(t.gameObject);
		}
	}

	/// <summary>
	/// A row's first child is deactivated while its world y lies outside -1.5 to 1, so rows outside
	/// that band are not drawn.
	/// </summary>
	void FixedUpdate()
	{
		for(int i = 0; i < listItem.Count; i++){
			Transform item = Grid.transform.GetChild(i);
			
			if(item.position.y < -1.5f || item.position.y > 1f){
				item.GetChild(0).gameObject.SetActive(false);
			}else{
				item.GetChild(0).gameObject.SetActive(true);
			}
			
		}
	}

	public void ShowRank()
	{		
		for(int i = 0; i < listItem.Count; i++){
			
			GameObject o = NGUITools.AddChild(Grid.gameObject, GiftItem);
			GiftItemCtrl item = o.GetComponentInChildren<GiftItemCtrl>();
			
			item.SetData(listItem[i]);
		}
		
		// Reposition lays out the new rows, and ResetPosition moves the scroll panel back to its
		// start.
		Grid.Reposition ();
		DraggablePanel.ResetPosition();
	}
	
	/// <summary>
	/// Removes the first entry with this SN and destroys the given row. Repositioning waits 0.1
	/// seconds so the destroyed row has gone from the grid first.
	/// </summary>
	public void RemoveItem(int sn, GameObject o)
	{
		for(int i = 0; i < listItem.Count; i++)
		{
			if(listItem[i].SN == sn)
			{
				listItem.RemoveAt(i);
				break;
			}
		}
		
		Destroy(o);
		StartCoroutine(DelayReposition());
	}
	
	/// <summary>
	/// Finds the row whose item carries the SN and removes it through the overload above; no match
	/// leaves everything as it was.
	/// </summary>
	public void RemoveItem(int sn)
	{		
		
		for(int i = 0; i < Grid.transform.childCount; i++)
		{
			Transform t = Grid.transform.GetChild(i);
			GiftItemCtrl tempItem = t.gameObject.GetComponentInChildren<GiftItemCtrl>();
			
			if(tempItem.infoData.SN == sn)
			{
				RemoveItem(sn, t.gameObject);
				break;
			}
		}
		
		StartCoroutine(DelayReposition());
	}
	
	IEnumerator DelayReposition()
	{
		yield return new WaitForSeconds(0.1f);
		Grid.Reposition ();
	}

	void CallPostList()
	{
		GameCtrl.LodingMessage(true, "Loading...");
		
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
	
		NetCtrl.Instance.SendServerMessage("getPostList", form, "CallBackPostList", gameObject);
	}
	
	void CallBackPostList(string data)
	{
		GameCtrl.LodingMessage(false, string.Empty);
		
		JSONObject jsonData = new JSONObject(data);
		
		if(jsonData.HasField("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + jsonData.GetField("result").ToString(), jsonData.GetField("message").ToString()
			                        , false, string.Empty,string.Empty,string.Empty,string.Empty,string.Empty);
			
			return;
		}
		
		JSONObject postList = jsonData.GetField("list");
		
		// An empty list returns before clearing, so no rows are built.
		if(postList.list.Count == 0){
			return;
		}
		
		listItem.Clear ();
		
		foreach(JSONObject post in postList.list)
		{
			GiftItemData info = new GiftItemData();
			
			info.SN 			= int.Parse(post.GetField("PostListSN").ToString());
			info.UserID 		= post.GetField("FriendUserID").ToString();
			info.UserName 		= post.GetField("FriendNickName").ToString();
			info.PictureUrl 	= FaceBookServiceCtrl.GetInstance().GetUserPictureURL(info.UserID);
			// These two fields are read as numbers; the others are parsed from their text form.
			info.PostType 		= System.Convert.ToInt32(post.GetField("PostType").n);
			info.GiftType 		= System.Convert.ToInt32(post.GetField("ItemType").n);
			
			listItem.Add(info);
		}
		
		ShowRank ();
	}
	
	void CallPresentReceiveAll()
	{
		GameCtrl.LodingMessage(true, "Loading...");
		
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
	
		NetCtrl.Instance.SendServerMessage("setPresentReceiveAll", form, "CallBackPresentReceiveAll", gameObject);
	}
	
	void CallBackPresentReceiveAll(string data)
	{
		GameCtrl.LodingMessage(false, string.Empty);
		
		JSONObject jsonData = new JSONObject(data);
		
		if(jsonData.HasField("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + jsonData.GetField("result").ToString(),jsonData.GetField("message").ToString()
			                        , false, string.Empty,string.Empty,string.Empty,string.Empty,string.Empty);
			
			return;
		}
		
		int nGold 	= int.Parse(jsonData.GetField("GameMoney").ToString());
		int nCash  	= int.Parse(jsonData.GetField("CashMoney").ToString());
		int nToken	= int.Parse(jsonData.GetField("Stamina").ToString());
		
		DataCtrl.GetInstance().Coin = nGold;
		TitleUICtrl.GetInstance().CommonUI.UpdateCoin();
		
		DataCtrl.GetInstance().Jewel = nCash;
		TitleUICtrl.GetInstance().CommonUI.UpdateCash();
		
		TitleUICtrl.GetInstance().CommonUI.SetTokenCnt(nToken);
		
		// Calling OnDisable directly clears the list and destroys the rows, and the list is then
		// requested again to rebuild them.
		OnDisable();
		CallPostList();
	}
}
