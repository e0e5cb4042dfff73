using UnityEngine;
using System.Collections;

/// <summary>
/// 쉴드 아이템
/// </summary>
public class ShieldCtrl : MonoBehaviour {
    public enum TYPE    // 쉴드 종류
    {
        COUNT,      // 카운트
        TIME        // 시간
    }

    public TYPE Type;                               // 쉴드 지속 타입
    public int Count = 1;                           // 카운트 쉴드 지속 횟수( 획득 시 증가될 수 있음 )
    public float Time;                              // 시간 쉴드 지속 시간
    public float BlinkTime;                         // 시간 쉴드 깜빡임 시작 시간
    public int SoundIndex;                          // 쉴드 획득 사운드

    private tk2dAnimatedSprite m_AniSprite;         // 쉴드 애니용 스프라이트
    private PlayerCtrl m_Playctrl;                  // 쉴드 획득한 플레이어 제어 스크립트

	/// <summary>
	/// The parent must carry a PlayerCtrl. The shield is placed at the item point of the selected
	/// character and head.
	/// </summary>
	void Start () {
        // 애니 컨트롤러 가져오기
        m_AniSprite = gameObject.GetComponent<tk2dAnimatedSprite>();

        // 쉴드를 획득한 플레이어 스크립트
        m_Playctrl = transform.parent.gameObject.GetComponent<PlayerCtrl>();

        ActorData info = m_Playctrl.Playerinfo.GetActorData(DataCtrl.GetInstance().SelectPlayInfo.CharacterID, DataCtrl.GetInstance().SelectPlayInfo.HeadID);

        transform.localPosition = new Vector3(info.Item.x, info.Item.y, transform.localPosition.z);

        // 이미 쉴드 가지고 있는 상태면
        if (m_Playctrl.IsState(PlayerCtrl.STATE.SHIELD))
        {
            // 카운트 타입의 경우 횟수 증가
            if (Type == TYPE.COUNT)
            {
                ++Count;
            }
            else
            {
                StartCoroutine(DelayDead());
                StartCoroutine(BlinkAni());
            }
        }
        else
        {
            // 쉴드 상태로 변경
            m_Playctrl.SetState(PlayerCtrl.STATE.SHIELD);

            // UI 활성화
            InGameUICtrl.GetInstance().SetItemIcon(InGameUICtrl.ITEM_ICON.SHIELD, true);

            // 쉴드 카운트 계산
            Count += DataCtrl.GetInstance().SelectPlayInfo.AddShieldCnt;

            // 지속 시간 제어
            if (Type == TYPE.TIME)
            {
                StartCoroutine(DelayDead());
                StartCoroutine(BlinkAni());
            }
        }

        SoundCtrl.PlaySound(SoundIndex);
    }

    void Update()
    {
    }

    /// <summary>
    /// 충돌 감지
    /// </summary>
    /// <param name="other">충돌한 충돌체</param>
    void OnTriggerEnter(Collider other)
    {
        // 시간 타입의 경우 체크 할 필요 없음
        if (Type == TYPE.TIME)
        {
            return;
        }

        // 충돌 한 게 맵 타일/ 적이 아니면 ?
        if (!other.CompareTag("StaticObject") && !other.CompareTag("Enemy"))
        {
            return;
        }

        // 카운트 감소
        --Count;

        // 카운트 보정
        if (Count <= 0)
        {
            Remove();
        }
    }

    /// <summary>
    /// 쉴드효과 제거
    /// </summary>
    void Remove()
    {
        // 쉴드 상태 제어
        m_Playctrl.RemoveState(PlayerCtrl.STATE.SHIELD);

        // UI 처리
        InGameUICtrl.GetInstance().SetItemIcon(InGameUICtrl.ITEM_ICON.SHIELD, false);

        // 객채 제거
        DestroyObject(gameObject);
    }

    /// <summary>
    /// 지속시간 계산 코루틴
    /// </summary>
    IEnumerator DelayDead()
    {
        // 타임 타입의 경우 지정된 시간 후 제거
        yield return new WaitForSeconds(Time);

        // 쉴드 종료
        Remove();
    }

    /// <summary>
    /// Starts BlinkTime after Start, the same origin as DelayDead, so blinking only shows when
    /// BlinkTime is below Time. Alpha flips every 0.1 s, giving one blink per 0.2 s, until the
    /// object is destroyed.
    /// </summary>
    IEnumerator BlinkAni()
    {
        yield return new WaitForSeconds(BlinkTime);

        bool hide = false;
        while (true)
        {
            if (hide)
            {
                m_AniSprite.color = new Color(m_AniSprite.color.r, m_AniSprite.color.g, m_AniSprite.color.b, 0);
            }
            else
            {
                m_AniSprite.color = new Color(m_AniSprite.color.r, m_AniSprite.color.g, m_AniSprite.color.b, 1);
            }

            hide = !hide;

            yield return new WaitForSeconds(0.1f);
        }
    }
}
