using UnityEngine;
using System.Collections;

/// <summary>
/// Scrolls left with the map and fades its tk2d sprites before destroying itself.
/// </summary>
public class EffectsRemove : MonoBehaviour {
    public bool IsMove;                     // 해당 이펙트의 움직임 여부에 대한 처리
    public float Speed;                     // 맵이 이동하는 속도에 대한 처리
    public float FadeTime = 0.1f;           // 반투명의 Fade속도에 대한 처리
    PatternManager m_PatternManager;        // 패턴 매니져
    tk2dAnimatedSprite[] m_AniSpriteList;          // 객체의 tk2dAnimatedSprite

    #region Init Game Object Data Function
    void Start()
    {
        // Pattern Manager Data 
        GameObject obj = GameObject.FindWithTag("PatternManager");
        if (obj != null)
        {
            // Update reads this manager's Speed whenever IsMove is set.
            m_PatternManager = obj.GetComponent<PatternManager>();
        }

        // tk2dAnimatedSprite Data
        m_AniSpriteList = gameObject.GetComponentsInChildren<tk2dAnimatedSprite>();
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
        // Own Speed plus the map's Speed, so the effect also drifts relative to the map.
        transform.Translate(-Vector3.right * (Speed + m_PatternManager.Speed) * Time.deltaTime);
    }
    #endregion

    #region Remove Function
    /// <summary>
    /// 객체 제거 처리
    /// </summary>
    void Remove()
    {
        // 만약 현재 객체가 tk2dAnimatedSprite가 있다면
        // FadeOutDead 함수를 실행시킨다.
        if (m_AniSpriteList.Length > 0)
        {
            // Objects without animated sprites are destroyed at once, with no fade.
            StartCoroutine(FadeOutDead());
        }
        else
        {
            DestroyObject(gameObject);
        }
    }
    #endregion

    #region Fade Function
    /// <summary>
    /// Fade 함수
    /// 0.1씩 투명해지도록 색을 보간
    /// 완전히 투명해지면 객체를 제거
    /// </summary>
    IEnumerator FadeOutDead()
    {
        float _colorTime = 0;
        Color oldcolor = Color.white;
        Color newcolor = new Color(1, 1, 1, 0);
        // Fading a Monster
        while (_colorTime < 1)
        {
            for (int i = 0; i < m_AniSpriteList.Length; i++)
            {
                m_AniSpriteList[i].color = Color.Lerp(oldcolor, newcolor, _colorTime);
            }

            // Steps of 0.1 give about 10 steps, so with FadeTime 0.1 the fade lasts roughly 1
            // second.
            _colorTime += 0.1f;
            yield return new WaitForSeconds(FadeTime);
        }

        DestroyObject(gameObject);
    }
    #endregion
}
