/*
 * Makes a note collectible on the player's first touch. Collection shows an effect, adds to the
 * result count and hides the note. When the UI reports this note's SN as a fever note, it also
 * halts pattern play, hides and clears the current and next patterns, switches to a random player
 * and applies FeverSpeed.
 */
using UnityEngine;

public class NoteCtrl : MonoBehaviour
{
    public int SN;
    public float FeverSpeed;
    public int EffectIndex;         // 획득시 이펙트
    public int ShockEffectIndex;    // 피버 전략에 의해 뮤직노드 획득시 이펙트

    InGameUICtrl m_uiCtrl;
    PatternManager m_PatternManager;
    Vector3 m_StartPos;

    /// <summary>
    /// Blocks double collection within one activation; OnEnable clears it.
    /// </summary>
    bool m_Action;

    void Awake()
    {
        GameObject obj = GameObject.FindWithTag( "UIManager" );
        m_uiCtrl = obj.GetComponent<InGameUICtrl>();
        obj = GameObject.FindWithTag( "PatternManager" );
        if ( obj != null )
        {
            m_PatternManager = obj.GetComponent<PatternManager>();
        }

        // The start position is captured once and restored each time the note is re-enabled, so a
        // reused note reappears in place.
        m_StartPos = transform.localPosition;
    }

    void OnEnable()
    {
        m_Action = false;
        transform.localPosition = m_StartPos;
    }

    void OnTriggerEnter( Collider other )
    {
        if ( m_Action )
        {
            return;
        }

        if ( !other.CompareTag( "Player" ) )
        {
            return;
        }

        m_Action = true;

        if ( m_uiCtrl.IsFever( SN ) )
        {
            // 피버 전략 획득시 이펙트!
            ShowEffect( ShockEffectIndex );

            // With IsPlay false, PatternCtrl.Update returns early, so patterns stop being checked
            // and recycled.
            m_PatternManager.IsPlay = false;
            if ( m_PatternManager.CurPattern != null )
            {
                m_PatternManager.CurPattern.SetActive( false );
            }
            if ( m_PatternManager.NextPattern != null )
            {
                m_PatternManager.NextPattern.SetActive(false);
            }
            m_PatternManager.CurPattern = null;
            m_PatternManager.NextPattern = null;
            
            // Integer Random.Range excludes its upper bound, so the index runs from 0 to Length-1.
            InGameUICtrl.GetInstance().ChangeRandomPlayer( Random.Range( 0, InGameUICtrl.GetInstance().RandomPlayerList.Length ) );

            m_uiCtrl.SetPatternSpeed( FeverSpeed );
        }

        ShowEffect( EffectIndex );

        // Deactivated after the effects are placed, since their positions are read from this
        // transform.
        gameObject.SetActive( false );

        InGameUICtrl.GetInstance().ResultAchData.NoteItemCount++;
    }

    void ShowEffect( int nIndex )
    {
        // Fetches the effect object from EffectCtrl and moves it to the note's x and y, keeping
        // the effect's own z.
        GameObject effectObj = EffectCtrl.Instance.GetEffect( nIndex );
        effectObj.transform.position = new Vector3( transform.position.x, transform.position.y, effectObj.transform.position.z );
    }
}
