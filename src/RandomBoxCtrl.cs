using UnityEngine;

/// <summary>
/// 랜덤 박스에 충돌 했을 때 랜덤 아이템 생성
/// </summary>
public class RandomBoxCtrl : MonoBehaviour {
    public int SoundIndex = 0;
    public GameObject[] ItemList;   // 아이템 리스트
    public int EffectIndex = 0;     // 이펙트 인덱스

    private Vector3 m_StartPos;     // 시작 좌표
    private bool m_Action;          // 충돌 가능 여부

    private void Awake()
    {
        // Saved once so every reuse puts the box back where it was authored.
        m_StartPos = transform.localPosition;
    }

    private void OnEnable()
    {
        // 충돌 가능하게 하기
        m_Action = false;

        InGameUICtrl.GetInstance().IsPlayerBoosterHide(this.gameObject);

        transform.localPosition = m_StartPos;
    }

    /// <summary>
    /// 충둘 시 램덤 아이템 생성
    /// </summary>
    /// <param name="other">충돌한 충돌체</param>
    void OnTriggerEnter(Collider other)
    {
        // 이미 처리 된 상태면 리턴
        if (m_Action)
        {
            return;
        }

        // 충돌한것이 캐릭이 아니면 리턴
        if (!other.CompareTag("Player"))
        {
            return;
        }

        // 캐릭.상태 에 따른 출력할 런던 박스 결정
        if (InGameUICtrl.GetInstance().IsPlayerBoosterHide(this.gameObject))
        {
            return;
        }

        // 이벤트 실행
        m_Action = true;

        // 아이템 생성
        int rnd = Random.Range(0, ItemList.Length);
        // Range excludes Length, so any entry can be picked; an empty ItemList throws.
        GameObject item = Instantiate(ItemList[rnd]) as GameObject;
        // Parented to the player's parent so the item moves with the player.
        item.transform.parent = other.transform.parent;

        // 아이템 위치 보정
        item.transform.position = new Vector3(other.transform.position.x, other.transform.position.y, other.transform.position.z);

        // The new item fires at once as if touched. DontRequireReceiver allows items that lack
        // either handler.
        item.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
        item.SendMessage("UseItem", other, SendMessageOptions.DontRequireReceiver);

        // 박스 충돌 한 횟수 증가
        InGameUICtrl.GetInstance().ResultAchData.GetItemCount++;

        // 이펙트 출력 하기
        ShowEffect();

        SoundCtrl.PlaySound(SoundIndex);        // 아이템 획득 사운드

        // 박스 제거
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 이펙트 생성
    /// </summary>
    void ShowEffect()
    {
        // 이펙트 생성
        GameObject effect = EffectCtrl.Instance.GetEffect(EffectIndex);

        // 이펙트 위치 보정
        effect.transform.position = new Vector3(transform.position.x, transform.position.y, effect.transform.position.z);
        // Parented to the box's parent so the effect scrolls with the track; its own z is kept.
        effect.transform.parent = transform.parent;
    }
}
