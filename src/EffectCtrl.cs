using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 게임에 쓰이는 이펙트 리스트 정보
/// 해당 이펙트는 생성시 한번 등록 되며
/// AutoRemoveTime에 정의된 시간마다 이펙트 정보를 검사
/// 최소 이펙트 갯수보다 많은 경우 비활성화 된 이펙트를 삭제
/// </summary>
public class EffectCtrl : MonoBehaviour
{
    // 게임에 쓰이는 이펙트 리스트
    public GameObject[] EffectList;

    // 만들어지는 이펙트 최소값
    public int EffectMinCount = 5;

    // 이펙트 자동 삭제 시간
    public float AutoEffectRemoveTime = 3f;
    
    // 이펙트 리스트
    public List<EffectItem> listEffect = new List<EffectItem>();

    public static EffectCtrl Instance = null;

    #region Init Function
    void Start()
    {
        // Instance stays null until this Start runs, so earlier calls through Instance find
        // nothing.
        Instance = FindObjectOfType(typeof(EffectCtrl)) as EffectCtrl;

        StartCoroutine(AutoRemoveEffect());
    }
    #endregion

    #region Camera Shake Function
    /// <summary>
    /// 카메라 흔들림
    /// </summary>
    /// <param name="delay">보간 시간</param>
    /// <param name="count">반복 횟수</param>
    /// <param name="horizontal">수평 이동량</param>
    /// <param name="vertical">수직 이동량</param>
    public void CameraShake(float delay, int count = 5, float horizontal = 0f, float vertical = 0f)
    {
        StartCoroutine(CameraShake_(delay, count, horizontal, vertical));
    }

    /// <summary>
    /// Alternates direction each step. An odd count ends displaced, which is why the old position
    /// is restored afterwards.
    /// </summary>
    IEnumerator CameraShake_(float delay, int count, float horizontal, float vertical)
    {
        Camera cam = InGameUICtrl.GetInstance().MainCamera;
        Vector3 OldPos = cam.transform.localPosition;
        int Dir = 1;

        while(count > 0)
        {
            cam.transform.Translate(Dir * horizontal, Dir * vertical, 0);
            Dir *= -1;
            yield return new WaitForSeconds(delay);
            count--;
        }
        cam.transform.localPosition = OldPos;
    }
    #endregion

    #region Get Effect Function
    /// <summary>
    /// 이펙트 리스트에서 인덱스에 해당되는
    /// 이펙트를 찾아/만들어 반환
    /// 파괴된 이펙트는 리스트에서 제거
    /// </summary>
    /// <param name="nIndex">인덱스</param>
    /// <returns>리스트에 등록된 이펙트 객체</returns>
    public GameObject GetEffect(int nIndex)
    {
        // Destroyed entries are collected during the scan and removed afterwards. An early return
        // leaves them for a later call.
        List<int> removeIndexList = new List<int>();

        // 이펙트 리스트를 뒤져서 파괴 되거나
        // 인덱스에 해당되는 아이템을 찾는다.
        for(int i = 0; i < listEffect.Count; i++)
        {
            // 파괴 이펙트를 제거
            if(listEffect[i].Effect == null)
            {
                removeIndexList.Add(i);
            }
            else
            {
                // 비활성화 중인 이펙트를 반환
                if(listEffect[i].EffectIndex == nIndex && !listEffect[i].Effect.activeInHierarchy)
                {
                    // A reused effect keeps its last parent and position; callers set both.
                    listEffect[i].Effect.SetActive(true);
                    return listEffect[i].Effect;
                }
            }
        }

        // 파괴 이펙트를 리스트에서 제거
        for (int i = removeIndexList.Count - 1; i >= 0; i--)
        {
            // Removed from the highest index down so the remaining indices stay valid.
            listEffect.RemoveAt(removeIndexList[i]);
        }
        removeIndexList.Clear();

        // 인덱스에 해당되는 이펙트가 없을 경우 새로 생성
        EffectItem newEffect = new EffectItem();
        newEffect.EffectIndex = nIndex;
        // nIndex must be a valid index into EffectList.
        newEffect.Effect = Instantiate(EffectList[nIndex]) as GameObject;
        listEffect.Add(newEffect);

        return newEffect.Effect;
    }
    #endregion

    #region Auto Remove Function
    /// <summary>
    /// 자동 파괴 루틴
    /// </summary>
    IEnumerator AutoRemoveEffect()
    {
        while(true)
        {
            // 자동 삭제 대기 시간만큼 대기
            yield return new WaitForSeconds(AutoEffectRemoveTime);

            
            // 최소값보다 적을 경우 끝냄
            if (listEffect.Count <= EffectMinCount)
            {
                // Lists at or below EffectMinCount are left alone.
                continue;
            }
            else
            {
                int i = 0;

                while (i < listEffect.Count)
                {
                    // 파괴되었을 경우 리스트에서 지움
                    if (listEffect[i].Effect == null)
                    {
                        listEffect.RemoveAt(i);
                        // At most one entry is removed per wait, so a large pool shrinks by one
                        // every AutoEffectRemoveTime seconds (3 s by default).
                        break;
                    }
                    else
                    {
                        // 비활성화 중이면 지움
                        if (!listEffect[i].Effect.activeInHierarchy)
                        {
                            Destroy(listEffect[i].Effect.gameObject);
                            // 리스트에서 제거한다.
                            listEffect.RemoveAt(i);
                            break;
                        }
                    }
                    i++;
                }
                
            }
        }
    }
    #endregion
}
