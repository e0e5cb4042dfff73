/*
 * Shows a rank change between the player and another user. SetData stores both IDs and levels;
 * OnEnable then opens the window, loads the profile images and runs a timed animation that ends by
 * closing it. SetData must run before enabling, because OnEnable reads the stored IDs. Disabling
 * passes control on to the completed-achievement display.
 */
using UnityEngine;
using System.Collections;

public class ChangeRankUI : UIAnimation {

	public UITexture MyUserImg 			= null;
	public UILabel Label_MyRank 		= null;
	
	public UITexture YouUserImg			= null;
	public UILabel Label_YouRank 		= null;
	
	
	public GameObject RotBG				= null;
	
	string _MyID;
	string _YouID;
	
	void OnEnable()
	{
		RotBG.SetActive(false);
		OpenWindowAni();
		
		
		StartCoroutine(CoAnimation());
		
		if(!GameCtrl.IsGuest)
		{
			StartCoroutine(InGameUICtrl.GetInstance().LoadImage(MyUserImg, _MyID));
		}
		
		if(!string.IsNullOrEmpty(_YouID))
		{
			StartCoroutine(InGameUICtrl.GetInstance().LoadImage(YouUserImg, _YouID));
		}
	}
	
	void OnDisable()
	{
		InGameUICtrl.GetInstance().ShowComplateAchivement();
	}
	
	IEnumerator CoAnimation()
	{
		yield return new WaitForSeconds(1f);
		
		animation.Play();
		
		while(animation.isPlaying)
		{
			yield return null;
		}
		
		RotBG.SetActive(true);
		
		yield return new WaitForSeconds(3f);
	
		CloseWindowAni();
	}
	
	public void SetData(string myID, int myLevel, string youID, int youLevel) {
		_MyID 				= myID;
		_YouID				= youID;
		
		Label_MyRank.text 	= myLevel.ToString();
		Label_YouRank.text 	= youLevel.ToString();
		
	}
}
