using UnityEngine;
using System.Collections.Generic;

// 유저 정보와 상점 카탈로그를 가진 데이터 관리자
public class DataCtrl
{
	const float AD_TIME = 300f;		// 로비 광고 간격(초)
	const int AD_COUNT = 3;			// 광고를 보여줄 게임 횟수

	public int Coin;
	public int Jewel;
	public int GoldTicket;
	public int CashTicket;
	public bool IsBGM = true;
	public bool IsFX = true;

	public List<ItemData> CharacterList = new List<ItemData>();
	public List<ItemData> HeadItemList = new List<ItemData>();
	public List<ItemData> BodyItemList = new List<ItemData>();
	public List<ItemData> AccItemList = new List<ItemData>();
	public List<ItemData> DanItemList = new List<ItemData>();
	public List<BuyItemData> ItemList = new List<BuyItemData>();
	public Dictionary<string, FBUserData> FBUserAppFriendList = new Dictionary<string, FBUserData>();
	public Dictionary<string, FBUserData> FBUserInviteFriendList = new Dictionary<string, FBUserData>();

	public SelectPlayerInfoData SelectPlayInfo = new SelectPlayerInfoData();
	/// <summary>
	/// Filled in the constructor with CharacterID 1 to 5, one entry per slot.
	/// </summary>
	public SelectPlayerInfoData[] SelectCharacterDataList = new SelectPlayerInfoData[5];	// 캐릭터별 장착 정보 (CharacterID - 1)
	public ShopData ShopDataList = new ShopData();

	float m_AdTime;
	int m_AdCount;

	private static DataCtrl m_Instance = null;

	public static DataCtrl GetInstance()
	{
		if(m_Instance == null)
		{
			m_Instance = new DataCtrl();
		}
		return m_Instance;
	}

	DataCtrl()
	{
		for(int i = 0 ; i < SelectCharacterDataList.Length ; i++)
		{
			SelectCharacterDataList[i] = new SelectPlayerInfoData();
			SelectCharacterDataList[i].CharacterID = i + 1;
		}
	}

	#region Save / Load
	public void LoadGameData()
	{
		// Defaults to 1 so sound is on when nothing has been saved.
		IsBGM = PlayerPrefs.GetInt("IsBGM", 1) == 1;
		IsFX = PlayerPrefs.GetInt("IsFX", 1) == 1;
	}

	public void SaveGameData()
	{
		// Writing 0 stops GameCtrl from wiping all prefs on the next launch.
		PlayerPrefs.SetInt("IsNewUser", 0);
		PlayerPrefs.SetInt("IsBGM", IsBGM ? 1 : 0);
		PlayerPrefs.SetInt("IsFX", IsFX ? 1 : 0);
	}
	#endregion

	#region 보유 아이템
	public ItemData GetCharacterData(int id)
	{
		// List.Find returns null when nothing matches.
		return CharacterList.Find(d => d.ID == id);
	}

	public ItemData GetHeadData(int sn)
	{
		return HeadItemList.Find(d => d.SN == sn);
	}

	public ItemData GetHeadData(int grade, int id, int subID)
	{
		return Find(HeadItemList, grade, id, subID);
	}

	public ItemData GetBodyData(int sn)
	{
		return BodyItemList.Find(d => d.SN == sn);
	}

	public ItemData GetBodyData(int grade, int id, int subID)
	{
		return Find(BodyItemList, grade, id, subID);
	}

	public ItemData GetAccData(int sn)
	{
		return AccItemList.Find(d => d.SN == sn);
	}

	public ItemData GetAccData(int grade, int id, int subID)
	{
		return Find(AccItemList, grade, id, subID);
	}

	public ItemData GetDanData(int sn)
	{
		return DanItemList.Find(d => d.SN == sn);
	}

	public ItemData GetDanData(int grade, int id)
	{
		return DanItemList.Find(d => d.Grade == grade && d.ID == id);
	}

	ItemData Find(List<ItemData> list, int grade, int id, int subID)
	{
		return list.Find(d => d.Grade == grade && d.ID == id && d.SubID == subID);
	}

	public void SetCharacterData(int skinSN, int sn)
	{
		// Characters are stored with grade 0 and subID 0.
		AddItem(CharacterList, skinSN, 0, sn, 0);
	}

	public void SetHeadData(int skinSN, int grade, int sn, int subSN)
	{
		AddItem(HeadItemList, skinSN, grade, sn, subSN);
	}

	public void SetBodyData(int skinSN, int grade, int sn, int subSN)
	{
		AddItem(BodyItemList, skinSN, grade, sn, subSN);
	}

	public void SetAccData(int skinSN, int grade, int sn, int subSN)
	{
		AddItem(AccItemList, skinSN, grade, sn, subSN);
	}

	public void SetDanData(int skinSN, int grade, int sn)
	{
		// Dan items use sn as both ID and SubID.
		AddItem(DanItemList, skinSN, grade, sn, sn);
	}

	void AddItem(List<ItemData> list, int skinSN, int grade, int id, int subID)
	{
		// An SN already present is ignored; the existing entry stays unchanged. New entries always
		// start with Value 1.
		if(list.Exists(d => d.SN == skinSN)) return;

		ItemData data = new ItemData();
		data.SN = skinSN;
		data.ID = id;
		data.SubID = subID;
		data.Grade = grade;
		data.Value = 1;
		list.Add(data);
	}

	public BuyItemData GetItemData(int sn)
	{
		return ItemList.Find(d => d.ID == sn);
	}

	/// <summary>
	/// count replaces the stored value; it is not added to it.
	/// </summary>
	public void SetItemData(int sn, int count)
	{
		BuyItemData data = GetItemData(sn);
		if(data == null)
		{
			data = new BuyItemData();
			data.ID = sn;
			ItemList.Add(data);
		}
		data.Value = count;
	}

	public void RemoveItemData(int sn)
	{
		// Removes every entry with that ID.
		ItemList.RemoveAll(d => d.ID == sn);
	}
	#endregion

	#region 재화
	/// <summary>
	/// The Use methods have no lower bound; check with IsUse first or the balance can go negative.
	/// </summary>
	public void GainCoin(int value)			{ Coin += value; }
	public void UseCoin(int value)			{ Coin -= value; }
	public bool IsUseCoin(int value)		{ return Coin >= value; }

	public void GainCash(int value)			{ Jewel += value; }
	public void UseCash(int value)			{ Jewel -= value; }
	public bool IsUseCash(int value)		{ return Jewel >= value; }

	// 룰렛 티켓 : 사용할 장수를 받는다
	public void GainGoldTicket(int value)	{ GoldTicket += value; }
	public void UseGoldTicket(int value)	{ GoldTicket -= value; }
	/// <summary>
	/// Ticket checks reject counts of zero or less, while IsUseCoin(0) and IsUseCash(0) return
	/// true.
	/// </summary>
	public bool IsUseGoldTicket(int value)	{ return value > 0 && GoldTicket >= value; }

	public void GainCashTicket(int value)	{ CashTicket += value; }
	public void UseCashTicket(int value)	{ CashTicket -= value; }
	public bool IsUseCashTicket(int value)	{ return value > 0 && CashTicket >= value; }
	#endregion

	#region 광고
	// 로비에서 AD_TIME 초마다 true
	public bool IsAdTime()
	{
		// m_AdTime starts at 0, so the first true comes 300 s after startup. Each true restarts
		// the wait.
		if(Time.realtimeSinceStartup - m_AdTime < AD_TIME) return false;

		m_AdTime = Time.realtimeSinceStartup;
		return true;
	}

	// 게임 시작마다 카운트
	public void UseAdCount()
	{
		m_AdCount++;
	}

	// AD_COUNT 판마다 true
	public bool IsAdCount()
	{
		// After 3 or more UseAdCount calls this returns true once and resets the count to 0.
		if(m_AdCount < AD_COUNT) return false;

		m_AdCount = 0;
		return true;
	}
	#endregion
}
