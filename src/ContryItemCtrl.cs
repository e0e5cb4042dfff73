/*
 * Shows a country code and a flag sprite named "flag_" plus that code; both are set once in Awake,
 * so later changes to CountyCode are not shown.
 */
using UnityEngine;

public class ContryItemCtrl : MonoBehaviour 
{
	public UILabel 	Label_Code 				= null;
	public UISprite	ContryImg				= null;
	
	public string	CountyCode;
	
	void Awake()
	{
		Label_Code.text = CountyCode;
		ContryImg.spriteName = "flag_" + CountyCode;
	}
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
		
}
