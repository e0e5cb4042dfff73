/*
 * Watches one placed pattern of coins and blocks while PatternManager runs play. Once the pattern
 * is more than 25 units left of the camera, it tells the manager to release it and create the
 * next. An ordinary pattern makes one UpdateCount call when its right end passes the screen
 * centre. A FeverPattern instead ends the fever and starts the crash event when the random player
 * reaches its right end. OnEnable resets the per-use flags so the pattern can be recycled.
 */
using UnityEngine;

public class PatternCtrl : MonoBehaviour 
{	
    /// <summary>
    /// Filled by UpdateData from the direct children carrying GetItemCtrl or BlockCtrl.
    /// </summary>
    public int CoinCount;
	public int BlockCount;
	
	/// <summary>
	/// Found in Awake by child name; Update needs m_RightEnd.
	/// </summary>
	[HideInInspector]
	public Transform m_LeftEnd;
	[HideInInspector]
	public Transform m_RightEnd;

	PatternManager m_PatternManager;
	float m_Speed;
	
	RandomPlayerCtrl m_RandomPlayer;
	
	/// <summary>
	/// Update runs only while this is true; OnEnable sets it again on each reuse.
	/// </summary>
	bool m_Action=true;
    
    // 피버 중 배경을 지날때 배속 기능을 다시 재생시키기 위한 변수
    bool m_IsSpeed = true;

    /// <summary>
    /// Only direct children named exactly LeftEnd and RightEnd are picked up.
    /// </summary>
    void Awake()
    {
        GameObject obj = GameObject.FindWithTag( "PatternManager" );
        if ( obj != null )
        {
            m_PatternManager = obj.GetComponent<PatternManager>();
        }

        for ( int nCnt = 0; nCnt < transform.childCount; nCnt++ )
        {
            if ( transform.GetChild( nCnt ).name == "LeftEnd" )
            {
                m_LeftEnd = transform.GetChild( nCnt );
            }
            else if ( transform.GetChild( nCnt ).name == "RightEnd" )
            {
                m_RightEnd = transform.GetChild( nCnt );
            }
        }

		// 인게임에서 속도가 달라질수 있으니 m_PatternManager 에서 속도를 가져옴
		m_Speed = m_PatternManager.InitSpeed;
    }

    void Update()
    {
        if ( !m_Action )
        {
            return;
        }

        // Nothing happens while the manager has play halted, as after a fever note is collected.
        if ( !m_PatternManager.IsPlay )
        {
            return;
        }

        // 마지막 피버 패턴의 경우 랜덤 캐릭터가 끝난 오른쪽 끝까지 도달하는지를 판단
        if ( gameObject.CompareTag( "FeverPattern" ) )
        {
            // Release comes before CreatePattern, so the manager frees the current pattern before
            // it makes the next.
            if ( transform.position.x < InGameUICtrl.GetInstance().MainCamera.transform.position.x - 25f )
            {
                m_PatternManager.ReleaseCurPattern();
                m_PatternManager.CreatePattern();
                return;
            }

            if ( m_RandomPlayer == null )
            {
                // The random player is found through a tagged object, and its RandomPlayerCtrl
                // sits on that object's parent.
                GameObject randomPlayer = GameObject.FindWithTag("RandomPlayer");
                if(randomPlayer != null)
                {
                    m_RandomPlayer = randomPlayer.transform.parent.gameObject.GetComponent<RandomPlayerCtrl>();
                }
            }
            if ( m_RandomPlayer != null )
            {
                // Compares world x with the pattern's right end; reaching it ends the fever and
                // starts the crash.
                if ( m_RandomPlayer.transform.position.x >= m_RightEnd.transform.position.x )
                {
                    InGameUICtrl.GetInstance().ResetFever();
                    m_RandomPlayer.StartCrashEvent();
                }
            }
        }
        else
        {
            // Screen x below half the width means the right end has passed the screen centre.
            // m_IsSpeed limits this to one call per activation.
            if ( InGameUICtrl.GetInstance().MainCamera.WorldToScreenPoint( m_RightEnd.position ).x < Screen.width/2 && m_IsSpeed )
            {
                // 패턴이 화면 중앙에 오면 배속해제 함수를 호출한다
                // 그 전에 m_IsSpeed가 true일 경우. 즉 한번도 배속해제 함수를 불리줘 있지 않은 경우에만 호출
                m_IsSpeed = false;

                m_PatternManager.UpdateCount();
            }

            // Same 25-unit recycle threshold as for fever patterns.
            if ( transform.position.x < InGameUICtrl.GetInstance().MainCamera.transform.position.x - 25f )
			{
				m_PatternManager.ReleaseCurPattern();
				m_PatternManager.CreatePattern();
			}
        }
    }

    /// <summary>
    /// Clears per-use state so a recycled pattern acts like a new one.
    /// </summary>
    void OnEnable()
    {
        m_Action = true;
        m_IsSpeed = true;
    }
    
    /// <summary>
    /// foreach over a transform visits only direct children. A child with both components counts
    /// once in each total.
    /// </summary>
    private void UpdateData()
    {
        CoinCount = 0;
		BlockCount = 0;
        
		foreach ( Transform child in transform )
		{
			if ( child.gameObject.GetComponent<GetItemCtrl>() != null )
			{
				CoinCount++;
			}
			if ( child.gameObject.GetComponent<BlockCtrl>() != null )
			{
				BlockCount++;
			}
		}		
    }
}
