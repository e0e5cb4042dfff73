/*
 * Drives the shared top bar: currency and token labels, rank tabs, store shortcuts and a token
 * refill countdown. CallTokenTime fetches the cool time from the server, and Update ticks it down
 * once per real second. At zero it requests a token update, whose reply sets the new count and the
 * next cool time. CallTokenSpend sends a game start request guarded by m_bIsStart, and an error
 * reply re-opens that guard. The rank buttons switch the main rank view between the weekly friend
 * list and the world list.
 */
using UnityEngine;

public class CommonUICtrl : MonoBehaviour {

	public UILabel CashValue = null;
	public UILabel GoldValue = null;
	public UILabel TokenValue = null;
	public UILabel TokenTime = null;
	
	public UILabel LevelValue = null;
	public UILabel ExpValue = null;
	
	public UISlider ExpGage = null;
	
	public UISprite RankFriendImg = null;
	public UISprite RankWorldImg = null;
	
	public GameObject TokenEffect = null;
	
	/// <summary>
	/// At or above this count the countdown stops and the timer shows "MAX".
	/// </summary>
	public int MaxTokenCount = 10;
	
	int m_TokenCnt		= 0;
	/// <summary>
	/// Seconds left until the next token, as last reported by the server and ticked down locally.
	/// </summary>
	int m_TokenTime		= 0;
	
	/// <summary>
	/// Real time of the last tick; realtimeSinceStartup keeps counting when the time scale changes.
	/// </summary>
	float m_LastTime	= 0f;
	
	/// <summary>
	/// Cleared when a start request goes out and set again only by an error reply, so repeated taps
	/// send a single request.
	/// </summary>
	bool m_bIsStart		= true;
		
	void BT_Event(GameObject o){
		switch (o.name)
		{
			case "BT_RankFriend":
				
				if(!GameCtrl.IsGuest){
					CallWeekRank();
				}
				else{
					GameCtrl.ShowMessageBox("FindingWind", LocalizeCtrl.GetInstance().GetText("FACEBOOK_MESSAGE_05"), true, "UIManager", "LogOut");
				}
								
				break;
			
			case "BT_RankWorld":
				
				CallWorldRank();
				
				
				break;	
				
			case "BT_BuyCash":
				TitleUICtrl.GetInstance().AllHide();
				TitleUICtrl.GetInstance().GetBuyCashUI().SetActive(true);
				break;
				
			case "BT_BuyGold":
				TitleUICtrl.GetInstance().AllHide();
				TitleUICtrl.GetInstance().GetBuyGoldUI().SetActive(true);
				break;
				
			case "BT_BuyToken":
				TitleUICtrl.GetInstance().AllHide();
				TitleUICtrl.GetInstance().GetBuyTokenUI().SetActive(true);
				break;
		}
	}
	
	void OnEnable()
	{
		m_LastTime = Time.realtimeSinceStartup;
		
		if(GameCtrl.IsGuest)
		{
			// The rank view opens after 0.3 seconds: guests get the world rank, everyone else the
			// weekly friend rank.
			Invoke("CallWorldRank",0.3f);
		}
		else
		{			
			Invoke("CallWeekRank", 0.3f);
		}
		
	}

	// Update is called once per frame
	void Update () {
		
		// With a full token count the timer text is pinned to "MAX" and no ticking happens.
		if(m_TokenCnt >= MaxTokenCount)
		{
			TokenTime.text = "MAX";
			return;
		}
		
		// Ticks only while time remains; once it reaches zero it waits for the server reply to set
		// a new value.
		if(Time.realtimeSinceStartup - m_LastTime > 1f && m_TokenTime > 0)
		{
			m_LastTime = Time.realtimeSinceStartup;
			m_TokenTime -= 1;
			TokenTime.text = GetTimeToStr(m_TokenTime);
			
			if(m_TokenTime <= 0)
			{
				CallTokenUpdate();
			}
		}
	}
	
	void CallWeekRank()
	{
		TitleUICtrl.GetInstance().AllHide();
		TitleUICtrl.GetInstance().GetMainRankUI().SetActive(true);
				
		// Sprite names ending in "1" mark the selected tab.
		RankFriendImg.spriteName	= "MainTitle_Rank_f1";
		RankWorldImg.spriteName		= "MainTitle_rank_w";
		
		MainRankUICtrl main = TitleUICtrl.GetInstance().GetMainRankUI().GetComponent<MainRankUICtrl>();
		main.IsWeekRank = true;
		main.CallGetWeekRankList(0);
	}
	
	void CallWorldRank()
	{
		TitleUICtrl.GetInstance().AllHide();
		TitleUICtrl.GetInstance().GetMainRankUI().SetActive(true);	
		
		RankFriendImg.spriteName	= "MainTitle_Rank_f";
		RankWorldImg.spriteName		= "MainTitle_rank_w1";
		
		MainRankUICtrl main = TitleUICtrl.GetInstance().GetMainRankUI().GetComponent<MainRankUICtrl>();
		main.IsWeekRank = false;
		main.CallGetWorldRankList(0);
	}
		
	string GetTimeToStr(int time)
	{
		// 125 seconds gives "02:05"; more than 99 minutes prints extra digits.
		int min = time / 60;
		int sec = time % 60;
		
		return string.Format("{0}:{1}",min.ToString("00"), sec.ToString("00"));
		
	}
	
	public void SetTokenCnt(int cnt)
	{
		m_TokenCnt			= cnt;
		TokenValue.text	= m_TokenCnt.ToString ();
	}
	
	public int GetTokenCnt()
	{
		return m_TokenCnt;
	}
	
	public void UpdateCoin()
	{
		GoldValue.text = DataCtrl.GetInstance().Coin.ToString();
	}
	
	public void UpdateCash()
	{
		CashValue.text = DataCtrl.GetInstance().Jewel.ToString();
	}
		
	public void CallTokenTime()
	{
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
	
		NetCtrl.Instance.SendServerMessage("getStaminaCoolTime", form, "CallBackTokenTime", gameObject);
	}
	
	void CallBackTokenTime(string data)
	{
		JSONObject jsonData = new JSONObject(data);
		
		if(jsonData.HasField("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + jsonData.GetField("result").ToString(),jsonData.GetField("message").ToString()
			                        , false, string.Empty,string.Empty,string.Empty,string.Empty,string.Empty);
			
			return;
		}
		
		// A zero cool time with tokens below the maximum means a refill is due, so an update is
		// requested at once.
		m_TokenTime = int.Parse(jsonData.GetField("StaminaCoolTime").ToString());
		TokenTime.text = GetTimeToStr(m_TokenTime);
		
		if(m_TokenTime <= 0 && m_TokenCnt < MaxTokenCount)
		{			
			CallTokenUpdate();
		}
	}
		
	void CallTokenUpdate()
	{
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
	
		NetCtrl.Instance.SendServerMessage("setStaminaUpdate", form, "CallBackTokenUpdate", gameObject);
	}
	
	void CallBackTokenUpdate(string data)
	{
		JSONObject jsonData = new JSONObject(data);
		
		if(jsonData.HasField("message"))
		{
			// Result 405 stops the countdown and shows "MAX", 404 is ignored silently, and any
			// other error goes to a message box.
			if(int.Parse(jsonData.GetField("result").ToString()) == 405)
			{
				m_TokenTime = 0;
				TokenTime.text = "MAX";
				return;
			}
			
			if(int.Parse(jsonData.GetField("result").ToString()) == 404)
			{
				return;
			}
			
			GameCtrl.ShowMessageBox("ErrorCode : " + jsonData.GetField("result").ToString(),jsonData.GetField("message").ToString()
			                        , false, string.Empty,string.Empty,string.Empty,string.Empty,string.Empty);
			
			return;
		}
		
		SetTokenCnt(int.Parse(jsonData.GetField("Stamina").ToString()));
		m_TokenTime = int.Parse(jsonData.GetField("StaminaCoolTime").ToString());
		
		TokenTime.text = GetTimeToStr(m_TokenTime);
		
	}
	
	public void CallTokenSpend()
	{
		if(!m_bIsStart)
		{
			return;
		}
				
		WWWForm form = new WWWForm();
		form.AddField("nUserSN", GameCtrl.UserSN);
		form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		NetCtrl.Instance.SendServerMessage("setGameStart", form, "CallBackTokenSpend", gameObject);
		
		GameCtrl.LodingMessage(true, "Loading...");
		
		m_bIsStart = false;
		
		TitleUICtrl.GetInstance().bIsShowAd = false;
	}
	
	void CallBackTokenSpend(string data)
	{
		GameCtrl.LodingMessage(false, string.Empty);
		
		JSONObject jsonData = new JSONObject(data);
		
		if(jsonData.HasField("message"))
		{
			// Any error re-enables starting so the player can try again.
			m_bIsStart = true;
			
			// Here the result is compared as text, while the update reply parses it as a number.
			if(jsonData.GetField("result").ToString() == "406")
			{
				GameCtrl.ShowMessageBox(string.Empty, 
					LocalizeCtrl.GetInstance().GetText("CASH_MESSAGE_02"), false,
					string.Empty,string.Empty,string.Empty,string.Empty,string.Empty);
			}
			else
			{
				GameCtrl.ShowMessageBox("ErrorCode : " + jsonData.GetField("result").ToString(),jsonData.GetField("message").ToString()
				                        , false, string.Empty,string.Empty,string.Empty,string.Empty,string.Empty);
			}
			
			return;
		}
		
		SetTokenCnt(int.Parse(jsonData.GetField("Stamina").ToString()));
		m_TokenTime = int.Parse(jsonData.GetField("StaminaCoolTime").ToString());
		
		// The new count and cool time are stored before the token animation starts.
		TitleUICtrl.GetInstance().StartTokenAnimation();
	}
}
