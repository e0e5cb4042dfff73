/*
 * Runs one reusable missile that appears at the right screen edge, aims at the player's height,
 * then flies left and hits whatever it touches. OnEnable resets the per-flight flags, places the
 * missile, and starts LockDelay, which sets m_IsLockOn after DelayTime and m_IsMove after a
 * further ReadyTime. Update reads those flags each frame to choose vertical tracking and leftward
 * motion, and deactivates the missile once it is far off screen or a fever or random-character
 * pattern is current. OnTriggerEnter acts on the first contact with a player, shield or random
 * player, and most paths end in DeadAnimation, which deactivates the missile once it leaves the
 * screen.
 */
using UnityEngine;
using System.Collections;

public class MissileCtrl : MonoBehaviour
{
    /// <summary>
    /// Picks the tracking mode in Update: GUIDE follows the player's height for the whole flight
    /// and spawns a target marker, NONE follows it only until lock-on, and HOLD never moves
    /// vertically.
    /// </summary>
    public TYPE Type = TYPE.NONE;
    /// <summary>
    /// Passed as the first argument to UseEnergy when an unprotected player is hit.
    /// </summary>
    public int DecType;
    /// <summary>
    /// Vertical tracking speed in units per second.
    /// </summary>
    public float LockSpeed;
    /// <summary>
    /// Leftward speed in units per second, applied once m_IsMove is set.
    /// </summary>
    public float Speed;
    /// <summary>
    /// Seconds from activation until lock-on.
    /// </summary>
    public float DelayTime;
    public float ReadyTime;   // 발사까지 대기시간
    /// <summary>
    /// Sound played at launch, after ReadyTime.
    /// </summary>
    public int SoundIndex;
	/// <summary>
	/// When false, ShotEffect spawns nothing.
	/// </summary>
	public bool IsEffect;

    public GameObject Effect;
    public GameObject MoveEffect;
    public tk2dSlicedSprite LineEffect;        // 유도 라인
    public GameObject TargetEffect;         // 유도 타겟
    
    /// <summary>
    /// Set on the first contact that counts, so later contacts are ignored until OnEnable clears
    /// it.
    /// </summary>
    bool m_Action;
    /// <summary>
    /// Set by LockDelay at launch and read by Update for leftward motion.
    /// </summary>
    bool m_IsMove;
    /// <summary>
    /// Set by LockDelay at lock-on, which stops height tracking for TYPE.NONE.
    /// </summary>
    bool m_IsLockOn;
    PlayerCtrl m_Playerctrl;
    tk2dAnimatedSprite m_AniSprite;
    /// <summary>
    /// This missile's own copy of MoveEffect, parented to it and hidden until launch.
    /// </summary>
    GameObject m_MoveEffect;
    EnegyManager m_EnegyMgr;
    GameObject m_SpawnPosition;

    GameObject m_TargetEffect;
    /// <summary>
    /// Appended to "Move" to pick the flight animation, so Index 1 plays "Move1".
    /// </summary>
    public int Index = 1;

    public enum TYPE
    {
        NONE,
        GUIDE,
        HOLD
    }

    /// <summary>
    /// Lookups by tag can leave a reference null when no object carries that tag. Update
    /// deactivates the missile while m_Playerctrl is null.
    /// </summary>
    void Awake()
    {
        GameObject obj = GameObject.FindWithTag( "PlayerRoot" );
        if ( obj != null )
        {
            m_Playerctrl = obj.GetComponent<PlayerCtrl>();
        }

        obj = GameObject.FindWithTag( "EnegyManager" );
        if ( obj != null )
        {
            m_EnegyMgr = obj.GetComponent<EnegyManager>();
        }

        obj = GameObject.FindWithTag( "SpawnPosition" );
        if ( obj != null )
        {
            m_SpawnPosition = obj;
        }

        m_AniSprite = gameObject.GetComponent<tk2dAnimatedSprite>();

        // MoveEffect must be assigned. The copy keeps the prefab's local position as its offset
        // from the missile.
        m_MoveEffect = Instantiate( MoveEffect ) as GameObject;
        Vector3 pos = MoveEffect.transform.localPosition;
        // The parent is set before localPosition so that the offset is measured from the missile.
        m_MoveEffect.transform.parent = transform;
        m_MoveEffect.transform.localPosition = new Vector3( pos.x, pos.y, pos.z );
        m_MoveEffect.SetActive( false );
    }

    void Update()
    {
        Vector3 screenPos = InGameUICtrl.GetInstance().MainCamera.WorldToScreenPoint( transform.position );

        // The missile retires when it is more than a full screen width beyond the left edge, when
        // there is no player, or when the current pattern is tagged FeverPattern or
        // RndCharPattern. The marker is destroyed by hand because it is not a child and would
        // outlive the missile.
        if ( -Screen.width > screenPos.x || m_Playerctrl == null ||
            ( PatternManager.GetInstance().CurPattern != null && PatternManager.GetInstance().CurPattern.CompareTag( "FeverPattern" ) ) || 
            ( PatternManager.GetInstance().CurPattern != null && PatternManager.GetInstance().CurPattern.CompareTag( "RndCharPattern" ) ) ) 
        {
            gameObject.SetActive( false );
            if ( m_TargetEffect != null )
            {
                Destroy( m_TargetEffect );
                m_TargetEffect = null;
            }
            return;
        }

        // Only the y axes are compared. The 0.1 dead band stops the missile from oscillating
        // around the player's height, so at player y 2.0 and missile y 1.95 nothing moves.
        if ( Type == TYPE.GUIDE || (Type == TYPE.NONE && !m_IsMove && !m_IsLockOn) ) 
        {
            if ( Vector3.Distance( new Vector3( 0, m_Playerctrl.transform.position.y, 0 ), new Vector3( 0, transform.position.y, 0 ) ) > 0.1f )
            {
                if ( m_Playerctrl.transform.position.y > transform.position.y )
                {
                    // Each step is LockSpeed times the frame time; with LockSpeed 3 at 60 fps that
                    // is 0.05 units per frame.
                    transform.Translate( Vector3.up * LockSpeed * Time.deltaTime );
                }
                else
                {
                    transform.Translate( -Vector3.up * LockSpeed * Time.deltaTime );
                }                
            }
        }

        if ( m_IsMove )
        {
            // Moves left in local space at Speed units per second.
            transform.Translate( -Vector3.right * Speed * Time.deltaTime );            
        }

        if ( m_TargetEffect != null )
        {
            // The comparison is in screen pixels. The marker is destroyed once the missile's x is
            // within 0.1 of the marker's x or past it, meaning the missile has reached it.
            if ( InGameUICtrl.GetInstance().MainCamera.WorldToScreenPoint( m_TargetEffect.transform.position ).x + 0.1f > InGameUICtrl.GetInstance().MainCamera.WorldToScreenPoint( transform.position ).x )
            {
                Destroy( m_TargetEffect );
                m_TargetEffect = null;
            }
        }        
    }

    /// <summary>
    /// The object is reused through SetActive, so every flag and effect is reset here at each
    /// activation.
    /// </summary>
    void OnEnable()
    {
        m_Action = false;
        m_IsMove = false;
        m_IsLockOn = false;
        m_MoveEffect.SetActive( false );

        // Fetches the sprite here if it was not already set.
        if ( m_AniSprite == null )
        {
            m_AniSprite = gameObject.GetComponent<tk2dAnimatedSprite>();
        }
        m_AniSprite.Play( "Lock" );

        Vector3 oldPos = transform.localPosition;
        // Finds the world point at the right screen edge, half the screen height up, on the near
        // clip plane.
        transform.localPosition = InGameUICtrl.GetInstance().MainCamera.ScreenToWorldPoint( new Vector3( Screen.width, Screen.height * 0.5f, InGameUICtrl.GetInstance().MainCamera.nearClipPlane ) );        
        // The x becomes that edge point minus the camera's x and 0.1, which makes it relative to
        // the camera; y and z keep the values from before activation. With the camera at x 50 and
        // the edge at x 58, local x is 7.9.
        transform.localPosition = new Vector3( transform.localPosition.x - InGameUICtrl.GetInstance().MainCamera.transform.position.x - 0.1f, oldPos.y, oldPos.z );

        // Unity stops coroutines when the object is deactivated, so each activation starts its own
        // timing.
        StartCoroutine( LockDelay() );

        if ( Type == TYPE.GUIDE )
        {
            // A guided missile hides the guide line and instead marks the player's current x and
            // y, keeping the marker prefab's z.
            LineEffect.gameObject.SetActive( false );

            m_TargetEffect = Instantiate( TargetEffect ) as GameObject;
            m_TargetEffect.transform.position = new Vector3( m_Playerctrl.transform.position.x, m_Playerctrl.transform.position.y, m_TargetEffect.transform.localPosition.z );
        }
        else
        {
            // Other types show the guide line and make it blink.
            LineEffect.gameObject.SetActive( true );
            StartCoroutine( LineEffectAni() );
        }        
    }

    /// <summary>
    /// Alpha rises from 0 to 1 and falls back over two seconds. The loop has no exit, so it lasts
    /// until the object is deactivated.
    /// </summary>
    IEnumerator LineEffectAni()
    {
        while ( true )
        {
            LineEffect.color = new Color( 1, 1, 1, Mathf.PingPong( Time.time, 1.0f ) );
            yield return null;
        }
    }

    void OnTriggerEnter( Collider other )
    {
        if ( m_Action )
        {
            return;
        }

        // Contacts with any other tag are ignored and leave m_Action unchanged.
        if ( !other.CompareTag( "Player" ) && !other.CompareTag( "Shield" ) && !other.CompareTag( "RandomPlayer" ) )
        {
            return;
        }

        if ( m_TargetEffect != null )
        {
            Destroy( m_TargetEffect );
            m_TargetEffect = null;
        }
        
        m_Action = true;
        m_MoveEffect.SetActive( false );

		// A shield only shows the hit effect. A random player is told to start its crash event on
		// its parent, and the send requires a receiver. Anything else is treated as the player.
		if ( other.transform.CompareTag( "Shield" ) )
        {
            ShotEffect();
        }
        else if ( other.CompareTag( "RandomPlayer" ) )
        {
            other.gameObject.transform.parent.gameObject.SendMessage( "StartCrashEvent", SendMessageOptions.RequireReceiver );
        }
        else
        {
            // PlayerCtrl sits on the parent of the collider.
            PlayerCtrl playerctrl = other.gameObject.transform.parent.GetComponent<PlayerCtrl>();
            if ( playerctrl != null )
            {
                // During GOD state the method returns before DeadAnimation, so the missile keeps
                // flying. m_Action is already set, so it ignores further contacts during this
                // activation.
                if ( !playerctrl.IsState( PlayerCtrl.STATE.GOD ) )
                {
                    ShotEffect();

                    // Damage, shake and fade apply only when the player has none of the SHIELD,
                    // GOD or BOOSTER states. In any of them the hit effect still plays.
                    if ( !playerctrl.IsState( PlayerCtrl.STATE.SHIELD ) && !playerctrl.IsState( PlayerCtrl.STATE.GOD ) && !playerctrl.IsState( PlayerCtrl.STATE.BOOSTER ) )
                    {
                        EffectCtrl.Instance.CameraShake( 0.05f, 5, 0, 0.1f );

                        CameraFade.StartAlphaFade( new Color( 1, 0, 0 ), false, 0.3f );
						// A player in DEFENSE state loses half the usual amount: the factor is 0.5
						// instead of 1.0.
						m_EnegyMgr.UseEnergy( DecType, playerctrl.IsState( PlayerCtrl.STATE.DEFENSE ) ? 0.5f : 1.0f );						
                        // Starts the player's god mode after the hit; while GOD state lasts, other
                        // missiles pass through without harm.
                        playerctrl.StartGodMode();

                        // 소리
                        playerctrl.PlayCrashSound();
                    }
                }
                else
                {
                    return;
                }
                
            }
        }
        // Reached after a shield hit, a random-player hit, or a player hit outside GOD state.
        StartCoroutine( DeadAnimation() );
    }

    /// <summary>
    /// Spawns Effect at the missile's x and y with the prefab's own z. The spawned effect is not
    /// parented, so it stays where the hit happened.
    /// </summary>
    void ShotEffect()
    {
        if(IsEffect){
	        GameObject HitEffect = Instantiate( Effect, new Vector3( transform.position.x, transform.position.y, Effect.transform.position.z ), Quaternion.identity ) as GameObject;
		}
    }

    /// <summary>
    /// Runs from OnEnable. After DelayTime the missile locks on, which freezes the height of a NONE
    /// missile; after ReadyTime more it launches leftward with its move effect shown.
    /// </summary>
    IEnumerator LockDelay()
    {	
        yield return new WaitForSeconds( DelayTime );
        m_AniSprite.Play( "LockOn" );
        m_IsLockOn = true;
        SoundCtrl.PlaySound( 66 );

        yield return new WaitForSeconds( ReadyTime );
        m_AniSprite.Play( "Move" + Index );
        m_IsMove = true;
        SoundCtrl.PlaySound( SoundIndex );
        m_MoveEffect.SetActive( true );
        // The guide line is hidden once the missile is in flight.
        LineEffect.gameObject.SetActive( false );
    }

    /// <summary>
    /// Plays the death animation and drifts 2 units left and 1 down per second. It deactivates once
    /// the missile's screen x goes below 0 or the player is gone. Update keeps running during this,
    /// so launch movement and any height tracking add to the drift.
    /// </summary>
    IEnumerator DeadAnimation()
    {
        m_AniSprite.Play( "Death" );
        SoundCtrl.PlaySound( 72 );

        float speed = -2f;
        float dropSpeed = -1f;
        
        while ( true )
        {            
            Vector3 ScreenPos = InGameUICtrl.GetInstance().MainCamera.WorldToScreenPoint( transform.position );

            if ( 0 > ScreenPos.x || m_Playerctrl == null )
            {                
                gameObject.SetActive( false );
                yield break;
            }

            transform.Translate( speed * Time.deltaTime, dropSpeed * Time.deltaTime, 0 );
            yield return null;
        }
    }
}
