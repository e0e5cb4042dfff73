using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shrinks the player for a set time. Enabling it cancels a running SMALL state and destroys that
/// earlier object. The coroutine then plays the effect, scales the player by ScaleValue, waits
/// DelayTime seconds, plays the effect again, restores the size and destroys itself.
/// </summary>
public class SmallSkillCtrl : MonoBehaviour {
	public float DelayTime;
	public float ScaleValue;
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
		// Start only positions the object; the effect fires from the coroutine instead.
		var actordata = m_Playctrl.Playerinfo.GetActorData( DataCtrl.GetInstance().SelectPlayInfo.CharacterID , DataCtrl.GetInstance().SelectPlayInfo.HeadID );
		transform.localPosition = new Vector3( actordata.Item.x , actordata.Item.y , transform.localPosition.z );
	}

	void OnEnable()
	{
		StartSmallSkill();
	}

	public void StartSmallSkill()
	{
		if ( m_Playctrl.IsState( PlayerCtrl.STATE.SMALL ) )
		{
			m_Playctrl.RemoveState( PlayerCtrl.STATE.SMALL );
			Destroy( m_Playctrl.GetComponentInChildren<SmallSkillCtrl>().gameObject );			
		}
		
		StartCoroutine("SmallSkill");
	}

	IEnumerator SmallSkill()
	{
		ShotEffect();
		m_Playctrl.StartSmailSize( ScaleValue );
		yield return new WaitForSeconds( DelayTime );
		ShotEffect();
		m_Playctrl.StopSmailSize();

		Destroy( this.gameObject );
	}

	void ShotEffect()
	{
		if( IsEffect )
		{
			var obj = EffectCtrl.Instance.GetEffect( EffectIndex );
			// The effect is parented to the player, not to this object, so the closing effect
			// outlives this object's destruction.
			obj.transform.parent = m_Playctrl.transform;
			obj.transform.localPosition = Vector3.zero;
		}
	}
}
