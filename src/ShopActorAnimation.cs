using UnityEngine;

/// <summary>
/// 상점 캐릭터 파닥이게 하기
/// </summary>
public class ShopActorAnimation : MonoBehaviour {
    public float SpeedX;    // X 좌표 스피드
    public float SpeedY;    // Y 좌표 스피드
    public float EndPosX;   // 최대 X 좌표
    public float EndPosY;   // 최대 Y 좌표

    private float m_StartPosX;  // 기본 X 좌표
    private float m_StartPosY;  // 기본 Y 좌표

    private int m_DirX = 1;     // 이동 방향 체크
    private int m_DirY = 1;     // 이동 방향 체크

	void Start () {
        m_StartPosX = transform.localPosition.x;
        m_StartPosY = transform.localPosition.y;
	}
	
	void Update () {
        // The object moves first and only then checks its limits, so it can pass them by up to one
        // frame's step. EndPosX and EndPosY must lie above the start position, or the direction
        // reverses every frame.
        transform.Translate(m_DirX * SpeedX * Time.deltaTime, m_DirY * SpeedY * Time.deltaTime, 0f);

        if (m_DirY == 1)
        {
            if (transform.localPosition.y >= EndPosY)
            {
                m_DirY = -1;
            }
        }
        else if (m_DirY == -1)
        {
            // The position captured in Start is the lower bound of the motion.
            if (transform.localPosition.y <= m_StartPosY)
            {
                m_DirY = 1;
            }
        }

        if(m_DirX == 1)
        {
            if (transform.localPosition.x >= EndPosX)
            {
                m_DirX = -1;
            }
        }
        else if (m_DirX == -1)
        {
            if (transform.localPosition.x <= m_StartPosX)
            {
                m_DirX = 1;
            }
        }
	}
}
