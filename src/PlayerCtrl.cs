/*
 * Drives the player character in a side-scrolling run: each running frame it reads mouse or touch
 * input, turns the held button into a rising or falling vertical velocity, pins the character
 * between screen-derived top and bottom limits, moves it right, and keeps the main camera
 * following. A bit-flag State records effects such as booster, shrink, reversed controls and
 * invulnerability, and other scripts reach the single instance through GetInstance to change them.
 * Awake and Start build the booster actor, dandelion particle and character look from the selected
 * play info. Coroutines time the booster, the post-crash invulnerability, sprite blinking and the
 * repeating walk sound.
 */
using UnityEngine;
using System.Collections;

public class PlayerCtrl : MonoBehaviour
{
	// -------------------------------------
	// enum / struct
	// -------------------------------------
	public enum STATE
	{
		/// <summary>
		/// Each value is its own bit, so several effects can be held at once. For example,
		/// SetState(BOOSTER) then SetState(SMALL) leaves State as 1024|8 = 1032, and IsState(SMALL)
		/// is then true.
		/// </summary>
		NONE			= 0,
		DEAD			= 1<<1,
		BIC				= 1<<2,
		SMALL			= 1<<3,
		MOVE_REVERSE	= 1<<4,
		TELEPORT		= 1<<5,
		COIN_DOUBLE		= 1<<6,
		MAGNET			= 1<<7,
		SHIELD			= 1<<8,
		GOD				= 1<<9,
		BOOSTER			= 1<<10,
		DEFENSE			= 1<<11,
	};
	
	// -------------------------------------
	// public
	// -------------------------------------
	public float	Height = 5.0f;
	
	/// <summary>
	/// Per-second change applied to m_CurrHeight while rising or falling. ChangeCharacter replaces
	/// these values with per-character data in Start.
	/// </summary>
	public float	UpSpeed = 1.0f;
	public float	DownSpeed = 1.0f;
	
	/// <summary>
	/// Extra per-second pull toward zero while the velocity still points against the current
	/// direction, so reversing direction slows down faster than plain UpSpeed or DownSpeed would.
	/// </summary>
	public float	UpBreak = 2.0f;
	public float	DownBreak = 2.0f;
	
	/// <summary>
	/// Set from outside this class. While BOOSTER is on, the player is pushed right until x reaches
	/// BoosterPos. After it ends, the same speed carries the player back to m_OldPos.
	/// </summary>
	[HideInInspector] public float	BoosterSpeed;
	[HideInInspector] public float	BoosterPos;
	
	/// <summary>
	/// Used when the start item launches a booster in RemoveStartAni.
	/// </summary>
	public float	Item_BoosterSpeed = 70.0f;
	public float	Item_BoosterLifeTime = 5.0f;
	/// <summary>
	/// Minimum real-time seconds between idle voice lines that are triggered by starting to rise.
	/// </summary>
	public float	SoundPlayDelayTime = 1.0f;
	public float	Item_BoosterSound = 0.2f;
	public GameObject	BoosterEffect;

	public GameObject	Item_Shield;
	
	/// <summary>
	/// Start overwrites both values with the camera's top and bottom screen edges in world units,
	/// each inset by 0.1.
	/// </summary>
	public float	TopPos;
	public float	BottomPos;
	
	public STATE	State;
	
	public GameObject Effect_Dead;
	
	public PlayerInfo	Playerinfo;

	// -------------------------------------
	// private
	// -------------------------------------
	private float	m_CurrHeight = 0.0f;
	
	/// <summary>
	/// Captured in Start after ChangeCharacter, so ResetState restores the character's own speeds
	/// rather than the inspector values.
	/// </summary>
	private float	m_OldUpSpeed;
	private float	m_OldDownSpeed;
	
	/// <summary>
	/// True while the character should rise, after any MOVE_REVERSE inversion. m_IsAniChange is
	/// raised when this flips, so animations switch only once per change.
	/// </summary>
	private bool	m_IsTouch;
	private bool	m_IsAniChange;
	/// <summary>
	/// Home x position taken in Start. The player drifts back toward it after a booster.
	/// </summary>
	private float	m_OldPos;
	
	private InGameUICtrl	m_UICtrl;
	private PatternManager	m_PatternManager;
	private EnegyManager	m_EnergyManager;
	
	/// <summary>
	/// Dandelion particle system. It plays while rising and stops while falling.
	/// </summary>
	private ParticleSystem	m_DnPs = null;
	
	/// <summary>
	/// m_IsPlayWalkSound prevents a second walk-sound coroutine from starting while one is already
	/// running.
	/// </summary>
	private bool	m_IsPlayWalkSound;
	private bool	m_IsPlayIdleSound;
	
	/// <summary>
	/// Keeps the StartBlink loop going. Clearing it lets the loop finish and restore full alpha.
	/// </summary>
	private bool	m_IsBlinkMode;
	
	private int 	m_nCharID;
	private float 	m_Speed;
	
	private int		m_nHeadID;
	private int		m_nBodyID;
	
	/// <summary>
	/// Screen position where the current press began, used to measure swipe distance on release.
	/// </summary>
	private Vector2 m_BeginPos = Vector2.zero;
	
	/// <summary>
	/// BoosterOff calls SpendItem only while this is true. SpendItem clears it outside the first
	/// tutorial, so the shield item is checked once per run.
	/// </summary>
	private bool	m_IsSpendItem = true;
	/// <summary>
	/// Real time of the last idle voice. Compared against SoundPlayDelayTime.
	/// </summary>
	private float	m_BeginSoundTime = 0.0f;
	
	// -------------------------------------
	// singleton
	// -------------------------------------
	private static PlayerCtrl m_Instance = null;
	/// <summary>
	/// Returns the most recently Awoken instance. It is null before any Awake has run.
	/// </summary>
	public static PlayerCtrl GetInstance()		{ return m_Instance;	}
	
	
	// ------------------------------------------
	// Unity interface
	// ------------------------------------------
	void Awake()
	{
		m_Instance = this;	
		
        // Loads the booster prefab for the selected character and parents the copy under the
        // player. It reuses the prefab's local position so the offset stays relative to the
        // player.
        GameObject obj = Resources.Load("Booster/BoosterActor_"+ DataCtrl.GetInstance().SelectPlayInfo.CharacterID) as GameObject;
		Playerinfo.BoosterActor = Instantiate(obj) as GameObject;
		Playerinfo.BoosterActor.name = obj.name;
		Playerinfo.BoosterActor.transform.parent = gameObject.transform;
		Playerinfo.BoosterActor.transform.localPosition = obj.transform.localPosition;

		PatchManager.GetInstance().UnloadAsset("MainUI", true);
	}
	
	// Use this for initialization
	void Start ()
	{
		CameraFade.StartAlphaFade(Color.black, true, 1f);
		
		GameObject obj = GameObject.FindWithTag( "UIManager" );
		if(obj != null)
		{
			m_UICtrl = obj.GetComponent<InGameUICtrl>();
		}
		
		obj = GameObject.FindWithTag( "PatternManager" );
		if(obj != null)
		{
			m_PatternManager = obj.GetComponent<PatternManager>();
		}
		// Base forward speed. Each frame it is added to the pattern manager's current Speed.
		m_Speed = m_PatternManager.InitSpeed;
		
		obj = GameObject.FindWithTag( "EnegyManager" );
		if(obj != null)
		{
			m_EnergyManager = obj.GetComponent<EnegyManager>();
		}

		m_OldPos = transform.localPosition.x;
		
		m_nCharID = DataCtrl.GetInstance().SelectPlayInfo.CharacterID;
		ChangeCharacter(	DataCtrl.GetInstance().SelectPlayInfo.CharacterID,
					DataCtrl.GetInstance().SelectPlayInfo.HeadGrade,
					DataCtrl.GetInstance().SelectPlayInfo.HeadID,
					DataCtrl.GetInstance().SelectPlayInfo.BodyGrade,
					DataCtrl.GetInstance().SelectPlayInfo.BodyID,
					DataCtrl.GetInstance().SelectPlayInfo.ACCGrade,
					DataCtrl.GetInstance().SelectPlayInfo.ACCID,
					DataCtrl.GetInstance().SelectPlayInfo.ManDelionGrade,
					DataCtrl.GetInstance().SelectPlayInfo.ManDelionID
						);

		// Must run after ChangeCharacter so the saved values are the character's, not the
		// inspector defaults.
		m_OldUpSpeed = UpSpeed;
		m_OldDownSpeed = DownSpeed;
		
		// Screen point (0, Screen.height) is the top edge. Its world y minus 0.1 becomes the upper
		// limit, and the bottom edge plus 0.1 becomes the lower limit.
		Vector3 checkpos = InGameUICtrl.GetInstance().MainCamera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
		TopPos = checkpos.y - 0.1f;
		
		checkpos = InGameUICtrl.GetInstance().MainCamera.ScreenToWorldPoint(new Vector3(0, 0, 0));
		BottomPos = checkpos.y + 0.1f;

		#region "LoadDan"


		GameObject DnObj = null;
		Resources.UnloadUnusedAssets();

		// Dandelion IDs share effects in pairs. For example, ID 4 falls into the 3/4 case and
		// loads Dn_3_particle.
		switch(DataCtrl.GetInstance().SelectPlayInfo.ManDelionID)
		{
			case 1:
			case 2:
			DnObj = Instantiate(Resources.Load("Effect/Dn_1_particle")) as GameObject;
			break;
		
			case 3:
			case 4:
			DnObj = Instantiate(Resources.Load("Effect/Dn_3_particle")) as GameObject;
			break;
			
			case 5:
			case 6:
			DnObj = Instantiate(Resources.Load("Effect/Dn_5_particle")) as GameObject;
			break;
			
			case 7:
			case 8:
			DnObj = Instantiate(Resources.Load("Effect/Dn_7_particle")) as GameObject;
			break;

			case 9:
			case 10:
			DnObj = Instantiate(Resources.Load("Effect/Dn_9_particle")) as GameObject;
			break;
		}

		m_DnPs = DnObj.GetComponent<ParticleSystem>();
		m_DnPs.Stop();
		
		// The prefab's local position is read before reparenting and written back after, so its
		// offset becomes relative to the dandelion.
		Vector3 pos = DnObj.transform.localPosition;
		DnObj.transform.parent = Playerinfo.Dandelion.transform;
		DnObj.transform.localPosition = new Vector3(pos.x, pos.y, pos.z);
		#endregion

		// Starts the idle-voice timer, so no idle voice plays within SoundPlayDelayTime of the
		// start.
		m_BeginSoundTime = Time.realtimeSinceStartup;

		System.GC.Collect();
	}
	
	/// <summary>
	/// Outside the first tutorial, if item 5 has a positive count, a shield is spawned under the
	/// player, told to UseItem, and reported to the UI as spent. The flag is cleared even when the
	/// count is zero.
	/// </summary>
	void SpendItem()
	{
		if (GameCtrl.IsFirstTutorial)
			return;

		m_IsSpendItem = false;
		
		BuyItemData bid = DataCtrl.GetInstance().GetItemData(5);
		if (bid != null)
		{
			if (bid.Value > 0)
			{
				GameObject obj = Instantiate(Item_Shield) as GameObject;
				obj.transform.parent = transform;
				obj.transform.localPosition = Item_Shield.transform.localPosition;
				obj.SendMessage("UseItem", null,SendMessageOptions.DontRequireReceiver);

				InGameUICtrl.GetInstance().CallSpendItem(5);
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// A paused game (timeScale 0) skips both input and movement.
		if (Time.timeScale == 0)
			return;

		// 게임 오버 됐으면 입력을 무시
		if (!m_PatternManager.IsPlay)
			return;
		
		// 입력
		InputCheck();
		
		// 움직임
		MoveUpdate();
	}
	
	// 캐릭터 교체 함수
	public void ChangeCharacter(int id, int hg, int head, int bg, int body, int ag, int acc, int dg, int dan )
	{
		// 캐릭터 정보 셋팅
		Playerinfo.ChangeHead(id, hg, head, false);
		Playerinfo.ChangeBody(id, bg, body, false);
		Playerinfo.ChaangeDandelion(dg, dan);
		// An accessory ID of 0 or less means none. The accessory is neither loaded nor shown.
		if(acc > 0)
			Playerinfo.ChangeAcc(id, ag, acc, false);
		
		// 장신구가 없으면
		if(acc > 0)
		{
			Playerinfo.Acc.gameObject.SetActive(true);
		}
		else
		{
			Playerinfo.Acc.gameObject.SetActive(false);
		}
		
		// 캐릭터별 수치 변경
		PlayerData pd = ActorOffsetCtrl.GetInstance().GetPlayerData( id );
		// Per-character data replaces the inspector speeds and brakes.
		UpSpeed = pd.UpSpeed ;
		DownSpeed = pd.DownSpeed;
		
		UpBreak = pd.UpBreak;
		DownBreak = pd.DownBreak;
		
		// The body ID becomes part of the animation names built in MoveUpdate, such as
		// Name_Up_<body>.
		m_nHeadID = head;
		m_nBodyID = body;
	}
	
	// [ State 함수 ] ----------------------------------------------
	public void ResetState()
	{
		// Clears every flag, DEAD included, and restores the speeds saved in Start. Scale, booster
		// visuals and blinking are left as they are.
		State = STATE.NONE;
		UpSpeed = m_OldUpSpeed;
		DownSpeed = m_OldDownSpeed;
	}
	
	public bool IsState( STATE state )
	{
		// Returns true if any bit of the argument is set in State. IsState(NONE) is therefore
		// always false.
		if( (State & state) != STATE.NONE )
		{
			return true;	
		}
		
		return false;
	}
	
	public void SetState( STATE state )
	{
		State |= state;
	}
	
	public void RemoveState( STATE state )
	{
		State = State & ~state;
	}
	// ---------------------------------------------------------------
	
	// -----------------------------------------------
	// 이하 private 함수들
	// -----------------------------------------------
	private void MoveUpdate()
	{
		// m_CurrHeight acts as a per-frame vertical step, because it is passed straight to
		// Translate. While rising, it grows by UpSpeed*deltaTime and is capped at Height. While
		// falling, it shrinks toward -Height.
		if(m_IsTouch)
		{
			if(m_IsAniChange)
			{
				m_IsAniChange = false;
				ChangeAni("Body", Playerinfo.GetCharName(m_nCharID)+"_Up_"+ m_nBodyID);
				ChangeAni("Dan", "Up");
				m_DnPs.Play();

				PlayDanSound();

				// Voice lines play at most once per SoundPlayDelayTime of real time, however often
				// the player taps.
				if ((Time.realtimeSinceStartup - m_BeginSoundTime) > SoundPlayDelayTime)
				{
					m_BeginSoundTime = Time.realtimeSinceStartup;
					PlayIdleSound();
				}
				
				m_IsPlayIdleSound = false;
			}
				
			// Example: UpSpeed 1 at deltaTime 0.02 adds 0.02 per frame. Starting from -0.1,
			// UpBreak 2 also adds 0.04, giving -0.04 after one frame.
			m_CurrHeight += UpSpeed * Time.deltaTime;
			
			// 상단 붙으면 이동 금지
			if( m_CurrHeight > Height )
			{
				m_CurrHeight = Height;
			}
			
			// 방향이 바뀌면 감속
			if(m_CurrHeight < 0.0f )
			{
				m_CurrHeight += UpBreak * Time.deltaTime;
				if( m_CurrHeight > 0.0f )
				{
					m_CurrHeight = 0.0f;
				}
			}
		}
		else
		{
			if(m_IsAniChange)
			{
				m_IsAniChange = false;
				ChangeAni("Body", Playerinfo.GetCharName(m_nCharID)+"_Idle_"+ m_nBodyID);
				ChangeAni("Dan", "Idle");
				m_DnPs.Stop();
			}

			m_CurrHeight -= DownSpeed * Time.deltaTime;
			
			if( m_CurrHeight < Height * -1.0f )
			{
				m_CurrHeight = Height * -1.0f;
			}
			
			// 방향이 바뀌면 감속
			if(m_CurrHeight > 0.0f )
			{
				// Example: falling with m_CurrHeight 0.5, DownSpeed 1, DownBreak 2 and deltaTime
				// 0.1 gives 0.4, then 0.2 after the brake.
				m_CurrHeight -= DownBreak * Time.deltaTime;
				if( m_CurrHeight < 0.0f )
				{
					m_CurrHeight = 0.0f;
				}
			}
		}
		
		// At either limit the velocity is zeroed, y is pinned, and the vertical Translate is
		// skipped that frame.
		if ( transform.position.y > TopPos ) {
			m_CurrHeight = 0;
			transform.position = new Vector3(transform.position.x, TopPos, transform.position.z);
		}
		else if ( transform.position.y < BottomPos ) {
			// 맨아래 도달만 하면 자동으로 Walk 작동.
			m_CurrHeight = 0;
			transform.position = new Vector3(transform.position.x, BottomPos, transform.position.z);
			
			// Reaching the bottom turns on the walk effect and a single sound loop, unless a
			// booster is active.
			if (!Playerinfo.EffectWalk.activeInHierarchy && !IsState( STATE.BOOSTER )) {
				Playerinfo.EffectWalk.SetActive(true);
				
				if (!m_IsPlayWalkSound)
				{
					m_IsPlayWalkSound = true;
					StartCoroutine(PlayWalkSound());
				}
			}
		}
		else {
			// The walk effect is turned off only while rising away from the bottom. Falling
			// mid-air leaves it on.
			if (Playerinfo.EffectWalk.activeInHierarchy && m_IsTouch) {
				Playerinfo.EffectWalk.SetActive(false);
				m_IsPlayWalkSound = false;
			}
			
			transform.Translate(0, m_CurrHeight, 0);
		}
		
		if( IsState( STATE.BOOSTER ) )
		{
			if(transform.position.x < BoosterPos)
			{
				transform.Translate( BoosterSpeed * Time.deltaTime, 0.0f, 0.0f);
			}
		}
		
		// Forward motion combines the base speed with the pattern manager's speed. The camera then
		// follows at x + 1.1 and keeps its own y and z.
		transform.Translate( Vector3.right * (m_Speed + m_PatternManager.Speed) * Time.deltaTime );
		InGameUICtrl.GetInstance().MainCamera.transform.position = new Vector3(transform.position.x+1.1f, InGameUICtrl.GetInstance().MainCamera.transform.position.y ,InGameUICtrl.GetInstance().MainCamera.transform.position.z);
		
		// 부스터가 끝났을때 원래의 위치로 돌아감
		if( !IsState( STATE.BOOSTER ) )
		{
			// After a booster, the player moves left at BoosterSpeed until x is no longer past
			// m_OldPos.
			if( transform.position.x > m_OldPos)
			{
				transform.Translate( -BoosterSpeed * Time.deltaTime, 0.0f, 0.0f);
			}
		}
	}
	
	private void InputCheck()
	{
		bool old = m_IsTouch;
		if( Input.GetMouseButton(0) )
		{
			// MOVE_REVERSE inverts control: holding the button makes the character fall, and
			// releasing it makes the character rise.
			m_IsTouch = (State & STATE.MOVE_REVERSE) != STATE.NONE ? false : true;
		}
		else
		{
			m_IsTouch = (State & STATE.MOVE_REVERSE) != STATE.NONE ? true : false;
		}
		
		if(old != m_IsTouch)
		{
			m_IsAniChange = true;
		}

		// ---------------------------------
		// 스와이프 체크
		if (Input.GetMouseButtonDown(0))
		{
			Vector2 pos = Input.mousePosition;
			m_BeginPos = pos;
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			Vector2 pos = Input.mousePosition;
			float swipeDist = Vector2.Distance(pos, m_BeginPos);
			
			// A release more than 60 pixels from the press point counts as a swipe and uses a
			// bomb. For example, a press at (100,200) and a release at (150,240) are about 64
			// pixels apart.
			if (swipeDist > 60)
			{
				m_BeginPos = Vector2.zero;
				InGameUICtrl.GetInstance().UseBomb();
			}
		}
		// ---------------------------------
	}
	
	public void ChangeAni(string targetname, string aniname)
	{
		// The "Dan" animation name is built from the dandelion grade and ID. Any other target name
		// is ignored.
		if(targetname == "Head")
		{
			Playerinfo.Head.Play(aniname);
		}
		else if(targetname == "Body")
		{
			Playerinfo.Body.Play(aniname);
		}
		else if(targetname == "Dan")
		{
			Playerinfo.Dandelion.Play("Dan_"+ DataCtrl.GetInstance().SelectPlayInfo.ManDelionGrade +"_"+ DataCtrl.GetInstance().SelectPlayInfo.ManDelionID + "_" + aniname);
		}
	}
	
	public void Dead()
	{
		// The first tutorial never ends in death.
		if (GameCtrl.IsFirstTutorial)
			return;
		
		// 부활 아이템 사용
		if (InGameUICtrl.GetInstance().ReviveIcon.activeInHierarchy)
		{
			BuyItemData bid = DataCtrl.GetInstance().GetItemData(7);
			if (bid != null)
			{
				if (bid.Value > 0)
				{
					StartRevival();
					InGameUICtrl.GetInstance().CallSpendItem(7);
					return;
				}
			}
		}
		
		// 죽음
		State = STATE.DEAD;
		
		Vector3 pos = transform.position;
		GameObject obj = Instantiate(Effect_Dead) as GameObject;
		obj.transform.position = new Vector3(pos.x, pos.y, obj.transform.position.z);
		
		// Deactivating the object stops Update and halts the coroutines running on it.
		gameObject.SetActive(false);
		
		// 사운드 플레이
		PlayDeadSound();
		
		// 결과창 표시
		m_UICtrl.ShowResultStage();
	}

	// 부활 아이템 사용
	private void StartRevival()
	{
		// Spawns the booster and revival effects at the player and restarts the energy gauge.
		Vector3 pos = transform.position;
        GameObject obj = Instantiate(BoosterEffect) as GameObject;
        obj.transform.parent = gameObject.transform;
        obj.transform.position = new Vector3(pos.x + 0.1f, pos.y, obj.transform.position.z);

		obj = Instantiate(InGameUICtrl.GetInstance().RevivalEffect) as GameObject;
        obj.transform.parent = gameObject.transform;
        obj.transform.position = new Vector3(pos.x + 0.1f, pos.y, obj.transform.position.z);
		
		SoundCtrl.PlaySound(46);
		
		m_EnergyManager.Init();
		m_EnergyManager.StartGage();

		// These coroutines were started by name, so they can be stopped by name. Clearing GOD and
		// restoring colour afterward prevents a half-finished blink or invulnerability from
		// carrying over.
		StopCoroutine("CrashGodMode");
		StopCoroutine("StartBlink");
		StopGodMode();
		StopBlink();

		// Hiding the icon means the next Dead call skips revival unless other code shows it again.
		InGameUICtrl.GetInstance().ReviveIcon.SetActive(false);
	}
	
	// 부스터 온
	public void BoosterOn( float Speed, float LIfeTime ) {
		
		// Hides the character parts and shows the booster actor. The pattern speed is set to
		// Speed, and the previous speed is kept for restoring later.
		SetState( STATE.BOOSTER );
		m_EnergyManager.StopGage();
		
		Playerinfo.Head.gameObject.SetActive( false );
		Playerinfo.Body.gameObject.SetActive( false );
		Playerinfo.Dandelion.gameObject.SetActive( false );
		
		Playerinfo.EffectWalk.gameObject.SetActive( false );
		
		Playerinfo.BoosterActor.gameObject.SetActive( true );
		Playerinfo.BoosterEffect.gameObject.SetActive( true );

		tk2dAnimatedSprite sp = Playerinfo.BoosterActor.GetComponent<tk2dAnimatedSprite>();
		sp.Play(Playerinfo.GetCharName(DataCtrl.GetInstance().SelectPlayInfo.CharacterID)+"_Booster");
		
		float oldSpeed = m_PatternManager.Speed;
		m_PatternManager.SetSpeed( Speed, 0.0f );
		
		ShockEffect();
		
		// Ends the booster after LifeTime seconds.
		StartCoroutine(BoosterDelay(oldSpeed, LIfeTime));
		
		// 사운드
		SoundCtrl.PlaySound(56);
		// Sound settings are backed up before they are changed. BoosterOff restores them.
		SoundCtrl.AllSoundBackUp();
		SoundCtrl.AllSoundSetVolume(56, Item_BoosterSound);
	}
	
	private IEnumerator BoosterDelay(float Speed, float LifeTime)
	{
		yield return new WaitForSeconds(LifeTime);
			
		// A NextSpeed set on the pattern manager during the booster takes priority over the
		// pre-booster speed.
		if(m_PatternManager.NextSpeed > 0)
		{
			BoosterOff(m_PatternManager.NextSpeed);
		}
		else
		{
			BoosterOff(Speed);
		}
	}
	
	// 부스터 오프
	public void BoosterOff( float Speed )
	{
		// Reverses BoosterOn. The walk effect is not re-enabled here; MoveUpdate turns it on again
		// when the player reaches the bottom.
		RemoveState( STATE.BOOSTER );
		
		m_EnergyManager.StartGage();

		Playerinfo.Head.gameObject.SetActive( true );
		Playerinfo.Body.gameObject.SetActive( true );
		Playerinfo.Dandelion.gameObject.SetActive( true );
		
		Playerinfo.BoosterActor.gameObject.SetActive( false );
		Playerinfo.BoosterEffect.gameObject.SetActive( false );
		
		m_PatternManager.SetSpeed( Speed, 0.0f );
		
		ShockEffect();
		
		// 사운드
		SoundCtrl.AllSoundRestore();
		
		// The first booster to end triggers the shield-item check.
		if (m_IsSpendItem)
			SpendItem();
	}
	
	public void ShockEffect()
    {
        GameObject obj = Instantiate(BoosterEffect) as GameObject;
        obj.transform.parent = gameObject.transform;
        // Spawns at the player's x and y but keeps the prefab's own z.
        obj.transform.position = new Vector3( transform.position.x, transform.position.y, obj.transform.position.z );
	}
	
	private IEnumerator PlayWalkSound()
	{
		// EffectWalk가 끝나는데 5초가 걸림...
		while(Playerinfo.EffectWalk.activeInHierarchy || m_IsPlayWalkSound)
		{
			SoundCtrl.PlaySound(9);
			yield return new WaitForSeconds(1.0f);
		}
	}
	
	// 무적모드 온
	public void StartGodMode()
	{
		// 비활성 시킨 상태면 모든 코루틴 스탑
		if (!gameObject.activeInHierarchy)
		{
			// Coroutines cannot start on an inactive object, so the call is ignored while the
			// object is inactive.
			return;
		}
		
		// 이미 무적이면 스킵
		if (IsState(STATE.GOD))
		{
			return;
		}
		
		// Started by string name so that StartRevival can cancel them with StopCoroutine.
		StartCoroutine("CrashGodMode");
		StartCoroutine("StartBlink");
	}
	
	// 무적모드 오프
	public void StopGodMode()
	{
		RemoveState( STATE.GOD );
		m_IsBlinkMode = false;
		// With m_IsBlinkMode false, StartBlink only resets the sprites to full alpha.
		StartCoroutine("StartBlink");
	}
	
	// 장애물/지상적 합체시 무적
	private IEnumerator CrashGodMode()
	{
		// Gives 0.5 seconds of invulnerability while StartBlink runs alongside it.
		SetState(STATE.GOD);
		m_IsBlinkMode = true;
		
		yield return new WaitForSeconds(0.5f);
		RemoveState(STATE.GOD);
		m_IsBlinkMode = false;
		StartCoroutine("StartBlink");
	}
	
	// 깜빡이기
	private IEnumerator StartBlink()
	{
		// Alternates the alpha between 0.5 and 1 every 0.2 seconds, then restores full alpha once
		// the flag clears.
		bool blink = true;
		Color color = Color.white;
		
		while (m_IsBlinkMode)
		{
			if (blink) {
				color.a = 0.5f;
			}
			else {
				color.a = 1.0f;
			}
			
			blink = !blink;
			
			Playerinfo.Head.color = color;
			Playerinfo.Body.color = color;
			Playerinfo.Acc.color = color;
			Playerinfo.Dandelion.color = color;

			yield return new WaitForSeconds(0.2f);
		}
		
		color.a = 1.0f;
		Playerinfo.Head.color = color;
		Playerinfo.Body.color = color;
		Playerinfo.Acc.color = color;
		Playerinfo.Dandelion.color = color;
	}

	public void StopBlink()
	{
		Color color = Color.white;
		Playerinfo.Head.color = color;
		Playerinfo.Body.color = color;
		Playerinfo.Acc.color = color;
		Playerinfo.Dandelion.color = color;		
	}
	
	public void StartSmailSize( float ScaleValue )
	{
		SetState( STATE.SMALL );
		// Scale is uniform. StopSmailSize resets it to one, so any other scale the object had is
		// lost.
		transform.localScale = new Vector3( ScaleValue,ScaleValue,ScaleValue );
	}
	
	public void StopSmailSize()
	{
		RemoveState( STATE.SMALL );
		transform.localScale = Vector3.one;
	}
	
	
	// -------------------------------------
	// Sound
	// -------------------------------------
	private void PlayIdleSound()
	{
		if (m_IsPlayIdleSound)
			return;

		m_IsPlayIdleSound = true;
		// Random.Range with ints excludes its upper bound, so the value is 0, 1 or 2 and picks one
		// of three voices. Character IDs outside 1–5 play nothing.
		int value = Random.Range(0, 3);

		switch (DataCtrl.GetInstance().SelectPlayInfo.CharacterID)
		{
		case 1: // 아이린
			if (value == 1)
				SoundCtrl.PlaySound(10); // 기본
			else if (value == 2)
				SoundCtrl.PlaySound(11); // 힘내~!
			else
				SoundCtrl.PlaySound(82);
			break;
		case 2:	// 토리토리
			if (value == 1)
				SoundCtrl.PlaySound(14); // 기본
			else if (value == 2)
				SoundCtrl.PlaySound(15); // 까악까
			else
				SoundCtrl.PlaySound(83);
			break;
		case 3: // 나무늘보
			if (value == 1)
				SoundCtrl.PlaySound(18); // 기본
			else if (value == 2)
				SoundCtrl.PlaySound(19); // 히힝
			else
				SoundCtrl.PlaySound(81);
			break;
		case 4: // 스핀
			if (value == 1)
				SoundCtrl.PlaySound(22); // 기본
			else if (value == 2)
				SoundCtrl.PlaySound(23); // 이히히
			else
				SoundCtrl.PlaySound(84);
			break;
		case 5: // 프리니
			if (value == 1)
				SoundCtrl.PlaySound(26); // 기본
			else if (value == 2)
				SoundCtrl.PlaySound(27); // 설레여!
			else
				SoundCtrl.PlaySound(85);
			break;
		}
	}
	
	// 장애물 충돌시 플레이
	public void PlayCrashSound()
	{
		// Each character plays its own crash sound. Any other ID plays none.
		switch (DataCtrl.GetInstance().SelectPlayInfo.CharacterID)
		{
		case 1: // 아이린
			SoundCtrl.PlaySound(12);
			break;
		case 2:	// 토리토리
			SoundCtrl.PlaySound(16);
			break;
		case 3: // 나무늘보
			SoundCtrl.PlaySound(20);
			break;
		case 4: // 스핀
			SoundCtrl.PlaySound(24);
			break;
		case 5: // 프리니
			SoundCtrl.PlaySound(28);
			break;
		}
	}
	
	// 죽을때 플레이
	private void PlayDeadSound()
	{
		switch (DataCtrl.GetInstance().SelectPlayInfo.CharacterID)
		{
		case 1: // 아이린
			SoundCtrl.PlaySound(13);
			break;
		case 2:	// 토리토리
			SoundCtrl.PlaySound(17);
			break;
		case 3: // 나무늘보
			SoundCtrl.PlaySound(21);
			break;
		case 4: // 스핀
			SoundCtrl.PlaySound(25);
			break;
		case 5: // 프리니
			SoundCtrl.PlaySound(29);
			break;
		}
	}
	
	private void PlayDanSound()
	{
		// The value is 0 or 1, choosing between the two sounds for each dandelion pair.
		int value = Random.Range(0, 2);

		switch (DataCtrl.GetInstance().SelectPlayInfo.ManDelionID)
		{
		case 1:
		case 2:
			if (value == 1)
				SoundCtrl.PlaySound(30);
			else
				SoundCtrl.PlaySound(31);
			break;
		
		case 3:
		case 4:
			if (value == 1)
				SoundCtrl.PlaySound(32);
			else
				SoundCtrl.PlaySound(33);
			break;
		
		case 5:
		case 6:
			if (value == 1)
				SoundCtrl.PlaySound(34);
			else
				SoundCtrl.PlaySound(35);
			break;
		
		case 7:
		case 8:
			if (value == 1)
				SoundCtrl.PlaySound(36);
			else
				SoundCtrl.PlaySound(37);
			break;
		
		case 9:
		case 10:
			if (value == 1)
				SoundCtrl.PlaySound(38);
			else
				SoundCtrl.PlaySound(39);
			break;
		}
	}
	
	private void ShowStartEffect()
	{
		InGameUICtrl.GetInstance().ShowStartEffect(transform.position);
	}
	
	private void RemoveStartAni()
	{
		// Zeroes the velocity and removes the start animation. Then, outside the tutorial, item 4
		// launches a booster; otherwise the shield item is checked now instead of when a booster
		// ends.
		m_CurrHeight = 0f;
		Destroy(gameObject.animation);

		if (GameCtrl.IsFirstTutorial)
			return;

		// 시작 아이템 사용
		BuyItemData bid = DataCtrl.GetInstance().GetItemData(4);
		if (bid != null && bid.Value > 0)
		{
			BoosterOn(Item_BoosterSpeed, Item_BoosterLifeTime);
			
			InGameUICtrl.GetInstance().CallSpendItem(4);
		}
		else
		{
			SpendItem();
		}
	}
}
