/*
 * Shows the player's name, picture and rank next to a paged ranking list, and fetches one block of
 * entries at a time from the weekly or the total ranking service, chosen by IsWeekRank. A request
 * clears the list. CallBackGetRankList then fills listRankItem and the block counters from the
 * JSON reply, and ReLoadList waits briefly before ShowRank builds one grid item per entry and
 * scrolls to the stored drag amount. FixedUpdate hides items that are far off screen, and
 * OnDragFinished reads that visibility to find the list ends and request the neighbouring block. A
 * coroutine counts down the seconds until the ranking resets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MainRankUICtrl : MonoBehaviour {		
    
	public UIDraggablePanel RankPanel;
    public UIGrid RankGrid;
    public GameObject   RankItem;
	
	// 이름 /랭킹 정보
	public UILabel Label_MyRank;
	public UILabel Label_MyName;
		
	// 사진,, 배경
	public UITexture MyPicture;
	
	public GameObject FBMsgBG;
	public UILabel Label_FBMsgCount;
	
	// 보여주기 싫지만 NGUI의 한계가 여기 까지, 
	public bool IsWeekRank;
	
	/// <summary>
	/// Set to the player's own entry when the received block contains it, otherwise null.
	/// </summary>
	public RankIteminfo MyRankInfo;
	
	// 랭킹 초기화 남은 시간
	public UILabel Label_RankTime;
	
	//페이스북 포스팅 갯수
	private int						PostCount = 0;	
	//랭킹 리스트	
    public  List<RankIteminfo> listRankItem = new List<RankIteminfo>();
		
	//보여줄 랭킹 숫자
	public int RankListCount = 100;
	
	// Postion movement
	private bool m_IsLeftEnd;
	private bool m_IsRightEnd;
	/// <summary>
	/// Horizontal drag amount, where 0 is the start of the list and 1 is its end, applied after the
	/// grid is rebuilt.
	/// </summary>
	private float m_CurrMovePosX;
	/// <summary>
	/// Block number and total block count from the last reply; OnDragFinished keeps paging within 1
	/// to m_nTotalBlock.
	/// </summary>
	private int m_nCurrBlock;
	private int m_nTotalBlock;
	private int m_nMyRank;
	
	/// <summary>
	/// Seconds until the ranking resets; CoRankTime decrements it once per second.
	/// </summary>
	private int m_nRankEndTime;
	
	#region Ngui Grid Item Manage
	/// <summary>
	/// Paging needs two drags at the same end: the first sets the end flag and the second requests
	/// the adjacent block. Positive x momentum while the first item's child is active means the
	/// list is at its left end; negative momentum with the last item's child active means its right
	/// end.
	/// </summary>
	private void OnDragFinished()
	{
		if(RankPanel.currentMomentum.x > 0 && RankGrid.transform.GetChild(0).GetChild(0).gameObject.activeInHierarchy)
		{
			if(m_nCurrBlock <= 1) return;
			else
				m_IsRightEnd = false;
			
			if(m_IsLeftEnd)
			{
				// The previous block is loaded, so it is shown from its end.
				m_CurrMovePosX = 1;
				if(IsWeekRank)
					CallGetWeekRankList(m_nCurrBlock-1);
				else
					CallGetWorldRankList(m_nCurrBlock-1);
				
				m_IsLeftEnd = false;
			}
			else
			{
				m_IsLeftEnd = true;
			}
		}
		else if(RankPanel.currentMomentum.x < 0 && RankGrid.transform.GetChild(RankGrid.transform.childCount-1).GetChild(0).gameObject.activeInHierarchy)
		{
			if(m_nTotalBlock <= m_nCurrBlock)							return;
			else																					m_IsLeftEnd		= false;
			
			if(m_IsRightEnd)
			{
				// The next block is shown from its beginning.
				m_CurrMovePosX = 0;
				if(IsWeekRank)
					CallGetWeekRankList(m_nCurrBlock+1);
				else
					CallGetWorldRankList(m_nCurrBlock+1);
				m_IsRightEnd = false;
			}
			else
			{
				m_IsRightEnd = true;
			}
		}
	}
	
	/// <summary>
	/// The short wait lets Destroy, which Unity defers to the end of the frame, remove the old grid
	/// children before ShowRank adds and repositions new ones.
	/// </summary>
	IEnumerator ReLoadList()
	{
        yield return new WaitForSeconds(0.1f);     
        ShowRank();
	}

    /// <summary>
    /// Applied one short wait after ShowRank has repositioned the grid and reset the panel.
    /// </summary>
    IEnumerator MoveListPosition(float x, float y)
	{
        yield return new WaitForSeconds(0.1f);
        RankPanel.SetDragAmount(x,y,false);
	}
	#endregion
	
	/// <summary>
	/// 활성화 되었을때
	/// </summary>
	void OnEnable() 
	{
		TitleUICtrl.GetInstance().BG.GetComponentInChildren<UISprite>().spriteName = "maintitle_bg01";
		Label_MyName.text = GameCtrl.NickName;
		if(!GameCtrl.IsGuest)
			StartCoroutine(LoadMyImage());
		
		// Rebuilds the grid from the cached listRankItem without a new server request.
		if(TitleUICtrl.GetInstance().bIsCharSave)
			UpdateRankData();

		// Unity stops coroutines when the object is disabled, so a countdown with time left is
		// restarted here.
		if(m_nRankEndTime > 0)
			StartRankTime();
    }
	
	// 사진 불러오기
	IEnumerator LoadMyImage()
	{
		WWW www = new WWW(FaceBookServiceCtrl.GetInstance().GetUserPictureURL(FaceBookServiceCtrl.GetInstance().UserID));
		
		while(!www.isDone) 
		{
			yield return null;
		}
		
		if(www.error!=null)
		{
			MyPicture.mainTexture = TitleUICtrl.GetInstance().DefaultImg;
		}
		else
		{
			MyPicture.mainTexture = www.texture;
		}
	}	
	
	public void SetPostCount(int cnt)
	{
		PostCount = cnt;
		// Zero hides the badge and empties its label; any other value shows the badge with the
		// count.
		if(PostCount == 0)
		{
			FBMsgBG.SetActive(false);
			Label_FBMsgCount.text = string.Empty;	
		}
		else
		{
			FBMsgBG.SetActive(true);
			Label_FBMsgCount.text = PostCount.ToString();
		}
	}
	
	void BT_Event(GameObject o)
	{
		switch(o.name)
		{
		case "BT_MyInfo":	TitleUICtrl.GetInstance().GetMyStateUI().SetActive(true);	break;
		case "BT_FaceBook":
			
			if(FaceBookServiceCtrl.GetInstance().IsLogin)
			{			
				// Opening the gift screen clears the badge count.
				SetPostCount(0);
				TitleUICtrl.GetInstance().AllHide();
				TitleUICtrl.GetInstance().GetGiftUI().SetActive(true);
			}
			else
			{
				// 강제로 다시 로그인 시킨다.
				GameCtrl.ShowMessageBox("FindingWind", LocalizeCtrl.GetInstance().GetText("FACEBOOK_MESSAGE_05"), true, "UIManager", "LogOut", string.Empty, string.Empty, string.Empty, string.Empty);
			}
			
			break;
		case "BT_Option":
			TitleUICtrl.GetInstance().AllHide();
			TitleUICtrl.GetInstance().GetOptionUI().SetActive(true);	
			break;
		case "BT_Ready":
			TitleUICtrl.GetInstance().AllHide();
			TitleUICtrl.GetInstance().GetItemBuyUI().SetActive(true);
			break;
		case "BT_Shop":
			TitleUICtrl.GetInstance().AllHide();
			TitleUICtrl.GetInstance().GetShopUI().SetActive(true);
			TitleUICtrl.GetInstance().bIsCharSave = false;
			break;
		case "BT_Achievements":
			TitleUICtrl.GetInstance().AllHide();
			TitleUICtrl.GetInstance().GetAchievementsUI().SetActive(true);			
			break;
		case "BT_Info":
			
			break;
		}
	}
			
	/// <summary>
	/// With IsClear false, listRankItem is kept so the grid can be rebuilt from the same data.
	/// </summary>
	private void ResetList(bool IsClear = true)
	{
		if(IsClear) listRankItem.Clear();
		
		foreach(Transform child in RankGrid.transform)
		{
			Destroy(child.gameObject);
		}
	}
	
	/// <summary>
	/// Deactivates the first child of each item whose world x lies outside -3 to 3. OnDragFinished
	/// uses that active state to tell whether the first or last item is in view.
	/// </summary>
	void FixedUpdate()
	{
		if(RankGrid.transform.childCount == 0)	return;
		
		for(int i=0; i<listRankItem.Count; ++i)
		{
			Transform item = RankGrid.transform.GetChild(i);
			
			if(item.position.x < -3 || item.position.x > 3)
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
        // Adds one grid item per entry. ResetList empties the grid before each rebuild.
        for (int i = 0; i < listRankItem.Count; ++i)
        {
            GameObject item = NGUITools.AddChild(RankGrid.gameObject, RankItem);
            RankItemCtrl rankitem = item.GetComponentInChildren<RankItemCtrl>();
			rankitem.SetData(listRankItem[i]);
        }

        RankGrid.Reposition();
        RankPanel.ResetPosition();
		UpdateClipSize();
		
		StartCoroutine(MoveListPosition(m_CurrMovePosX, 0));
		
		// Runs after every rebuild: either the first tutorial or the daily reward check.
		if(GameCtrl.IsFirstTutorial)
		{
			TitleUICtrl.GetInstance().TutoUICtrl.StartTutorial();
		}
		else
		{
			TitleUICtrl.GetInstance().GetDayReward();		
		}
    }

	public void UpdateRankData()
	{				
		TitleUICtrl.GetInstance().bIsCharSave = false;
		ResetList(false);	
		StartCoroutine(ReLoadList());
	}
	
	void UpdateClipSize()
	{
		// Only registers OnDragFinished as the panel's drag-finished callback.
		RankPanel.onDragFinished = OnDragFinished;
	}
	
	/// <summary>
	/// Clears the list and requests block nIndex of the weekly ranking; the reply arrives in
	/// CallBackGetRankList. CallGetWorldRankList differs only in the service name.
	/// </summary>
	public void CallGetWeekRankList(int nIndex)
	{
		ResetList();
		
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		form.AddField("nBlock", nIndex);
		form.AddField("nRankListCount", RankListCount);
		
		NetCtrl.Instance.SendServerMessage("getWeekRankList", form, "CallBackGetRankList", this.gameObject);
		
		GameCtrl.LodingMessage(true, "Loading...");
	}
	
	public void CallGetWorldRankList(int nIndex)
	{
		ResetList();
	
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		form.AddField("nBlock", nIndex);
		form.AddField("nRankListCount", RankListCount);
		
		NetCtrl.Instance.SendServerMessage("getTotalRankList", form, "CallBackGetRankList", this.gameObject);
		
		GameCtrl.LodingMessage(true, "Loading...");
	}
	
	/// <summary>
	/// A reply with a message field is an error: it is shown with its result code and no state
	/// changes. Otherwise int.Parse throws if any numeric field is not an integer.
	/// </summary>
	void CallBackGetRankList(string data)
	{
		GameCtrl.LodingMessage(false, string.Empty);	
		
		// JSON 문자열 파싱..
        JSONObject j = new JSONObject(data);
		
		if(j.HasField("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : "+j.GetField("result").ToString(), j.GetField("message").ToString(), false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);			
			return;
		}
		
		m_nMyRank			= int.Parse(j.GetField("MyRank").ToString());
		Label_MyRank.text		= m_nMyRank.ToString();
		m_nCurrBlock		= int.Parse(j.GetField("CurrentBlock").ToString());
		m_nTotalBlock		= int.Parse(j.GetField("TotalBlock").ToString());
		m_nRankEndTime	= int.Parse(j.GetField("NextInitTime").ToString());
		
		JSONObject j_list = j.GetField("list");
		
		bool IsMyInfo = false;
		int Index = 0;
		MyRankInfo = null;
		
		//  Index 0부터 차곡차곡 들어가기 때문에 index는 해당 배열의 인덱스가 되는것.
		for(int i=0; i<j_list.list.Count; ++i)
		{
			JSONObject info = j_list[i];
			
			RankIteminfo t_info = new RankIteminfo();
			t_info.UserSN		= int.Parse(info.GetField("UserSN").ToString());
			t_info.UserID		= info.GetField("UserID").ToString();
			t_info.UserName 	= info.GetField("NickName").ToString();
			t_info.CharacterID	= int.Parse(info.GetField("CharacterSN").ToString());
			t_info.HeadID		= int.Parse(info.GetField("HeadSN").ToString());
			t_info.BodyID		= int.Parse(info.GetField("BodySN").ToString());
			t_info.DanID		= int.Parse(info.GetField("RiderSN").ToString());
			t_info.AccID		= int.Parse(info.GetField("AccessarySN").ToString());	
			t_info.rank			= int.Parse(info.GetField("Rank").ToString());	
			t_info.Score		= int.Parse(info.GetField("WeekScore").ToString());
			t_info.Distance		= int.Parse(info.GetField("WeekDistance").ToString());
			t_info.BestScore	= int.Parse(info.GetField("MaxScore").ToString());
			t_info.BestDistance	= int.Parse(info.GetField("MaxDistance").ToString());
			
			t_info.NationType	= info.GetField("NationType").ToString();
			t_info.UserMsg		= info.GetField("Comment").ToString();
			t_info.Level		= int.Parse(info.GetField("Level").ToString());
			
			t_info.UserPicture	= FaceBookServiceCtrl.GetInstance().GetUserPictureURL(t_info.UserID);
			
			listRankItem.Add(t_info);
			
			if(t_info.UserSN == GameCtrl.UserSN)
			{
				IsMyInfo = true;
				Index = i;						
				MyRankInfo = t_info; 
			}
		}
		
		// When the player is in this block, the list scrolls to their position: index 25 with
		// RankListCount 100 gives a drag amount of 0.25. Otherwise m_CurrMovePosX keeps its
		// previous value.
		if(IsMyInfo)
		{
			m_CurrMovePosX = ((float)Index/(float)RankListCount);
		}
		
		TitleUICtrl.GetInstance().Playerinfo.ResetClip();
		StartCoroutine(ReLoadList());

		StartRankTime();
	}
	
	/// <summary>
	/// Stopping by name first keeps only one countdown running, since two would each decrement
	/// m_nRankEndTime. StopCoroutine with a string only stops coroutines that were started by name.
	/// </summary>
	private void StartRankTime()
	{
		StopCoroutine("CoRankTime");
		
		StartCoroutine("CoRankTime");
	}
	
	/// <summary>
	/// Example: 90061 seconds gives 1 day with 3661 left, then 1 hour, 1 minute, and 90061 % 60 = 1
	/// second, shown as 1d 01h 01m 01s.
	/// </summary>
	IEnumerator CoRankTime()
	{
		while(m_nRankEndTime > 0)
		{
			int day 		= m_nRankEndTime/86400;
			int hour 		= (m_nRankEndTime - day*60*60*24) /3600;
			int minute 	= ((m_nRankEndTime - day *60*60*24) - hour*3600) / 60;
			int second 	= m_nRankEndTime % 60;
			
			Label_RankTime.text 	= string.Format("Ends In\n{0}d {1:00}h {2:00}m {3:00}s",day,hour,minute,second);
			m_nRankEndTime--;
			yield return new WaitForSeconds(1);	
		}
	}
}

/// <summary>
/// One ranking entry as parsed by CallBackGetRankList. Score and Distance hold the weekly values;
/// BestScore and BestDistance hold the maxima.
/// </summary>
[System.Serializable]
public class RankIteminfo
{
	public int UserSN;
	public int				CharacterID;
	public int				HeadID;
	public int				BodyID;
	public int				DanID;
	public int				AccID;
	
	//표시될 순위
	public int 				rank;
	public string			UserID;	
	public string 			UserMsg;
	public string 			UserPicture;
	public string			UserName;
	
	public int				Score;
	public int				Distance;
	public int				BestScore;
	public int				BestDistance;
	public string			NationType;
	public int 				Level;
}
