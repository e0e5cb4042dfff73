/*
 * Runs the in-game HUD and the end-of-run flow. During play, other objects report coins, distance
 * and per-kind pickups here, and the pickup counts go into a ResultAchievementData instance.
 * ShowResultStage hides the HUD, shows game over and calls CallGameResult, which computes score
 * and experience and posts them to the server with the serialized counters. The reply's callback
 * stores level, rank and completed-achievement data. A chain of popups then runs in order:
 * level-up, friend rank change, completed achievement. Each stage skips to the next when it has
 * nothing to show, and LevelUPUI.OnDisable starts the rank step. Pause, restart and
 * return-to-title share the SceneLoad coroutine, and bIsTouch blocks button handling while a
 * server call or a DelayTouch window is pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Per-run counters filled during play. The six item-pickup fields other than NoteItemCount add to
/// the score's event term, NoteItemCount is weighted by ConstNote, and the crash counts and
/// FeverCount only travel in the uploaded achievement JSON.
/// </summary>
public class ResultAchievementData
{
	/// <summary>
	/// 충돌객체증명 : 부서진 블럭 개수
	/// </summary>
	public int CrashBlockCount;
	/// <summary>
	/// 충돌객체증명 : 파괴한 구름 개수
	/// </summary>
	public int CrashCloudCount;
	/// <summary>
	/// 충돌객체증명 : 파괴한 미사일 개수
	/// </summary>
	public int CrashMissileCount;
	
	/// <summary>
	/// 습득아이템증명 : 획득한 아이템 수
	/// </summary>
	public int GetItemCount;
	/// <summary>
	/// 습득아이템증명 : 방어구 아이템 수
	/// </summary>
	public int DFItemCount;
	/// <summary>
	/// 습득아이템증명 : 더블코인 아이템 수
	/// </summary>
	public int DoubleCoinCount;
	/// <summary>
	/// 습득아이템증명 : HP회복 아이템 수
	/// </summary>
	public int HPItemCount;
	/// <summary>
	/// 습득아이템증명 : 자석 아이템 수
	/// </summary>
	public int MagnetItemCount;
	/// <summary>
	/// 습득아이템증명 : 주인공변신 아이템 수
	/// </summary>
	public int	ChangeCharItemCount;
	/// <summary>
	/// 습득아이템증명 : 잡은 음표 개수
	/// </summary>
	public int NoteItemCount;
	
	/// <summary>
	/// 기타증명 : 피버 모드 발동 횟수
	/// </summary>
	public int FeverCount;
}

public class InGameUICtrl : MonoBehaviour {
	
	/// <summary>
	/// Values are used directly as indexes into ItemIconList by SetItemIcon, so the array order in
	/// the inspector must follow this enum.
	/// </summary>
	public enum ITEM_ICON :int {
		HELMET = 0,
		MAGNET,
		COINDOUBLE,
		SHIELD,
	}
	
	public Camera				MainCamera;				// 카메라
	
	public Material				MatUI;					// 게임UI Texture
	public Material				MatArchiveUI;			// 업적UI Texture
	public Material				MatObject;

	public UILabel				m_DistanceLabel;		// 거리
	public LabelWithSprite		m_CoinLabel;			// 코인
	
	public GameObject			GameUI;					// 게임 UI
	public GameObject			PauseUI;				// 포즈 UI
	public GameObject			GameOverUI;				// 종료 UI
	public GameObject			LevelUpUI;				// 레벨업
	public GameObject			ChangeRankUI;			// 랭크 변동
	public GameObject			ComplateAchievementUI;	// 업적 달성
	
	public GameObject			CharacterBGUI;

	public GameObject[]			CharacterImgList;
	public GameObject[]			RandomPlayerList;
	
	public UISprite[]			FeverList;
	public GameObject			FeverUI;
	
	public GameObject			ReviveIcon;				// 별 아이콘
	public GameObject			ShockEffect;			// 충격 이팩트
	public GameObject			StartPlayerEffect;
	public GameObject			RevivalEffect;			// 부활 이팩트
	public GameObject			BombBT;					// 폭탄 버프
	
	public GameObject			LoadingUI;
	public UISlider				LoadingBar;
	
	public GameObject[]			ItemIconList;
	
	/// <summary>
	/// CoinCnt and MoveDistance both feed the score in CallGameResult; JewelCnt is only accumulated
	/// here.
	/// </summary>
	public int					CoinCnt;				// 획득 코인
	public int					JewelCnt;				// 획득 보석
	public int					MoveDistance;			// 이동 거리
	/// <summary>
	/// Cleared by pause, by game over and by tutorial popups; PauseMenu ignores the call while this
	/// is false.
	/// </summary>
	public bool					IsPlay;					// 게임 플레이 상태
	public bool					IsBonus;				// 조건부 업적 카운트 여부
	
	// 효과 관련
	private int					m_OldDistance;			// 이전 이동 거리
	
	// 폭탄 버프 관련
	private float				m_OldSpeed;	
	
	// 피버 모드 관련
	private Color				m_OldColor;
	
	/// <summary>
	/// Background animators recoloured when fever starts and restored when it ends.
	/// </summary>
	public List<BGAnimationCtrl> BGAniList = new List<BGAnimationCtrl>();

	// 최고 기록 기념UI
	private bool				m_IsBestRecord;
	
	// 난이도 조정
	public float				ConstDistance = 1;				// 거리 Pt
	/// <summary>
	/// Score weights. ConstDistance starts at 1 and rises by 0.2 at each 1000-metre milestone, so
	/// by 2000 m it is 1.4.
	/// </summary>
	public float				ConstNote = 3;					// 음표 Pt
	public float				ConstAddScore = 1.0f;			// 증가 Pt
	
	/// <summary>
	/// While true, ButtonMessage ignores every button; IngameTutoUICtrl sets and clears it around
	/// each tutorial panel.
	/// </summary>
	public bool					IsTutorialPopup = false;
	public IngameTutoUICtrl		TutoUICtrl;
	
	// 어뷰징 체크
	public ResultAchievementData ResultAchData = new ResultAchievementData();
	
	// RankingUI 애니
	private bool				m_IsMainMenu;
	/// <summary>
	/// Results of the last game-result reply, consumed in order by the level-up, rank and
	/// achievement popups.
	/// </summary>
	private JSONObject			m_LevelInfo;
	private JSONObject			m_RankFriendInfo;
	private List<ComplateAchievementItemData> m_listComplateAchievement = new List<ComplateAchievementItemData>();
	/// <summary>
	/// True only when the server reported a rank change; otherwise the rank popup is skipped.
	/// </summary>
	private bool				m_IsUpdateRank;
	private int					m_UpdateRank;
	
	// touch lock
	public bool					bIsTouch = true;
	
	/// <summary>
	/// FEVER
	/// </summary>
	private bool				m_IsFever;
	
	// 카메라 이동 제한 관련
	PatternManager				m_PatternManager;
	
	/// <summary>
	/// Single live controller, set in Awake so that other components can reach it through
	/// GetInstance from their own Start.
	/// </summary>
	private static InGameUICtrl	Instance = null;
	public static InGameUICtrl GetInstance()
	{
		return Instance;
	}
	
	/// <summary>
	/// If a patched asset bundle is present, its texture replaces the material's texture; otherwise
	/// the material keeps the texture it already has.
	/// </summary>
	private void Awake()
	{
		Instance = this;
		
		// UI Texture 지정
		if( PatchManager.GetInstance().GetAssetData( "GameUI" ) != null )
		{
			MatUI.mainTexture = PatchManager.GetInstance().GetAssetData( "GameUI" ).Load( "UI_Ingame" ) as Texture2D;
		}
		
		if( PatchManager.GetInstance().GetAssetData( "ArchieveUI" ) != null )
		{
			MatArchiveUI.mainTexture = PatchManager.GetInstance().GetAssetData( "ArchieveUI" ).Load( "UI_Achievement" ) as Texture2D;
		}
		
		if( PatchManager.GetInstance().GetAssetData( "Object" ) != null )
		{
			MatObject.mainTexture = PatchManager.GetInstance().GetAssetData( "Object" ).Load( "ObjectImg" ) as Texture2D;
		}
	}
	
	// Use this for initialization
	void Start () {		
		// Hides the best-record badge, finds the PatternManager by tag, then sets the bomb and
		// revive icons from inventory; the ad counter is consumed only outside the first tutorial.
		iTween.Init( gameObject );
		
		m_IsBestRecord = false;
		
		GameOverUICtrl ctrl = GameOverUI.GetComponent<GameOverUICtrl>();
		ctrl.BestRecord.SetActive( false );
		
		// Pattern Manager
		GameObject go = GameObject.FindWithTag( "PatternManager" );
		if( go != null )
		{
		 	m_PatternManager = go.GetComponent<PatternManager>();
		}
		
		SoundCtrl.PlayBGFadeSound( true, 2.0f, 1 );
		
		SpendItem();
		
		if( !GameCtrl.IsFirstTutorial )
		{
			DataCtrl.GetInstance().UseAdCount();
		}
	}
	
	#region ETC
	void OnDestroy() 
	{
		// Only MatUI's reference is dropped before forcing a collection; the other two materials
		// keep their textures.
		MatUI.mainTexture = null;
		System.GC.Collect();
	}
	
	void OnApplicationPause(bool pause) 
	{
		// Going to the background pauses the run; PauseMenu does nothing if the run is not in
		// progress.
		if( pause )
			PauseMenu();
	}
	#endregion
	
	#region Miscellaneous
	// 코인 획득
	public void GainCoin( int cnt )
	{
		// The coin total also enters the score, multiplied by shop item 3's Value when the player
		// owns that item.
		CoinCnt += cnt;
		m_CoinLabel.SetText( CoinCnt.ToString() );
	}
	
	// 보석 게이지
	public void GainJewel( int cnt )
	{
		JewelCnt += cnt;
	}
	
	// 이동 거리 갱신
	public void UpdateMoveDistance( int dis )
	{
		// A milestone fires only when the distance is exactly 1000 past the last one. Starting
		// from m_OldDistance 0, a value of 1000 plays the sound, records 1000 and raises
		// ConstDistance to 1.2; the next milestone is 2000. Passing the stored best distance shows
		// the badge, and m_IsBestRecord stays set for the rest of the run.
		MoveDistance = dis;
		m_DistanceLabel.text = MoveDistance.ToString();
		if( (MoveDistance - m_OldDistance) == 1000 )
		{
			m_OldDistance = MoveDistance;
			ShowEffect();
			ConstDistance += 0.2f;
		}
		
		if( MoveDistance > DataCtrl.GetInstance().SelectPlayInfo.BestDistance )
		{
			GameOverUICtrl ctrl = GameOverUI.GetComponent<GameOverUICtrl>();
			ctrl.BestRecord.SetActive( true );
			
			m_IsBestRecord = true;
		}
	}
	
	// 마일리지 갱신 이펙트
	private void ShowEffect()
	{
		SoundCtrl.PlaySound( 5 );
	}
	#endregion
	
	#region Game Over
	// 게임 스테이지 결과 보여주기
	public void ShowResultStage()
	{
		// The game-over panel is shown before the HUD is hidden and play is stopped; the server
		// result request then fills the panel's labels.
		SoundCtrl.PlayBGFadeSound( false, 2.0f, 0 );
		
		ShowGameOver();
		
		GameUI.SetActive( false );
		IsPlay = false;
		
		CallGameResult();
	}
	

	// 게임 오버 표시
	public void ShowGameOver()
	{
		// m_IsBestRecord chooses the closing sound. Touch is locked for three seconds so that
		// result buttons cannot be pressed the moment the panel appears.
		if( m_IsBestRecord )
			SoundCtrl.PlaySound( 4 );
		else
			SoundCtrl.PlaySound( 6 );
		
		StartCoroutine( DelayTouch( 3.0f ) );
		GameOverUI.SetActive( true );
		
		// 카메라 리미트 제거
		m_PatternManager.HidePattern();
	}	

	// 타이틀 이동
	public void LoadTitleStage()
	{
		// The scene fade and the load of scene 0 begin only in the callback, after the MainUI
		// asset has been reloaded.
		PatchManager.GetInstance().ReloadAsset( "MainUI", ( data ) => {
			
			SoundCtrl.PlayBGFadeSound( false, 2.0f, 0 );
						
			StartCoroutine( SceneLoad( 0 ) );
			
		} );
	}
	
	// 재시작
	public void LoadRestartStage()
	{
		// Reached only after the server accepts the game-start token in CallBackTokenSpend.
		SoundCtrl.PlayBGFadeSound( false, 2.0f, 0 );
		
		StartCoroutine( SceneLoad( 1 ) );
	}
	
	// TitleUI로 씬 로드
	IEnumerator SceneLoad( int nLevel )
	{
		// Timeline: a two-second fade to black starts, and after one second a fade back is
		// requested. The game panels are hidden and the loading panel is shown. Two seconds later
		// the async load begins, and the slider follows its progress every frame until the load is
		// done.
		CameraFade.StartAlphaFade( Color.black, false, 2f );
		// 1초후 함수 호출
		yield return new WaitForSeconds(1.0f);
		
		CameraFade.StartAlphaFade( Color.black, true, 1.0f, 1 );
		
		m_PatternManager.HidePattern();
		GameUI.SetActive( false );
		PauseUI.SetActive( false );
		GameOverUI.SetActive( false );
		
		LoadingUI.SetActive( true );
		
		System.GC.Collect();
		
		// 2초후 LevelLoad( nLevel ); 함수 호출
		yield return new WaitForSeconds(2.0f);
		
		AsyncOperation async = Application.LoadLevelAsync( nLevel );
		
		while( !async.isDone )
		{
			LoadingBar.sliderValue = async.progress;
			yield return null;
		}
	}
	#endregion
	
	#region Game Pause
	/// <summary>
	/// Freezing timeScale also stalls WaitForSeconds coroutines such as DelayTouch until play
	/// resumes; the energy gauge is stopped separately.
	/// </summary>
	public void PauseMenu()
	{
		if( !IsPlay )
			return;
			
		PauseUI.SetActive( true );
		GameUI.SetActive( false );
		
		EnegyManager ctrl = GameObject.FindWithTag( "EnegyManager" ).GetComponent<EnegyManager>();
		if( ctrl != null )
		{
			ctrl.StopGage();
		}
		
		IsPlay = false;
		Time.timeScale = 0;
		
		System.GC.Collect();
	}
	
	/// <summary>
	/// Unlike PauseMenu this has no guard; it always restores the HUD, the gauge and normal time.
	/// </summary>
	public void ResumeMene()
	{
		PauseUI.SetActive( false );
		GameUI.SetActive( true );
		
		EnegyManager ctrl = GameObject.FindWithTag( "EnegyManager" ).GetComponent<EnegyManager>();
		if( ctrl != null )
		{
			ctrl.StartGage();
		}
		
		IsPlay = true;
		Time.timeScale = 1;
		
		System.GC.Collect();
	}
	
	// 버튼 클릭 이벤트 처리
	void ButtonMessage( GameObject obj )
	{
		// Buttons are routed by their GameObject name. For restart, time is unfrozen first because
		// the button can be pressed from the pause panel, and the scene reloads only once the
		// server has spent a token.
		if( IsTutorialPopup )
			return;
		
		if( !bIsTouch )
			return;
		
		if( obj.name == "BT_Pause" )
		{
			PauseMenu();
		}
		else if( obj.name == "BT_Resume" )
		{
			ResumeMene();	
		}
		else if( obj.name == "BT_Bomp" )
		{
			GetInstance().UseBomb();
		}		
		else if( obj.name == "BT_Restart" )
		{
			Time.timeScale = 1;
			
			CallTokenSpend();
		}
		else if( obj.name == "BT_MainMenu" )			
		{
			if( m_IsMainMenu )
				return;
			
			m_IsMainMenu = true;
			
			Time.timeScale = 1;
			LoadTitleStage();
		}
	}
	
	/// <summary>
	/// The tutorial panel's button moves on to the next tutorial step.
	/// </summary>
	void BT_Tutorial( GameObject obj )
	{
		TutoUICtrl.HideCurrStep();
	}
	#endregion
	
	#region Item Control
	// Bomp를 사용한다.
	public void UseBomb()
	{
		// The button's active state is the only guard, and deactivating it prevents a second use.
		// During the first tutorial, SpendItem grants the bomb without owning one, so no server
		// spend is sent.
		if( !BombBT.activeInHierarchy )
			return;
		
		BombBT.SetActive( false );
		
		GameObject root = GameObject.FindWithTag( "PlayerRoot" );
		if( root != null )
    	{
			PlayerCtrl ctrl = root.GetComponent<PlayerCtrl>();
			ctrl.ShockEffect();
			
			if( GameCtrl.IsFirstTutorial )
				return;
			
			// Item 6 is the same inventory entry that SpendItem checks to show the bomb button.
			CallSpendItem(6);
		}
	}
	
	/// <summary>
	/// Hiding also deactivates every character image, so the next show starts with none of them
	/// visible.
	/// </summary>
	public void ShowCharBG( bool enable )
	{
		if( enable )
		{
			CharacterBGUI.SetActive( true );
		}		
		else
		{
			foreach( GameObject obj in CharacterImgList )
			{
				obj.SetActive( false );
			}
			CharacterBGUI.SetActive( false );
		}
	}
	
	/// <summary>
	/// Undoes StartFeverMode: it clears the fever sprites, restores the saved background colour and
	/// pattern speed, restarts the energy gauge and background music, and then allows a new fever.
	/// </summary>
	public void ResetFever()
	{
		foreach( UISprite i in FeverList )
		{
			i.gameObject.SetActive( false );
		}	
		
		ShowEffect( ShockEffect );
		
		foreach( BGAnimationCtrl ani in BGAniList )
		{
			// Each animator gets the one colour saved in m_OldColor, which is the colour of the
			// last BGAniList entry.
			ani.StartChangeColor( m_OldColor );
		}
		
		ResetSpeed();
		
		EnegyManager.GetInstance().StartGage();
		
		SoundCtrl.PlayBGSound( true, 1 );
		
		m_IsFever = false;
	}
	
	/// <summary>
	/// sn is 1-based and lights FeverList[sn - 1]. The method returns true only on the call that
	/// lights the last unlit sprite; with eight sprites, the first seven distinct calls return
	/// false and the eighth starts fever. While fever is active it returns false and lights
	/// nothing.
	/// </summary>
	public bool IsFever( int sn )
	{
		if( m_IsFever )
			return false;
		
		FeverList[ sn - 1 ].gameObject.SetActive( true );
		PlayFeverSound( sn );
		
		for( int i = 0; i < FeverList.Length; i++ )
		{
			if( !FeverList[ i ].gameObject.activeInHierarchy )
				return false;
		}
		
		m_IsFever = true;
		StartFeverMode();
		
		return true;
	}
	
	/// <summary>
	/// An index outside 1 to 8 plays no sound.
	/// </summary>
	void PlayFeverSound( int index )
	{
		switch( index )
		{
		case 1 :
			SoundCtrl.PlaySound( 47 );
			break;
		case 2 :
			SoundCtrl.PlaySound( 48 );
			break;
		case 3 :
			SoundCtrl.PlaySound( 49 );
			break;
		case 4 :
			SoundCtrl.PlaySound( 50 );
			break;
		case 5 :
			SoundCtrl.PlaySound( 51 );
			break;
		case 6 :
			SoundCtrl.PlaySound( 52 );
			break;
		case 7 :
			SoundCtrl.PlaySound( 53 );
			break;
		case 8 :
			SoundCtrl.PlaySound( 78 );
			break;
		}
	}
	
	/// <summary>
	/// Each animator's current colour is saved into m_OldColor before it is dimmed to grey, so
	/// ResetFever can restore it. The energy gauge stops for the duration of the fever, and the
	/// fever is counted for the achievement upload.
	/// </summary>
	void StartFeverMode()
	{
		foreach( BGAnimationCtrl ani in BGAniList )
		{
			m_OldColor = ani.GetColor();
			ani.StartChangeColor( new Color( 0.5f, 0.5f, 0.5f ) );
		}
		
		FeverUI.SetActive( true );
		
		SoundCtrl.PlayBGSound( true, 3 );

		SoundCtrl.PlaySound( 54 );
		
		EnegyManager.GetInstance().StopGage();
		
		// 피버 모드
		ResultAchData.FeverCount++;
		
		System.GC.Collect();
	}
	
	/// <summary>
	/// The current speed is saved before the new one is applied, so calls must pair with
	/// ResetSpeed; a second call first would save the already-changed speed.
	/// </summary>
	public void SetPatternSpeed( float speed )
	{
		m_OldSpeed = m_PatternManager.Speed;
		m_PatternManager.SetSpeed( speed, 0.0f );
	}

	public void ResetSpeed()
	{
		m_PatternManager.SetSpeed( m_OldSpeed, 0.0f );
	}
	
	/// <summary>
	/// The effect spawns at the player's x and y but keeps the prefab's z for draw depth, and it is
	/// parented to the player so that it follows the player.
	/// </summary>
	private void ShowEffect( GameObject effect )
	{
		GameObject root = GameObject.FindWithTag( "PlayerRoot" );
		if( root != null )
    	{
			GameObject go = Instantiate( effect, new Vector3( root.transform.position.x, root.transform.position.y, effect.transform.position.z ), Quaternion.identity ) as GameObject;
			go.transform.parent = root.transform;
		}
	}
	
	/// <summary>
	/// Play Effect
	/// </summary>
	public void ShowStartEffect( Vector3 pos )
	{
		// The position is set after parenting. The x and y are world values, while the z comes
		// from the prefab's local position.
		GameObject root = GameObject.FindWithTag( "PlayerRoot" );
		if( root != null )
    	{
			GameObject go = Instantiate( StartPlayerEffect ) as GameObject;
			go.transform.parent = root.transform;
			go.transform.position = new Vector3( pos.x, pos.y, StartPlayerEffect.transform.localPosition.z );
		}
	}
	
	/// <summary>
	/// nType indexes RandomPlayerList directly. UseItem is sent with DontRequireReceiver, so
	/// prefabs without that handler raise no error, and each change counts as one item pickup.
	/// </summary>
	public void ChangeRandomPlayer( int nType )
	{
		GameObject root = GameObject.FindWithTag( "PlayerRoot" );
		GameObject go = Instantiate( RandomPlayerList[ nType ] ) as GameObject;
		go.transform.parent = root.transform;
		go.transform.localPosition = RandomPlayerList[ nType ].transform.localPosition;
		go.SendMessage( "UseItem", null, SendMessageOptions.DontRequireReceiver );
		
		// 습득 아이템 증명		
		ResultAchData.GetItemCount++;
	}
	
	/// <summary>
	/// icon is cast to an index into ItemIconList; see ITEM_ICON.
	/// </summary>
	public void SetItemIcon( ITEM_ICON icon, bool bVisible )
	{
		ItemIconList[(int)icon].SetActive( bVisible );
	}
	
	#endregion
	
	#region Server Comunicator
	/// <summary>
	/// Only reads inventory and spends nothing. Item 6 controls the bomb button and item 7 the
	/// revive star; a missing entry or a zero count hides them. In the first tutorial the bomb is
	/// always shown and the revive icon is left unchanged.
	/// </summary>
	void SpendItem()
	{
		if( GameCtrl.IsFirstTutorial )
		{
			BombBT.SetActive( true );
			return;
		}
		BuyItemData itemdata = DataCtrl.GetInstance().GetItemData( 6 );
		if( itemdata != null && itemdata.Value > 0 )
		{
			BombBT.SetActive( true );
		}
		else
		{
			BombBT.SetActive( false );
		}
		
		itemdata = DataCtrl.GetInstance().GetItemData( 7 );
		if( itemdata != null && itemdata.Value > 0 )
		{
			ReviveIcon.gameObject.SetActive( true );
		}
		else
		{
			ReviveIcon.gameObject.SetActive( false );
		}
	}
	
	/// <summary>
	/// While the player is in the booster state, obj is deactivated and true is returned; otherwise
	/// nothing changes.
	/// </summary>
	public bool IsPlayerBoosterHide( GameObject obj )
	{
		if( PlayerCtrl.GetInstance().IsState( PlayerCtrl.STATE.BOOSTER ) )
		{
			obj.SetActive( false );
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// The reply is delivered to CallBackSpendItem on this GameObject by method name.
	/// </summary>
	public void CallSpendItem( int ItemSN )
	{
		WWWForm form = new WWWForm();
		form.AddField( "nUserSN", GameCtrl.UserSN );
		form.AddField( "szUserAuthCode", GameCtrl.UserAuthCode );
		form.AddField( "nItemSN", ItemSN );

		NetCtrl.Instance.SendServerMessage( "setSpendItem", form, "CallBackSpendItem", gameObject );
	}
	
	/// <summary>
	/// Any reply with a message field is treated as an error and shown with its result code.
	/// Otherwise the local count is overwritten with the server's remaining count, and the entry is
	/// removed when that count reaches zero or less.
	/// </summary>
	void CallBackSpendItem( string data )
	{
		JSONObject obj = new JSONObject( data );
		if( obj.HasField( "message" ) )
		{
			GameCtrl.ShowMessageBox( "ErrorCode : " + obj.GetField( "result" ).ToString(), obj.GetField( "message" ).ToString(), false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty );
			return;
		}
		
		int SN = int.Parse( obj.GetField( "ItemSN" ).ToString() );
		
		int ItemRemainCount = int.Parse( obj.GetField( "ItemRemainCount" ).ToString() );
		
		DataCtrl.GetInstance().GetItemData( SN ).Value = ItemRemainCount;
		if( DataCtrl.GetInstance().GetItemData( SN ).Value <= 0 )
		{
			DataCtrl.GetInstance().RemoveItemData( SN );
		}
	}
	
	/// <summary>
	/// Example: 2500 m with ConstDistance 1.4 gives 3500, 10 notes × 3 gives 30, 200 coins × 1
	/// gives 200, and 5 item events × 2 gives 10. The total is (3500 + 30 + 200 + 10) × 1.0 = 3740,
	/// rounded up.
	/// </summary>
	public void CallGameResult()
	{
		GameCtrl.LodingMessage( true, "Loding..." );
		
		float ConstEvent = 2;
		ShopBuyItemData buyItem = DataCtrl.GetInstance().ShopDataList.GetItemData( 3 );		
		float value = ( buyItem != null ? buyItem.Value : 1 );
		int nTotalEvent = ResultAchData.GetItemCount + ResultAchData.DFItemCount + ResultAchData.DoubleCoinCount + ResultAchData.HPItemCount + ResultAchData.MagnetItemCount + ResultAchData.ChangeCharItemCount;
		int score = Mathf.CeilToInt( ( MoveDistance * ConstDistance + ResultAchData.NoteItemCount * ConstNote + CoinCnt * value + ( nTotalEvent * ConstEvent ) ) * ConstAddScore );
		
		GameOverUICtrl ctrl = GameOverUI.GetComponent<GameOverUICtrl>();
		ctrl.CharImg.spriteName = "gameover_P" + DataCtrl.GetInstance().SelectPlayInfo.CharacterID;
		
		ctrl.Label_Gold.text 		= CoinCnt.ToString();
		ctrl.Label_Distance.text 	= MoveDistance.ToString() + " M";
		ctrl.Label_Score.text 		= score.ToString();
		ctrl.Label_Level.text 		= DataCtrl.GetInstance().SelectPlayInfo.LevelValue.ToString();
		
		// Experience is the score × AddExp / 10, rounded up; a score of 3740 with AddExp 2 gives
		// 748.
		int addexp = Mathf.CeilToInt( score * DataCtrl.GetInstance().SelectPlayInfo.AddExp / 10f );
		float expRate = ( DataCtrl.GetInstance().SelectPlayInfo.CurrExp + addexp ) / ( DataCtrl.GetInstance().SelectPlayInfo.TotalExp );
		// The label is clamped to 0–100 %, but the slider receives the unclamped rate. The gained
		// experience is added locally before the upload, and ShowLevelUpUI later subtracts
		// TotalExp if a level-up comes back.
		ctrl.Label_Exp.text			= ( Mathf.Clamp( Mathf.Floor( expRate * 100 ), 0, 100 ) ) + "%";

		ctrl.ExpGage.sliderValue 	= expRate;
		DataCtrl.GetInstance().SelectPlayInfo.CurrExp += addexp;
		if( m_IsBestRecord )
			DataCtrl.GetInstance().SelectPlayInfo.BestDistance = MoveDistance;
		
		int gold = CoinCnt;
		
		WWWForm form = new WWWForm();
		form.AddField( "nUserSN", GameCtrl.UserSN );
		form.AddField( "szUserAuthCode", GameCtrl.UserAuthCode );
		form.AddField( "nCharacterSN", DataCtrl.GetInstance().SelectPlayInfo.CharacterID );
		form.AddField( "nHeadSN", DataCtrl.GetInstance().ShopDataList.GetHeadData( DataCtrl.GetInstance().SelectPlayInfo.HeadGrade, DataCtrl.GetInstance().SelectPlayInfo.CharacterID, DataCtrl.GetInstance().SelectPlayInfo.HeadID ).SkinSN );
		form.AddField( "nBodySN", DataCtrl.GetInstance().ShopDataList.GetBodyData( DataCtrl.GetInstance().SelectPlayInfo.BodyGrade, DataCtrl.GetInstance().SelectPlayInfo.CharacterID, DataCtrl.GetInstance().SelectPlayInfo.BodyID ).SkinSN );
		// With no accessory equipped, 0 is sent instead of a looked-up skin SN.
		if( DataCtrl.GetInstance().SelectPlayInfo.ACCID > 0 )
		{
			form.AddField( "nAccessarySN", DataCtrl.GetInstance().ShopDataList.GetAccData( DataCtrl.GetInstance().SelectPlayInfo.ACCGrade, DataCtrl.GetInstance().SelectPlayInfo.CharacterID, DataCtrl.GetInstance().SelectPlayInfo.ACCID ).SkinSN );
		}
		else
		{
			form.AddField( "nAccessarySN", 0 );
		}
		form.AddField( "nRiderSN", DataCtrl.GetInstance().ShopDataList.GetManData( DataCtrl.GetInstance().SelectPlayInfo.ManDelionGrade, DataCtrl.GetInstance().SelectPlayInfo.ManDelionID ).SkinSN );		
		form.AddField( "nScore", score );
		form.AddField( "nDistance", MoveDistance );
		form.AddField( "nExp", addexp );
		form.AddField( "nGameMoney", gold );
		form.AddField( "szAMData", EncodingAchievementData() );
		
		NetCtrl.Instance.SendServerMessage( "setGameResult", form, "CallBackGameResult", gameObject );
	}
	
	/// <summary>
	/// On an error reply the popup chain never starts. On success the stored auth code is replaced
	/// with the one returned for later requests, and the rank and level data are kept for the
	/// popups.
	/// </summary>
	void CallBackGameResult( string data )
	{
		GameCtrl.LodingMessage( false, string.Empty );

		JSONObject obj = new JSONObject( data );
		if( obj.HasField( "message" ) )
		{
			GameCtrl.ShowMessageBox( "ErrorCode : " + obj.GetField( "result" ).ToString(), obj.GetField( "message" ).ToString(), false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty );
			return;
		}
		
		GameCtrl.UserAuthCode = obj.GetField( "UserAuthCode" ).ToString();
		
		m_IsUpdateRank = ( obj.GetField( "IsUpdate" ).ToString() == "1" ) ? true : false;
		int prevRank = int.Parse( obj.GetField( "PrevRank" ).ToString() );
		m_UpdateRank = int.Parse( obj.GetField( "UpdateRank" ).ToString() );
		m_LevelInfo = obj.GetField( "LevelInfo" );
		m_RankFriendInfo = obj.GetField( "RankFriendInfo" );
		
		// 업적 데이터
		m_listComplateAchievement.Clear();
		// Entries without User_AM_SN are skipped. Only the SN, index, type and reward fields are
		// filled; the reward score and progress values stay 0.
		JSONObject jsonDataList = obj.GetField( "AMCompletedList" );
		for( int i = 0; i < jsonDataList.list.Count; i++ )
		{
			JSONObject jsonData = jsonDataList.list[i] as JSONObject;
			if( !jsonData.HasField( "User_AM_SN" ) )
				continue;
			
			ComplateAchievementItemData achievement = new ComplateAchievementItemData();
			achievement.SN = int.Parse( jsonData.GetField( "User_AM_SN" ).ToString() );
			achievement.nIndex = int.Parse( jsonData.GetField( "AM_Index" ).ToString() );
			achievement.nType = int.Parse( jsonData.GetField( "AM_Type" ).ToString() );
			achievement.nRewardType = int.Parse( jsonData.GetField( "AM_Reward_Type" ).ToString() );
			achievement.nRewardIndex = int.Parse( jsonData.GetField( "AM_Reward_Index" ).ToString() );
			m_listComplateAchievement.Add( achievement );
		}

		// After a new best record the level-up popup waits three seconds, which leaves time for
		// the record particle; otherwise it opens at once.
		if( m_IsBestRecord )
			StartCoroutine( CoDelayShowUI() );
		else
			ShowLevelUpUI();
			
		if( DataCtrl.GetInstance().IsAdCount() )
		{
			if( GameCtrl.GetInstance().IsAdmob )
			{
				GameCtrl.GetInstance().ShowPopAd();
			}
			else
			{
				GameCtrl.ShowMessageBox( "AdMob", "ShowAdMob", false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty );
			}
		}
	}
	
	IEnumerator CoDelayShowUI()
	{
		yield return new WaitForSeconds( 1.0f );
		
		GameOverUICtrl ctrl = GameOverUI.GetComponent<GameOverUICtrl>();
		ctrl.PlayParticle();
		
		yield return new WaitForSeconds( 2.0f );
		
		ShowLevelUpUI();
	}
	
	/// <summary>
	/// 레벨 업 팝업을 보여준다.
	/// </summary>
	public void ShowLevelUpUI()
	{
		// The popup is skipped straight to the rank step when there is no level info or the new
		// level is 0. Leftover experience is carried over: CurrExp 1100 with TotalExp 1000 leaves
		// 100. The cash and gold rewards are credited locally before the popup opens.
		if( m_LevelInfo == null || m_LevelInfo.type == JSONObject.Type.NULL )
		{
			ShowRankFriendUI();
			return;
		}
		
		int level = int.Parse( m_LevelInfo.GetField( "UpdateLevel" ).ToString() );
		int cash = int.Parse( m_LevelInfo.GetField( "RewardCashMoney" ).ToString() );
		int gold = int.Parse( m_LevelInfo.GetField( "RewardGameMoney" ).ToString() );
		
		if( level == 0 )
		{
			ShowRankFriendUI();
			return;
		}
		DataCtrl.GetInstance().SelectPlayInfo.LevelValue = level;
		DataCtrl.GetInstance().SelectPlayInfo.CurrExp -= DataCtrl.GetInstance().SelectPlayInfo.TotalExp;
		
		LevelUPUI ctrl = LevelUpUI.GetComponent<LevelUPUI>();
		if( ctrl == null )
		{
			// 레벨업 UI가 하이얼 라키에 없습니다.
			return;
		}
		
		ctrl.Label_Level.text 	= level.ToString();
		ctrl.Label_Cash.text 	= cash.ToString();
		ctrl.Label_Gold.text 	= gold.ToString();

		DataCtrl.GetInstance().GainCash( cash );
		DataCtrl.GetInstance().GainCoin( gold );
		
		StartCoroutine( DelayTouch( 1.0f ) );
		LevelUpUI.SetActive( true );
	}
	
	/// <summary>
	/// 친구 랭킹 팝업을 보여준다.
	/// </summary>
	public void ShowRankFriendUI()
	{
		// 현재 랭킹
		if(	m_RankFriendInfo == null ||
			m_RankFriendInfo.type == JSONObject.Type.NULL )
		{
			// The rank popup is skipped when there is no friend data or the server reported no
			// rank change; the chain then goes on to achievements.
			ShowComplateAchivement();
			return;
		}
		
		if( !m_IsUpdateRank )
		{
			ShowComplateAchivement();
			return;
		}
		
		string FriendUserID = m_RankFriendInfo.GetField( "FriendUserID" ).ToString();
		int FriendUserType = int.Parse( m_RankFriendInfo.GetField( "FriendUserType" ).ToString() );
		
		ChangeRankUI ctrl = ChangeRankUI.GetComponent<ChangeRankUI>();
		if( ctrl == null )
		{
			// ChangeRank UI가 하이얼 라키에 없습니다.
			return;
		}
		
		// A FriendUserType of 0 sends an empty friend ID to the rank UI.
		if( FriendUserType == 0 )
		{
			FriendUserID = string.Empty;
		}
		
		// The player is placed at the new rank and the friend directly below it, at m_UpdateRank +
		// 1.
		ctrl.SetData( FaceBookServiceCtrl.GetInstance().UserID, m_UpdateRank, FriendUserID, m_UpdateRank + 1 );
		
		StartCoroutine( DelayTouch( 1.0f ) );
		ChangeRankUI.SetActive( true );
	}

	/// <summary>
	/// Polls each frame until the picture download finishes. On an error the texture is left as it
	/// was.
	/// </summary>
	public IEnumerator LoadImage( UITexture UserImg, string UserID )
	{
		string picuteUrl = FaceBookServiceCtrl.GetInstance().GetUserPictureURL( UserID );
		WWW www = new WWW( picuteUrl );
		
		while( !www.isDone )
		{
			yield return null;
		}
	
		if( www.error == null )
		{
			UserImg.mainTexture = www.texture;
		}
	}
	
	/// <summary>
	/// 업적 달성 팝업을 보여준다.
	/// </summary>
	public void ShowComplateAchivement()
	{
		// 현재 업적
		if( m_listComplateAchievement.Count == 0 )
			return;
		
		// Only the first completed achievement is shown. Localization keys use a two-digit index,
		// so nIndex 5 reads AM_NAME_05 and AM_DESC_05.
		ComplateAchievementItemData data = m_listComplateAchievement[0];
		
		AchievementUI ctrl = ComplateAchievementUI.GetComponent<AchievementUI>();
		if( ctrl == null )
		{
			return;
		}
		
		ctrl.Label_Message.text 	= LocalizeCtrl.GetInstance().GetText( string.Format( "AM_NAME_{0:D2}", data.nIndex ) );
		ctrl.Label_Descrip.text 	= LocalizeCtrl.GetInstance().GetText( string.Format( "AM_DESC_{0:D2}", data.nIndex ) );
		
		ComplateAchievementUI.SetActive( true );
		ctrl.SetData( data );
	}
	
	/// <summary>
	/// Builds nested JSON of crash, item and fever counts wrapped under szAMData. Newlines and tabs
	/// are turned into spaces and then every space is removed. Every key is space-free and every
	/// value is an integer, so only layout whitespace disappears.
	/// </summary>
	string EncodingAchievementData()
	{
		JSONObject achieveData = new JSONObject();
		achieveData.AddField( "obj_1", ResultAchData.CrashBlockCount );
		achieveData.AddField( "obj_2", ResultAchData.CrashCloudCount );
		achieveData.AddField( "obj_3", ResultAchData.CrashMissileCount );
		
		JSONObject acquiredItemData = new JSONObject();
		acquiredItemData.AddField( "item_1", ResultAchData.GetItemCount );
		acquiredItemData.AddField( "item_2", ResultAchData.DFItemCount );
		acquiredItemData.AddField( "item_3", ResultAchData.DoubleCoinCount );
		acquiredItemData.AddField( "item_4", ResultAchData.HPItemCount );
		acquiredItemData.AddField( "item_5", ResultAchData.MagnetItemCount );
		acquiredItemData.AddField( "item_6", ResultAchData.ChangeCharItemCount );
		acquiredItemData.AddField( "item_7", ResultAchData.NoteItemCount );
		
		JSONObject sendData = new JSONObject();
		sendData.AddField( "obj_crash", achieveData );
		sendData.AddField( "item_get", acquiredItemData );
		sendData.AddField( "fiber", ResultAchData.FeverCount );
		
		JSONObject obj = new JSONObject();
		obj.AddField( "szAMData", sendData );
		
		string str = obj.ToString();
		str = str.Replace( '\n', ' ' );
		str = str.Replace( '\t', ' ' );
		str = str.Replace( " ", string.Empty );
		
		return str.Trim();
	}
	#endregion
	
	/// <summary>
	/// 쿠폰 소모
	/// </summary>	
	public void CallTokenSpend()
	{
		// Touch stays locked until the reply arrives. Success reloads the play scene, and any
		// failure unlocks touch again.
		bIsTouch = false;
		
		WWWForm form = new WWWForm();
		form.AddField( "nUserSN", GameCtrl.UserSN );
		form.AddField( "szUserAuthCode", GameCtrl.UserAuthCode );

		NetCtrl.Instance.SendServerMessage( "setGameStart", form, "CallBackTokenSpend", gameObject );
	}
	
	void CallBackTokenSpend( string data )
	{
		JSONObject obj = new JSONObject( data );
		if( obj.HasField( "message" ) )
		{
			bIsTouch = true;
			// Result code 406 gets an "Empty Token" title instead of the generic error code title.
			if( obj.GetField( "result" ).ToString() == "406" )
			{
				GameCtrl.ShowMessageBox( "Empty Token", obj.GetField( "message" ).ToString(), false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty );
			}
			else
			{
				GameCtrl.ShowMessageBox( "ErrorCode : " + obj.GetField( "result" ).ToString(), obj.GetField( "message" ).ToString(), false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty );
			}
			
			return;
		}
		
		LoadRestartStage();
	}
	
	/// <summary>
	/// 터치 제어
	/// </summary>
	IEnumerator DelayTouch( float fdelay )
	{
		// WaitForSeconds runs on scaled time, so while the game is paused the lock lasts until
		// play resumes.
		bIsTouch = false;
		yield return new WaitForSeconds( fdelay );
		bIsTouch = true;
	}
}
