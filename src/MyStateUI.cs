/*
 * Shows the player's own profile panel and lets them change their country and comment. OnEnable
 * fills the labels from DataCtrl's selected play info and picks a flag sprite. For non-guests it
 * also downloads the profile picture through a coroutine. Button presses arrive in BT_Event, and
 * each change is posted to the server through NetCtrl, whose reply comes back to the named
 * callback method on this gameObject. A successful reply sets _IsChange, and OnDisable then asks
 * the common UI to refresh itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyStateUI : UIAnimation
{
	public UITexture UserImg;
	public UILabel Label_Level;
	public UILabel Label_Name;
	public UILabel Label_WeekScore;
	public UILabel Label_WeekDistance;
	public UILabel Label_BestScore;
	public UILabel Label_BestDistance;
	public UISprite ContryImg;
	/// <summary>
	/// Set from the chosen country item and copied into GameCtrl.NationType before the server
	/// request goes out.
	/// </summary>
	public string ContryCode;

	/// <summary>
	/// Set only by a successful nation or comment callback, cleared on every OnEnable, and read in
	/// OnDisable.
	/// </summary>
	bool _IsChange = false;

	void OnEnable()
	{
		Label_Level.text = "Lv " + DataCtrl.GetInstance().SelectPlayInfo.LevelValue.ToString();
		Label_Name.text = GameCtrl.NickName;
		Label_WeekScore.text = DataCtrl.GetInstance().SelectPlayInfo.WeekScore.ToString();
		Label_WeekDistance.text = DataCtrl.GetInstance().SelectPlayInfo.WeekDistance.ToString();
		Label_BestScore.text = DataCtrl.GetInstance().SelectPlayInfo.BestScore.ToString();
		Label_BestDistance.text = DataCtrl.GetInstance().SelectPlayInfo.BestDistance.ToString();

		// The flag sprite name is built from the nation code, so NationType "US" gives "flag_US",
		// while "unknown" falls back to flag_NONE.
		if (GameCtrl.NationType == "unknown")
		{
			ContryImg.spriteName = "flag_NONE";
		}
		else
		{
			ContryImg.spriteName = "flag_" + GameCtrl.NationType;
		}

		// Guests skip the download, so UserImg keeps whatever texture it already holds.
		if (GameCtrl.IsGuest == false)
		{
			StartCoroutine (LoadMyImage());
		}

		OpenWindowAni ();

		// Cleared after opening so that a change made in an earlier visit does not trigger another
		// refresh.
		_IsChange = false;
	}

	void OnDisable()
	{
		// SendMessage calls an OnEnable method on CommonUI's components, and DontRequireReceiver
		// stops it from raising an error when none exists.
		if (_IsChange == true)
			TitleUICtrl.GetInstance().CommonUI.SendMessage("OnEnable", SendMessageOptions.DontRequireReceiver);
	}

	IEnumerator LoadMyImage()
	{
		WWW www = new WWW(FaceBookServiceCtrl.GetInstance().GetUserPictureURL(FaceBookServiceCtrl.GetInstance().UserID));
		// The coroutine suspends here until the download finishes, whether it succeeds or fails.
		yield return www;
		
		// A failed download shows the shared DefaultImg instead of leaving the previous picture.
		if (www.error != null)
		{
			UserImg.mainTexture = TitleUICtrl.GetInstance().DefaultImg;
		}
		else
		{
			UserImg.mainTexture = www.texture;
		}
	}

	void BT_Event(GameObject o)
	{
		// Only "SelectContryUI" returns early; the other cases break and then fall through to the
		// ContryItem tag check below.
		switch (o.name)
		{
		case "BGBlockAlpha_Title" :
			CloseWindowAni();
			break;
	
		case "BT_ChangeContry" :
			TitleUICtrl.GetInstance().UIPopup.SetActive(true);
			TitleUICtrl.GetInstance().GetPopupSelectContryUI().SetActive(true);
			break;

		case "BT_ChangeMsg" :
			// The entered text is stored in MyComment first, because CallCommentUpdate reads the
			// value to send from there.
			GameCtrl.ShowInputMessageBox("Message", "Change Message", (string data)=>
			{
				GameCtrl.MyComment = data;			
				CallCommentUpdate();
			});

			break;

		case "SelectContryUI" :			
			TitleUICtrl.GetInstance().GetPopupSelectContryUI().SetActive(false);
			TitleUICtrl.GetInstance().UIPopup.SetActive(false);		
			return;
		}

		if(o.CompareTag("ContryItem"))
		{
			ContryItemCtrl item = o.GetComponent<ContryItemCtrl>();
			
			// The flag and NationType change at once, before the server answers; a successful
			// reply then overwrites NationType with the server's value.
			ContryCode = item.CountyCode;
			ContryImg.spriteName = item.ContryImg.spriteName;						
			GameCtrl.NationType = ContryCode;
			
			TitleUICtrl.GetInstance().GetPopupSelectContryUI().SetActive(false);
			TitleUICtrl.GetInstance().UIPopup.SetActive(false);		

			CallNationUpdate();		
		}
	}
	
	
	void CallNationUpdate()
	{
		// The loading overlay shown here is hidden again at the start of CallBackNationUpdate.
		GameCtrl.LodingMessage(true, "Loding...");
		
		WWWForm form 	= new WWWForm ();
		
		form.AddField ("nUserSN",  GameCtrl.UserSN);
		form.AddField ("szUserAuthCode", GameCtrl.UserAuthCode);
		form.AddField ("szNationType", GameCtrl.NationType);
		// The reply is delivered by method name to this gameObject, so renaming
		// CallBackNationUpdate breaks the link.
		NetCtrl.Instance.SendServerMessage ("setUserNationUpdate", form, "CallBackNationUpdate", gameObject);
	}

	void CallBackNationUpdate(string data)
	{
		GameCtrl.LodingMessage(false, string.Empty);
		JSONObject json = new JSONObject (data);
		
		// Any "message" field counts as an error here; no success value is checked, and _IsChange
		// stays unchanged.
		if (json.HasField ("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + json.GetField ("result").ToString(), json.GetField ("message").ToString(), false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
			return;
		}		

		GameCtrl.NationType = json.GetField ("NationType").ToString();

		_IsChange = true;
	}

	void CallCommentUpdate()
	{
		GameCtrl.LodingMessage(true, "Loding...");
		
		WWWForm form 	= new WWWForm ();
		
		form.AddField ("nUserSN",  GameCtrl.UserSN);
		form.AddField ("szUserAuthCode", GameCtrl.UserAuthCode);
		form.AddField ("szComment", GameCtrl.MyComment);		
		// The reply goes to CallBackCommentUpdate by name, which hides the overlay and stores the
		// server's comment.
		NetCtrl.Instance.SendServerMessage ("setUserCommentUpdate", form, "CallBackCommentUpdate", gameObject);
	}
	
	void CallBackCommentUpdate(string data)
	{
		GameCtrl.LodingMessage(false, string.Empty);
		JSONObject json = new JSONObject (data);
		
		if (json.HasField ("message"))
		{
			GameCtrl.ShowMessageBox("ErrorCode : " + json.GetField ("result").ToString(), json.GetField ("message").ToString(), false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
			return;
		}
		
		GameCtrl.MyComment = json.GetField ("Comment").ToString();
		
		_IsChange = true;
	}
}
