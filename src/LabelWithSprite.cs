/*
 * Keeps a sprite beside a label: SetText writes the text and moves the sprite left or right of the
 * label by the text length times the font size, plus Offset.
 */
using UnityEngine;

public class LabelWithSprite : MonoBehaviour {
	public enum PIVOT {
		LEFT,
		RIGHT,
	}
	
	public PIVOT		Pivot;
	public UILabel		Label;
	public UISprite		Img;
	public float		Offset;
	
	//-----------------------------------------------------------------------------------------
	void Awake()
	{
		if(Label == null) {
			Label = GetComponent<UILabel>();
		}
		SetText("00");
	}
	
	//-----------------------------------------------------------------------------------------
	public void SetText(string text)
	{
		Label.text = text;
		switch(Pivot) {
		case PIVOT.LEFT :
			// With text 00, font size 20 and Offset 5, the sprite is placed 45 units left of the
			// label's x; only x changes.
			Img.transform.localPosition = new Vector3(Label.transform.localPosition.x - (Label.text.Length * Label.font.size) - Offset, Img.transform.localPosition.y, Img.transform.localPosition.z);
			break;
		case PIVOT.RIGHT :
			Img.transform.localPosition = new Vector3(Label.transform.localPosition.x + (Label.text.Length * Label.font.size) + Offset, Img.transform.localPosition.y, Img.transform.localPosition.z);
			break;
		}
	}
}
