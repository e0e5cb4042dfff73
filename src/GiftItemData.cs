/*
 * Serializable record of one gift-box entry: sender, picture URL and type codes.
 */
using UnityEngine;

// 선물함 항목
[System.Serializable]
public class GiftItemData
{
	public int SN;
	public string UserID;
	public string UserName;
	public string PictureUrl;
	public int PostType;
	public int GiftType;
}
