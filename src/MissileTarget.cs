using UnityEngine;

// 이펙트 이동병합으로 일어나는 문제로 인해 원래 미사일 스크립트에서 이펙트를 자식객체로 붙이지 않고 뺀 후 이펙트 이동효과를 구현하기 위해 사용
public class MissileTarget : MonoBehaviour
{
    public float Speed;

    PlayerCtrl m_Playerctrl;

    void Awake()
    {
        GameObject obj = GameObject.FindWithTag( "PlayerRoot" );
        if ( obj != null )
        {
            m_Playerctrl = obj.GetComponent<PlayerCtrl>();
        }
        transform.position = new Vector3( m_Playerctrl.transform.position.x, m_Playerctrl.transform.position.y, transform.localPosition.z );
    }

    /// <summary>
    /// Runs in LateUpdate to read the player's position after it has moved this frame. x stays 0.1
    /// right of the player while y eases toward it at Speed units per second.
    /// </summary>
    void LateUpdate()
    {
        transform.position = new Vector3( m_Playerctrl.transform.position.x + 0.1f, Mathf.MoveTowards( transform.position.y, m_Playerctrl.transform.position.y, Speed * Time.deltaTime ), transform.localPosition.z );
    }
}
