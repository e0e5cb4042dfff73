/*
 * Fills a player detail panel from a RankIteminfo: SetData writes the labels, picks a flag sprite
 * and starts a coroutine that downloads the player's picture. Enabling plays the open animation,
 * and pressing the background closes it.
 */
using UnityEngine;
using System.Collections;

public class UserStateUI : UIAnimation
{
	public UITexture UserImg;
	public UILabel Label_Level;
	public UILabel Label_Name;
	public UILabel Label_WeekScore, Label_WeekDistance, Label_BestScore, Label_BestDistance;
	public UISprite ContryImg;
	public string ContryCode;
	
	void OnEnable ()
	{
		OpenWindowAni ();
	}
	
	IEnumerator LoadMyImage (string picture)
	{
		WWW www = new WWW (picture);
		// Yields one frame at a time until the download finishes.
		while(!www.isDone) {
			yield return null;
		}
		// Any download error shows the title screen's default image.
		if (www.error != null) {
			UserImg.mainTexture = TitleUICtrl.GetInstance ().DefaultImg;
		} else {
			UserImg.mainTexture = www.texture;
		}
	}
	
	public void SetData (RankIteminfo info)
	{
		Label_Level.text = "Lv " + info.Level;
		Label_Name.text = info.UserName;
		Label_WeekScore.text = info.Score.ToString ();
		Label_WeekDistance.text = info.Distance.ToString () + "m";
		Label_BestScore.text = info.BestScore.ToString ();
		Label_BestDistance.text = info.BestDistance.ToString () + "m";
		// Other values map by prefix, so "KR" becomes sprite "flag_KR".
		if (info.NationType == "unknown") {
			ContryImg.spriteName = "flag_NONE";
		} else {
			ContryImg.spriteName = "flag_" + info.NationType;
		}
		
		StartCoroutine (LoadMyImage (info.UserPicture));
	}
	
	void BT_Event (GameObject o)
	{
		switch (o.name) {
		// Only this object name is handled; other names do nothing.
		case "BGBlockAlpha_Title":
			CloseWindowAni ();
			break;
		}
	}
}
