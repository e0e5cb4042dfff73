/*
 * Runs a timed double-coin buff on the player found by the PlayerRoot tag. Enabling it cancels a
 * running double-coin buff. The coroutine then sets the COIN_DOUBLE state and icon, waits, clears
 * both and destroys this object. Start adds the optional effect and places the object at the
 * actor's item offset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoubleCoinCtrl : MonoBehaviour {
	public bool IsEffect;
	public int EffectIndex;

	PlayerCtrl m_Playctrl = null;

	void Awake()
	{
		var playerobj = GameObject.FindWithTag("PlayerRoot");
		if( playerobj != null )
			m_Playctrl = playerobj.GetComponent<PlayerCtrl>();
	}

	// Use this for initialization
	void Start () {
		ShotEffect();
		
		var actordata = m_Playctrl.Playerinfo.GetActorData( DataCtrl.GetInstance().SelectPlayInfo.CharacterID , DataCtrl.GetInstance().SelectPlayInfo.HeadID );
		transform.localPosition = new Vector3( actordata.Item.x , actordata.Item.y , transform.localPosition.z );
	}

	void OnEnable()
	{
		StartCoinDouble();
	}

	public void StartCoinDouble()
	{
		// The old buff object is destroyed so only one timer is left. The icon is not cleared here
		// because the new coroutine sets it again at once.
		if ( m_Playctrl.IsState( PlayerCtrl.STATE.COIN_DOUBLE ) )
		{
			m_Playctrl.RemoveState( PlayerCtrl.STATE.COIN_DOUBLE );
			Destroy( m_Playctrl.GetComponentInChildren<DoubleCoinCtrl>().gameObject );			
		}
		
		StartCoroutine("CoinDoubleSkill");
	}

	IEnumerator CoinDoubleSkill()
	{
		m_Playctrl.SetState( PlayerCtrl.STATE.COIN_DOUBLE );
		InGameUICtrl.GetInstance().SetItemIcon( InGameUICtrl.ITEM_ICON.COINDOUBLE , true );
		yield return new WaitForSeconds( DataCtrl.GetInstance().SelectPlayInfo.AddDoubleCoinTime );
		m_Playctrl.RemoveState( PlayerCtrl.STATE.COIN_DOUBLE );
		InGameUICtrl.GetInstance().SetItemIcon( InGameUICtrl.ITEM_ICON.COINDOUBLE , false );
		
		Destroy( this.gameObject );
	}

	void ShotEffect()
	{
		if( IsEffect )
		{
			var obj = EffectCtrl.Instance.GetEffect( EffectIndex );
			obj.transform.parent = transform;
			obj.transform.localPosition = Vector3.zero;
		}
	}
}
