using UnityEngine;

// 선택한 캐릭터와 장착 정보, 플레이 능력치
[System.Serializable]
public class SelectPlayerInfoData
{
	/// <summary>
	/// Unity serializes these public fields by name, so renaming one drops values already saved for
	/// it.
	/// </summary>
	public int CharacterID = 1;
	public int HeadID = 1;
	public int HeadGrade = 1;
	public int BodyID = 1;
	public int BodyGrade = 1;
	public int ACCID = 0;
	public int ACCGrade = 1;
	public int ManDelionID = 1;
	public int ManDelionGrade = 1;

	public float Gage_EnergyAdd;
	public float Gage_EnergyDec;
	public float EnergyMaxValue;
	public float CloudCrash;
	public float BlockCrash;
	public float MissileCrash;
	public float AddMagnetTime;
	public float AddDoubleCoinTime;
	public int AddShieldCnt;
	public float AddExp;
	public float TimeValue = 1f;		// 에너지 감소 주기(초)

	public int WeekScore;
	public int WeekDistance;
	public int BestScore;
	public int BestDistance;
	public int LevelValue;
	public float CurrExp;
	public float TotalExp;
	public float ExpValue;

	// 능력치 초기화 (캐릭터 변경 시 다시 계산)
	public void Init()
	{
		// Only the ability values go back to zero. IDs, grades, TimeValue, scores and experience
		// keep theirs.
		Gage_EnergyAdd = 0f;
		Gage_EnergyDec = 0f;
		EnergyMaxValue = 0f;
		CloudCrash = 0f;
		BlockCrash = 0f;
		MissileCrash = 0f;
		AddMagnetTime = 0f;
		AddDoubleCoinTime = 0f;
		AddShieldCnt = 0;
		AddExp = 0f;
	}
}

// 보유 스킨 (SN : 스킨 SN, ID : 캐릭터 번호, SubID : 스킨 번호)
[System.Serializable]
public class ItemData
{
	public int SN;
	public int ID;
	public int SubID;
	public int Grade;
	public int Value;
}

// 보유 아이템 (ID : 아이템 SN, Value : 개수)
[System.Serializable]
public class BuyItemData
{
	public int ID;
	public int Value;
	public int Level;
}

[System.Serializable]
public class FBUserData
{
	public string UserID;
	public string UserName;
	public string PictureURL;
}
