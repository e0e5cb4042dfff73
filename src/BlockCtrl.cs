/*
 * Obstacle block that reacts once to a trigger from the player, the player's shield or the random
 * player. A shield hit or a normal hit plays the block's sound and optional effect. An unprotected
 * player hit also shakes the camera, flashes red, drains energy, starts god mode and plays a crash
 * sound. The block then deactivates itself, and OnEnable re-arms it for reuse.
 */
using UnityEngine;

public class BlockCtrl : MonoBehaviour 
{
	public int    DecType = 0;
	public int    SoundIndex = 0;
	public bool   IsEffect = false;
	public int    EffectIndex = 0;

	/// <summary>
	/// Set on the first qualifying trigger, so later triggers are ignored until OnEnable resets it.
	/// </summary>
	bool                m_Action = false;
	InGameUICtrl        m_UICtrl;
	EnegyManager      m_EnegyMgr;

	void Awake()
	{
		GameObject obj = GameObject.FindWithTag("UIManager");
		if( obj != null )
		{
			m_UICtrl   = obj.GetComponent<InGameUICtrl>();
		}

		obj = GameObject.FindWithTag("EnegyManager");
		if( obj != null )
		{
			m_EnegyMgr   = obj.GetComponent<EnegyManager>();
		}
	}

	void Update()
	{
	
	}

	void OnEnable()
	{
		m_Action = false;

		// Only the UI controller is looked up again here; the energy manager is resolved once, in
		// Awake.
		if( m_UICtrl == null )
		{
			GameObject obj = GameObject.FindWithTag("UIManager");
			if( obj != null )
			{
				m_UICtrl   = obj.GetComponent<InGameUICtrl>();
			}
		}
	}

	void OnTriggerEnter( Collider other )
	{
		if( m_Action ) return;
		if( other.CompareTag("Player") == false && other.CompareTag("Shield") == false && other.CompareTag("RandomPlayer") == false ) return;

		m_Action = true;

		if( other.CompareTag("Shield") )
		{
			ShotEffect();
		} 
		else if( other.CompareTag("RandomPlayer") )
		{
			// The message goes to the parent of the colliding object, and no receiver is required.
			other.gameObject.transform.parent.gameObject.SendMessage( "StartCrashEvent", SendMessageOptions.DontRequireReceiver );
		}
		else
		{
			PlayerCtrl playerCtrl = other.transform.parent.GetComponent<PlayerCtrl>();
			if( playerCtrl != null )
			{
				if( playerCtrl.IsState( PlayerCtrl.STATE.GOD ) == false )
				{
					ShotEffect();
					if( !playerCtrl.IsState( PlayerCtrl.STATE.SHIELD ) && 
					    !playerCtrl.IsState( PlayerCtrl.STATE.GOD ) &&
					    !playerCtrl.IsState( PlayerCtrl.STATE.BOOSTER ) )
					{
						EffectCtrl.Instance.CameraShake(0.05f, 5, 0f, 0.1f );
						CameraFade.StartAlphaFade( new Color(1.0f,0,0), false, 0.3f );
						// The DEFENSE state halves the drain, using a factor of 0.5 instead of
						// 1.0.
						m_EnegyMgr.UseEnergy(DecType, playerCtrl.IsState( PlayerCtrl.STATE.DEFENSE ) ? 0.5f : 1.0f );
						playerCtrl.StartGodMode();
						playerCtrl.PlayCrashSound();
					}
					else if( playerCtrl.IsState( PlayerCtrl.STATE.SHIELD ) )
					{
						playerCtrl.gameObject.GetComponentInChildren<ShieldCtrl>().SendMessage("OnTriggerEnter", collider, SendMessageOptions.DontRequireReceiver );
					}
				}
				else
				{
					// Returning here skips deactivation, so a block touched during god mode stays
					// visible, though m_Action keeps it inert until re-enabled.
					return;
				}
			}
		}

		gameObject.SetActive(false);
	}

	void ShotEffect()
	{
		SoundCtrl.PlaySound( SoundIndex );

		if( IsEffect == true )
		{
			GameObject hitEffect = EffectCtrl.Instance.GetEffect( EffectIndex );
			// The effect takes the block's x and y but keeps its own z.
			hitEffect.transform.position = new Vector3( transform.position.x, transform.position.y, hitEffect.transform.position.z );
		}
	}
}
