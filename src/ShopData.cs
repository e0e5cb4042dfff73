/*
 * Shop catalogue received as serializable lists, with lookups that return a matching entry or null
 * when none matches. Skin parts are found either by SkinSN or by the grade, character SN and SubSN
 * triple through the private Find. Dandelions match on grade and SN, and items and characters on
 * SN.
 */
using UnityEngine;
using System.Collections.Generic;

// 상점 카탈로그 (서버에서 받음)
[System.Serializable]
public class ShopData
{
	public List<Shop_SkinData> CharacterList = new List<Shop_SkinData>();
	public List<Shop_SkinData> HeadList = new List<Shop_SkinData>();
	public List<Shop_SkinData> BodyList = new List<Shop_SkinData>();
	public List<Shop_SkinData> AccList = new List<Shop_SkinData>();
	public List<Shop_SkinData> ManList = new List<Shop_SkinData>();
	public List<ShopBuyItemData> ItemList = new List<ShopBuyItemData>();
	public List<STCoustData> CashDataList = new List<STCoustData>();
	public List<STCoustData> GoldDataList = new List<STCoustData>();
	public List<STCoustData> TokenDataList = new List<STCoustData>();
	public int GoldRouletteCost;
	public int CashRouletteCost;

	public Shop_SkinData GetCharacterData(int id)
	{
		return CharacterList.Find(d => d.SN == id);
	}

	public Shop_SkinData GetHeadData(int skinSN)
	{
		return HeadList.Find(d => d.SkinSN == skinSN);
	}

	public Shop_SkinData GetHeadData(int grade, int id, int subSN)
	{
		return Find(HeadList, grade, id, subSN);
	}

	public Shop_SkinData GetBodyData(int skinSN)
	{
		return BodyList.Find(d => d.SkinSN == skinSN);
	}

	public Shop_SkinData GetBodyData(int grade, int id, int subSN)
	{
		return Find(BodyList, grade, id, subSN);
	}

	public Shop_SkinData GetAccData(int skinSN)
	{
		return AccList.Find(d => d.SkinSN == skinSN);
	}

	public Shop_SkinData GetAccData(int grade, int id, int subSN)
	{
		return Find(AccList, grade, id, subSN);
	}

	public Shop_SkinData GetManData(int skinSN)
	{
		return ManList.Find(d => d.SkinSN == skinSN);
	}

	/// <summary>
	/// No SubSN here, as a dandelion is told apart within its grade by SN alone.
	/// </summary>
	public Shop_SkinData GetManData(int grade, int id)
	{
		return ManList.Find(d => d.Grade == grade && d.SN == id);
	}

	public ShopBuyItemData GetItemData(int sn)
	{
		return ItemList.Find(d => d.SN == sn);
	}

	/// <summary>
	/// List.Find scans from the front, so among duplicate triples the earliest entry wins.
	/// </summary>
	Shop_SkinData Find(List<Shop_SkinData> list, int grade, int id, int subSN)
	{
		return list.Find(d => d.Grade == grade && d.SN == id && d.SubSN == subSN);
	}
}

// 캐릭터/머리/몸/장신구/민들레 스킨
[System.Serializable]
public class Shop_SkinData
{
	public int SN;				// 캐릭터 번호 (민들레는 등급 안의 번호)
	/// <summary>
	/// Key for the single-argument head, body, accessory and dandelion lookups.
	/// </summary>
	public int SkinSN;
	/// <summary>
	/// Variant number within a grade; the three-argument lookups match it, and RoulettePopWindow
	/// ends sprite names with it.
	/// </summary>
	public int SubSN;
	/// <summary>
	/// Expected to be 1..4: RoulettePopWindow turns it into a letter of "NRSU" and throws on
	/// anything else.
	/// </summary>
	public int Grade;
	public bool IsBuy;
	public bool IsCash;
	public int Cost;
	/// <summary>
	/// Localization key; RoulettePopWindow shows its text as the prize name.
	/// </summary>
	public string TextID;
	public float EnergyAdd;
	public float EnergyDec;
	public float CloudCrash;
	public float BlockCrash;
	public float MissileCrash;
	public float AddMagnetTime;
	public float AddDoubleCoinTime;
	public int AddShieldCnt;
	public float AddExp;
	public float EnergyMax;
	public float CharOptionValue;
	public float CrashAllValue;
}

// 업그레이드/소모 아이템
[System.Serializable]
public class ShopBuyItemData
{
	public enum TYPE
	{
		/// <summary>
		/// NONE is the zero value, so a Type field that is never set reads as NONE.
		/// </summary>
		NONE,
		ITEM_TIME,
		ENERGY_MAX,
		COIN_SCORE,
		BOOSTER,
		SHIELD,
		BOMB,
		REVIVE,
	}

	public int SN;
	public TYPE Type;
	public int Cost;
	public int Level;
	public float Value;
	public float NextValue;
}

// 골드/토큰/캐쉬 구매 상품
[System.Serializable]
public class STCoustData
{
	public int SN;
	public int nType;
	public int nBuyType;
	public int PriceKR;
	public float PriceUS;
	public int BuyCount;
	public string strPrice;
}
