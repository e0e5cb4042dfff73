/*
 * Acts as a timed magnet around the player. While this object exists, each Item-tagged collider
 * entering its trigger is sent homing toward the player. OnEnable starts the lifetime coroutine,
 * which shows the magnet icon for AddMagnetTime seconds and then destroys the object. Start adds
 * the optional effect and moves the object to the actor's item offset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MagnetCtrl : MonoBehaviour {

	/// <summary>
	/// These are the acceleration and top speed given to each MoveToPlayer this magnet attaches.
	/// </summary>
	public float AccelSpeed;
	public float MaxSpeed;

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
		StartCoroutine(DeadDelay());
	}

	void OnTriggerEnter(Collider other)
	{
		if( !other.CompareTag("Item") )
			return;

		var itemMove = other.gameObject.GetComponent<IteamMove>();
		if( itemMove != null ) { itemMove.m_Action = true; }

		var movescript = other.gameObject.GetComponent<MoveToPlayer>();
		// MoveToPlayer is added only once per item, so an item already homing keeps its first
		// target and speeds.
		if( movescript == null )
		{
			var script = other.gameObject.AddComponent<MoveToPlayer>();
			script.SetTarget( m_Playctrl.gameObject , AccelSpeed , MaxSpeed );
		}		
	}

	IEnumerator DeadDelay()
	{
		InGameUICtrl.GetInstance().SetItemIcon( InGameUICtrl.ITEM_ICON.MAGNET , true );
		yield return new WaitForSeconds( DataCtrl.GetInstance().SelectPlayInfo.AddMagnetTime );
		InGameUICtrl.GetInstance().SetItemIcon( InGameUICtrl.ITEM_ICON.MAGNET , false );
		DestroyObject( this.gameObject );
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
