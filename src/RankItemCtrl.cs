/*
 * Fills one ranking list item from a RankIteminfo: message, score, rank number and the character's
 * head, body, dandelion and accessory looks from the shop data. It then loads the user's picture
 * over the network. Clicking the item opens the user state screen with this entry.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class RankItemCtrl : MonoBehaviour {
	
	public PlayerInfo 	Playerinfo;
	public UISprite 		MsgImg;
	public UILabel 			LabelMsg;
	
	public UISprite			UserImgBG;
	public UITexture 		UserImg;
	public UILabel 			RankNumber;
	
	public UILabel			LabelScore;
	public UISprite			ArchiveImg;

	public RankIteminfo RankInfo;
	
	bool m_IsLoadImg;
	
	/// <summary>
	/// 랭킹 리스트에 콜렉션 해줄 플레이어 상세 정보 설정
	/// </summary>
	/// <param name='info'>
	/// 정보
	/// </param>
	public void SetData(RankIteminfo info)
	{
		RankInfo = info;
		LabelMsg.text = info.UserMsg;
		
		// 자신이 달성한 주간 기록인가 최고 기록인가		
		LabelScore.text = info.Score.ToString();
		
        SetRank(info.rank);
		
		// 캐릭터 모습 채인지		
		ChangeCharacter(info.CharacterID, info.HeadID, info.BodyID, info.AccID, info.DanID);
		
		// Called directly so the picture load starts once RankInfo and its URL are set.
		// m_IsLoadImg becomes true only when a load completes.
		OnEnable();
	}

    private void SetRank(int rank)
    {
        UserImgBG.spriteName = "Test_Photo_4";
		
        RankNumber.text = rank.ToString();
    }
	
	/// <summary>
	/// 캐릭터 교체
	/// </summary>
	private void ChangeCharacter(int id, int head, int body, int acc, int dan)
	{
		Shop_SkinData hd = DataCtrl.GetInstance().ShopDataList.GetHeadData(head);
		Shop_SkinData bd = DataCtrl.GetInstance().ShopDataList.GetBodyData(body);
		Shop_SkinData ad = DataCtrl.GetInstance().ShopDataList.GetAccData(acc);
		Shop_SkinData dd = DataCtrl.GetInstance().ShopDataList.GetManData(dan);
				
		Playerinfo.ChangeHead(id, hd.Grade, hd.SubSN, true);
		Playerinfo.ChangeBody(id, bd.Grade, bd.SubSN, true);
		
		Playerinfo.ChaangeDandelion(dd.Grade, dd.SN);
		// An accessory id of zero or less leaves the accessory unchanged and hides it.
		if(acc > 0)
		{
			Playerinfo.ChangeAcc(id, ad.Grade, ad.SubSN, true);	
		}

		if(acc > 0)			Playerinfo.Acc.gameObject.SetActive(true);
		else				Playerinfo.Acc.gameObject.SetActive(false);
		
		
		// Random.Range with int bounds excludes the maximum, so this picks bubble 1, 2 or 3.
		MsgImg.spriteName = "MainTitle_speech_bubble_"+UnityEngine.Random.Range(1,4);
	}
	
	void OnEnable()
	{
		if(!m_IsLoadImg)
		{
			StartCoroutine(LoadImage());
		}
	}
	
	IEnumerator LoadImage()
	{
		WWW www = new WWW(RankInfo.UserPicture);
		
		while(!www.isDone) 
		{
			yield return null;
		}
		
		// A failed download shows the shared default image.
		if(www.error!=null)
		{
			UserImg.mainTexture = TitleUICtrl.GetInstance().DefaultImg;
		}
		else
		{
			UserImg.mainTexture = www.texture;
		}
		m_IsLoadImg = true;	
	}
	
	void BT_Event(GameObject o)
	{
		UserStateUI ui = TitleUICtrl.GetInstance().GetUserStateUI().GetComponent<UserStateUI>();
		ui.gameObject.SetActive(true);
		ui.SetData(RankInfo);
	}
}
