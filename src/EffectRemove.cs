using UnityEngine;
using System.Collections;

/// <summary>
/// 동일한 땅구멍을 만들때 같이 사용가능하다.
/// 이동에 대한 처리와 Animation Complete Message에 의해 처리 여부를 결정한다.
/// 이펙트가 뒤에서 생성되면 반투명과 파괴를 통해 원근감을 부여한다.
/// </summary>
public class EffectRemove : MonoBehaviour {
    public bool IsMove;          // 해당 이펙트의 움직임 여부에 대한 처리
    public bool IsRemove;        // 이펙트시 소멸 여부에 대한 처리
    public float Speed;          // 맵이 이동하는 속도에 대한 처리
    public float FadeTime = 0.1f;         // 반투명의 Fade속도에 대한 처리

    PatternManager m_PatternManager;        // 패턴 매니져
    tk2dAnimatedSprite m_AniSprite;         // 객체의 tk2dAnimatedSprite

    #region Init Game Object Data Function
    void Start()
    {
        // Pattern Manager Data 
        GameObject temp = GameObject.FindWithTag("PatternManager");
        if (temp != null)
        {
            m_PatternManager = temp.GetComponent<PatternManager>();
        }

        // tk2dAnimatedSprite Data
        m_AniSprite = gameObject.GetComponent<tk2dAnimatedSprite>();
        if (m_AniSprite != null)
        {
            // When the clip finishes, Remove runs. Remove is called from nowhere else, so an
            // effect without a tk2dAnimatedSprite is never removed by this script.
            m_AniSprite.animationCompleteDelegate = CompleteDelegate;
        }
    }
    #endregion

    #region Set Sprite Animation Complete Message Function
    /// <summary>
    /// 애니메이션의 끝 부분을 처리
    /// </summary>
    private void OnEnable()
    {
        // 디폴트로 tk2dAnimatedSprite가 없으면 리턴
        if (m_AniSprite == null)
        {
            // The first OnEnable runs before Start, so the sprite is still null and nothing
            // happens. The replay and alpha reset below only apply when a deactivated object is
            // enabled again. The fade leaves alpha at or below zero, so without the reset a reused
            // effect would stay invisible.
            return;
        }

        //해당 스프라이트 애니메이션을 처음 프레임부터 다시 재생한다.
        m_AniSprite.PlayFromFrame(1);
        //해당 스프라이트 애니메이션의 색의 알파값을 1로 한다.
        m_AniSprite.color = new Color(m_AniSprite.color.r, m_AniSprite.color.g, m_AniSprite.color.b, 1f);

        //Addition
        Animation tempAni = GetComponent<Animation>();
        if (tempAni != null)
        {
            tempAni.Stop();
            tempAni.clip.frameRate = 1;
            tempAni.Play();
        }
    }
    #endregion

    #region Move Function
    /// <summary>
    /// 맵이 이동하도록 처리
    /// </summary>
    void Update()
    {
        if (!IsMove)
        {
            return;
        }
        // Moves left by the effect's own speed plus the pattern scroll speed. With Speed 2 and
        // PatternManager.Speed 3 it moves 5 units per second. The PatternManager lookup in Start
        // must have succeeded.
        transform.Translate(-Vector3.right * (Speed + m_PatternManager.Speed) * Time.deltaTime);
    }
    #endregion

    #region Remove Function
    /// <summary>
    /// 객체의 Animation이 끝날때 실행 되는 함수
    /// </summary>
    /// <param name="sprite">tk2dAnimatedSprite</param>
    /// <param name="clipId">애니메이션 ID</param>
    void CompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
    {
        Remove();
    }

    /// <summary>
    /// 객체 제거 처리
    /// </summary>
    void Remove()
    {
        // 만약 현재 객체가 tk2dAnimatedSprite가 있다면
        // FadeOutDead 함수를 실행시킨다.
        if (m_AniSprite != null)
        {
            StartCoroutine(FadeOutDead());
        }
        else
        {
            // 현재 GameObject의 Parent를 NULL로 할당
            transform.parent = null;

            // 해당 GameObject의 IsRemove가 True이면 해당 객체를 제거
            // 아니면 비활성화 한다.
            if (IsRemove)
            {
                Destroy(gameObject);
            }
            else
            {
                // Deactivating instead of destroying keeps the object reusable, and OnEnable
                // restarts it.
                gameObject.SetActive(false);
            }
        }
    }
    #endregion

    #region Fade Function
    /// <summary>
    /// Fade 함수
    /// 투명도를 0.1씩 차감
    /// 현재 Sprite의 Alpha값을 투명하게 만들기 위해
    /// Alpha값을 차감하다가 0이하가 되면 객체를 제거
    /// </summary>
    IEnumerator FadeOutDead()
    {
        // Alpha drops 0.1 every FadeTime seconds. From 1 that takes about ten steps, roughly one
        // second at the default 0.1. Float rounding can leave alpha a little below zero, which
        // OnEnable resets.
        while (m_AniSprite.color.a > 0f)
        {
            m_AniSprite.color = new Color(m_AniSprite.color.r, m_AniSprite.color.g, m_AniSprite.color.b, m_AniSprite.color.a - 0.1f);
            yield return new WaitForSeconds(FadeTime);
        }

        // 현재 GameObject의 Parent를 NULL로 할당
        transform.parent = null;

        // 해당 GameObject의 IsRemove가 True이면 해당 객체를 제거
        // 아니면 비활성화 한다.
        if (IsRemove)
        {
            Destroy(gameObject);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
    #endregion

}
