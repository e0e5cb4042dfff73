/*
 * When UseItem runs, it finds the object tagged PlayerRoot, plays this item's sound and starts the
 * player's booster with this item's Speed and LifeTime. Nothing happens if no such object exists.
 */
using UnityEngine;

public class BoosterAttributeCtrl : MonoBehaviour 
{
	public float Speed;
	public float LifeTime;
	public int   SoundIndex = 0;

	PlayerCtrl m_Playctrl;
	void Start () 
	{
	
	}

	void Update () 
	{
	
	}

	void UseItem()
	{
		GameObject obj = GameObject.FindWithTag("PlayerRoot");
		if( obj != null )
		{
			m_Playctrl = obj.GetComponent<PlayerCtrl>();
			SoundCtrl.PlaySound(SoundIndex);
			m_Playctrl.BoosterOn(Speed, LifeTime );
		}
	}
}
