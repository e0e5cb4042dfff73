/*
 * Sets the UILabel on the same object to the localized text for TextID each time the object is
 * enabled.
 */
using UnityEngine;

public class LabelLocalizeText : MonoBehaviour {
	public string		TextID;
	public UILabel		Label_Text;

	//-----------------------------------------------------------------------------------------
	void Awake()
	{
		Label_Text = GetComponent<UILabel>();
	}
	
	//-----------------------------------------------------------------------------------------
	void OnEnable()
	{
		Label_Text.text = LocalizeCtrl.GetInstance().GetText(TextID);
	}
}
