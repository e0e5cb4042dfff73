/*
 * Shows the player's achievements in six tabs. Each time the panel is enabled it clears its lists
 * and grid rows, then posts the user's SN and auth code to the server. CallBackGetList parses the
 * reply into one summary list and six item lists, fills the reward gauges and the total score, and
 * opens the first tab. Tab buttons reach BT_Event by object name and call ShowItem. ShowItem
 * rebuilds the grid rows from the chosen list, and a short coroutine later lays the grid out
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class AchievementsUICtrl : MonoBehaviour {

	public UIDraggablePanel Panel;
	public UIGrid Grid;
	public GameObject Item;
	/// <summary>
	/// One slider per achievement type, matched by position to the entries of type_list;
	/// ShowRewardScore writes slider i from type i.
	/// </summary>
	public UISlider[] listRewardGage;
	public UILabel Label_TotalScore;

	/// <summary>
	/// Tab highlight sprites, indexed like the item lists; ShowItem hides them all and then enables
	/// only the one at nType.
	/// </summary>
	public UISprite[] listSelectImg;
	public UISprite SpriteMyIcon;
	public UILabel Label_MyScore;

	/// <summary>
	/// Sum of nRewordScore over all parsed types, rebuilt from zero by ShowRewardScore and shown in
	/// Label_TotalScore.
	/// </summary>
	[HideInInspector]
	public int MyTotalScore = 0;

	List<AchievementTypeData> _listAchType = new List<AchievementTypeData>();
	/// <summary>
	/// Item lists for tabs 0 to 5, filled from list_0 to list_5 and picked by the switch in
	/// ShowItem.
	/// </summary>
	List<AchievementItemData> _listItem0 = new List<AchievementItemData>();
	List<AchievementItemData> _listItem1 = new List<AchievementItemData>();
	List<AchievementItemData> _listItem2 = new List<AchievementItemData>();
	List<AchievementItemData> _listItem3 = new List<AchievementItemData>();
	List<AchievementItemData> _listItem4 = new List<AchievementItemData>();
	List<AchievementItemData> _listItem5 = new List<AchievementItemData>();

	/// <summary>
	/// Runs on every enable, so the data is fetched again on each visit; the lists stay empty until
	/// the server reply arrives.
	/// </summary>
	void OnEnable()
	{
		ResetList();
		CallGetList();
	}


	/// <summary>
	/// Leaves the panel blank while the request is pending: no cached entries, no grid rows and no
	/// tab highlighted.
	/// </summary>
	void ResetList()
	{
		_listAchType.Clear();
		_listItem0.Clear();
		_listItem1.Clear();
		_listItem2.Clear();
		_listItem3.Clear();
		_listItem4.Clear();
		_listItem5.Clear();
		
		foreach (Transform child in Grid.transform)
			Destroy(child.gameObject);
		
		for (int i=0; i<listSelectImg.Length; i++)
			listSelectImg[i].gameObject.SetActive(false);
	}

	#region - BT_Event -
	/// <summary>
	/// Dispatches clicks by the clicked object's name, so renaming a button in the scene stops its
	/// case from matching. BT_Menu_n opens tab n-1 with its header sprite name.
	/// </summary>
	void BT_Event (GameObject o)
	{
		switch (o.name)
		{
		case "BT_Back":
			TitleUICtrl.GetInstance ().AllHide ();
			TitleUICtrl.GetInstance ().GetMainRankUI ().SetActive (true);
			break;
		case "BT_Menu_1":
			ShowItem (0, "Achievement_Bg_1_a");
			break;
		case "BT_Menu_2":
			ShowItem (1, "Achievement_Bg_1_b");
			break;
		case "BT_Menu_3":
			ShowItem (2, "Achievement_Bg_1_c");
			break;
		case "BT_Menu_4":
			ShowItem (3, "Achievement_Bg_1_d");
			break;
		case "BT_Menu_5":
			ShowItem (4, "Achievement_Bg_1_e");
			break;
		case "BT_Menu_6":
			ShowItem (5, "Achievement_Bg_1_f");
			break;
		case "BT_MyBage":
			break;
		case "BT_Reward":
			break;
		}
	}
	#endregion
	



	/// <summary>
	/// Rebuilds the grid for one tab: nType selects both the highlight and the list, and every row
	/// gets strTopImgName. For example, BT_Menu_3 gives nType 2, so each entry of _listItem2
	/// becomes a row using Achievement_Bg_1_c.
	/// </summary>
	public void ShowItem(int nType, string strTopImgName)
	{
		// Unity defers Destroy to the end of the frame, so the old rows are still children here;
		// this is why the layout waits in ResetPosition.
		foreach (Transform child in Grid.transform)
			Destroy(child.gameObject);

		for (int i=0; i<listSelectImg.Length; i++)
			listSelectImg[i].gameObject.SetActive(false);	

		listSelectImg[nType].gameObject.SetActive(true);

		List<AchievementItemData> list = null;

		switch (nType)
		{
		case 0: list = _listItem0; break;
		case 1: list = _listItem1; break;
		case 2: list = _listItem2; break;
		case 3: list = _listItem3; break;
		case 4: list = _listItem4; break;
		case 5: list = _listItem5; break;
		}

		for (int i=0; i<list.Count; i++)
		{
			if (list == null) continue;
			// AddChild instantiates the Item prefab under the grid; the row script is searched in
			// the children, so it may sit below the prefab root.
			GameObject item = NGUITools.AddChild(Grid.gameObject, Item);
			AchievementsItemCtrl sc = item.GetComponentInChildren<AchievementsItemCtrl>();
			sc.strTopImgName = strTopImgName;
			sc.SetData(list[i]);
		}

		StartCoroutine(ResetPosition());
	}

	/// <summary>
	/// After 0.1 s the destroyed rows are gone. The grid then lays out only the new rows, and the
	/// drag amount is reset to zero so the list starts from its beginning.
	/// </summary>
	IEnumerator ResetPosition()
	{
		yield return new WaitForSeconds(0.1f);
		Grid.Reposition();
		Panel.SetDragAmount(0, 0, false);
	}

	/// <summary>
	/// Recomputes MyTotalScore as the sum of every type's nRewordScore and sets each gauge to
	/// nRewordScore / nTotalScore. For 30 of 120 the slider becomes 0.25. The float cast keeps that
	/// fraction, and a type whose nTotalScore is zero or less shows an empty gauge instead of
	/// dividing by zero.
	/// </summary>
	void ShowRewardScore()
	{
		MyTotalScore = 0;
		for (int i=0; i<_listAchType.Count; i++)
		{
			MyTotalScore += _listAchType[i].nRewordScore;
			listRewardGage[i].sliderValue = _listAchType[i].nTotalScore > 0 ? ((float)_listAchType[i].nRewordScore / _listAchType[i].nTotalScore) : 0f;
		}
	}

	/// <summary>
	/// The reply is routed by the string CallBackGetList to the method of that name on this object,
	/// so the two names must stay in step; the loading message stays up until then.
	/// </summary>
	public void CallGetList()
	{
		WWWForm webForm = new WWWForm();
		webForm.AddField("nUserSN", GameCtrl.UserSN);
		webForm.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
		NetCtrl.Instance.SendServerMessage("getUserAMList", webForm, "CallBackGetList", this.gameObject);
		GameCtrl.LodingMessage(true, "Loading...");
	}
	void CallBackGetList(string strData)
	{
		GameCtrl.LodingMessage(false, string.Empty);
		JSONObject jsonObject = new JSONObject(strData);
		// A message field marks a failed call. Its result code and text are shown, the hidden
		// loading message stays hidden, and nothing is parsed, so the lists stay as ResetList left
		// them.
		if (jsonObject.HasField("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + jsonObject.GetField("result").ToString(), 
			                        jsonObject.GetField("message").ToString(), false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
			return;
		}	



		// type_list
		_listAchType.Clear();
		// Every numeric field goes through ToString and int.Parse, so a value that does not print
		// as a plain integer throws and aborts the rest of this callback.
		JSONObject jsonTypeList = jsonObject.GetField("type_list");
		for(int i=0; i<jsonTypeList.list.Count; i++)
		{
			JSONObject jsonObj = jsonTypeList.list[i] as JSONObject;
			
			AchievementTypeData typeData = new AchievementTypeData();
			
			typeData.nType = int.Parse(jsonObj.GetField("AM_Type").ToString());
			typeData.nTotalScore = int.Parse(jsonObj.GetField("AM_TotalScore").ToString());
			typeData.nRewordScore = int.Parse(jsonObj.GetField("AM_RewardScore").ToString());
			typeData.nComplateRate = int.Parse(jsonObj.GetField("AM_Complete_Rate").ToString());
			
			_listAchType.Add(typeData);
		}
		// type 0
		_listItem0.Clear();
		// The six list_n arrays are parsed by identical blocks into _listItem0 to _listItem5; a
		// change to the item format must be made in all six.
		JSONObject jsonArray0 = jsonObject.GetField("list_0");
		for(int i=0; i<jsonArray0.list.Count; i++)
		{
			JSONObject jsonObj = jsonArray0.list[i] as JSONObject;
			
			AchievementItemData data = new AchievementItemData();
			
			data.SN = int.Parse(jsonObj.GetField("User_AM_SN").ToString());
			data.nIndex = int.Parse(jsonObj.GetField("AM_Index").ToString());
			// A flag is true only when the field's text is exactly 1; any other value reads as
			// false.
			data.isComplated = jsonObj.GetField("AM_Completed").ToString () == "1" ? true : false;
			data.isReward = jsonObj.GetField("AM_IsReward").ToString () == "1" ? true : false;
			data.nCurrValue = int.Parse(jsonObj.GetField("AM_Current_Value").ToString());
			data.nComplateValue = int.Parse(jsonObj.GetField("AM_Complete_Value").ToString());
			data.nRewardScore = int.Parse(jsonObj.GetField("AM_Reward_Score").ToString());
			data.nRewardType = int.Parse(jsonObj.GetField("AM_Reward_Type").ToString());
			data.nRewardIndex = int.Parse(jsonObj.GetField("AM_Reward_Index").ToString());
			
			_listItem0.Add(data);
		}
		// type 1
		_listItem1.Clear();
		JSONObject jsonArray1 = jsonObject.GetField("list_1");
		for(int i=0; i<jsonArray1.list.Count; i++)
		{
			JSONObject jsonObj = jsonArray1.list[i] as JSONObject;
			
			AchievementItemData data = new AchievementItemData();
			
			data.SN = int.Parse(jsonObj.GetField("User_AM_SN").ToString());
			data.nIndex = int.Parse(jsonObj.GetField("AM_Index").ToString());
			data.isComplated = jsonObj.GetField("AM_Completed").ToString () == "1" ? true : false;
			data.isReward = jsonObj.GetField("AM_IsReward").ToString () == "1" ? true : false;
			data.nCurrValue = int.Parse(jsonObj.GetField("AM_Current_Value").ToString());
			data.nComplateValue = int.Parse(jsonObj.GetField("AM_Complete_Value").ToString());
			data.nRewardScore = int.Parse(jsonObj.GetField("AM_Reward_Score").ToString());
			data.nRewardType = int.Parse(jsonObj.GetField("AM_Reward_Type").ToString());
			data.nRewardIndex = int.Parse(jsonObj.GetField("AM_Reward_Index").ToString());
			
			_listItem1.Add(data);
		}
		// type 2
		_listItem2.Clear();
		JSONObject jsonArray2 = jsonObject.GetField("list_2");
		for(int i=0; i<jsonArray2.list.Count; i++)
		{
			JSONObject jsonObj = jsonArray2.list[i] as JSONObject;
			
			AchievementItemData data = new AchievementItemData();
			
			data.SN = int.Parse(jsonObj.GetField("User_AM_SN").ToString());
			data.nIndex = int.Parse(jsonObj.GetField("AM_Index").ToString());
			data.isComplated = jsonObj.GetField("AM_Completed").ToString () == "1" ? true : false;
			data.isReward = jsonObj.GetField("AM_IsReward").ToString () == "1" ? true : false;
			data.nCurrValue = int.Parse(jsonObj.GetField("AM_Current_Value").ToString());
			data.nComplateValue = int.Parse(jsonObj.GetField("AM_Complete_Value").ToString());
			data.nRewardScore = int.Parse(jsonObj.GetField("AM_Reward_Score").ToString());
			data.nRewardType = int.Parse(jsonObj.GetField("AM_Reward_Type").ToString());
			data.nRewardIndex = int.Parse(jsonObj.GetField("AM_Reward_Index").ToString());
			
			_listItem2.Add(data);
		}
		// type 3
		_listItem3.Clear();
		JSONObject jsonArray3 = jsonObject.GetField("list_3");
		for(int i=0; i<jsonArray3.list.Count; i++)
		{
			JSONObject jsonObj = jsonArray3.list[i] as JSONObject;
			
			AchievementItemData data = new AchievementItemData();
			
			data.SN = int.Parse(jsonObj.GetField("User_AM_SN").ToString());
			data.nIndex = int.Parse(jsonObj.GetField("AM_Index").ToString());
			data.isComplated = jsonObj.GetField("AM_Completed").ToString () == "1" ? true : false;
			data.isReward = jsonObj.GetField("AM_IsReward").ToString () == "1" ? true : false;
			data.nCurrValue = int.Parse(jsonObj.GetField("AM_Current_Value").ToString());
			data.nComplateValue = int.Parse(jsonObj.GetField("AM_Complete_Value").ToString());
			data.nRewardScore = int.Parse(jsonObj.GetField("AM_Reward_Score").ToString());
			data.nRewardType = int.Parse(jsonObj.GetField("AM_Reward_Type").ToString());
			data.nRewardIndex = int.Parse(jsonObj.GetField("AM_Reward_Index").ToString());
			
			_listItem3.Add(data);
		}
		// type 4
		_listItem4.Clear();
		JSONObject jsonArray4 = jsonObject.GetField("list_4");
		for(int i=0; i<jsonArray4.list.Count; i++)
		{
			JSONObject jsonObj = jsonArray4.list[i] as JSONObject;
			
			AchievementItemData data = new AchievementItemData();
			
			data.SN = int.Parse(jsonObj.GetField("User_AM_SN").ToString());
			data.nIndex = int.Parse(jsonObj.GetField("AM_Index").ToString());
			data.isComplated = jsonObj.GetField("AM_Completed").ToString () == "1" ? true : false;
			data.isReward = jsonObj.GetField("AM_IsReward").ToString () == "1" ? true : false;
			data.nCurrValue = int.Parse(jsonObj.GetField("AM_Current_Value").ToString());
			data.nComplateValue = int.Parse(jsonObj.GetField("AM_Complete_Value").ToString());
			data.nRewardScore = int.Parse(jsonObj.GetField("AM_Reward_Score").ToString());
			data.nRewardType = int.Parse(jsonObj.GetField("AM_Reward_Type").ToString());
			data.nRewardIndex = int.Parse(jsonObj.GetField("AM_Reward_Index").ToString());
			
			_listItem4.Add(data);
		}
		// type 5
		_listItem5.Clear();
		JSONObject jsonArray5 = jsonObject.GetField("list_5");
		for(int i=0; i<jsonArray5.list.Count; i++)
		{
			JSONObject jsonObj = jsonArray5.list[i] as JSONObject;
			
			AchievementItemData data = new AchievementItemData();
			
			data.SN = int.Parse(jsonObj.GetField("User_AM_SN").ToString());
			data.nIndex = int.Parse(jsonObj.GetField("AM_Index").ToString());
			data.isComplated = jsonObj.GetField("AM_Completed").ToString () == "1" ? true : false;
			data.isReward = jsonObj.GetField("AM_IsReward").ToString () == "1" ? true : false;
			data.nCurrValue = int.Parse(jsonObj.GetField("AM_Current_Value").ToString());
			data.nComplateValue = int.Parse(jsonObj.GetField("AM_Complete_Value").ToString());
			data.nRewardScore = int.Parse(jsonObj.GetField("AM_Reward_Score").ToString());
			data.nRewardType = int.Parse(jsonObj.GetField("AM_Reward_Type").ToString());
			data.nRewardIndex = int.Parse(jsonObj.GetField("AM_Reward_Index").ToString());
			
			_listItem5.Add(data);
		}

		// The gauges and MyTotalScore are computed before the label is set, so the label shows the
		// new total; the first tab opens by default.
		ShowRewardScore();
		ShowItem(0, "Achievement_Bg_1_a");
		Label_TotalScore.text = MyTotalScore.ToString();
	}
}
