using UnityEngine;
using System.Collections;

/// <summary>
/// 캐릭터가 죽을 때 까지의 남은 에너지를 관리하는 역할
/// 초기값을 변경하며 에너지를 감소시키거나 상승시킴
/// </summary>
public class EnegyManager : MonoBehaviour
{
    public UISlider EnegyBar;                        // 에너지 바
    public UISprite EnegySprite;                     // 에너지 UI 표시 스프라이트
    public float CurrEnergy = 0;                     // 현재 에너지
    public float MaxEneryg = 0;                      // 최대 에너지
    public float m_GainValue = 0;                    // 에너지를 얻었을 때 값
    public float m_DecType_1 = 0;                    // 구름에 충돌 했을 때 값
    public float m_DecType_2 = 0;                    // 장애물에 충돌 했을 때 값
    public float m_DecType_3 = 0;                    // 미사일에 충돌 했을 때 값
    public float m_DelayTime = 0;                    // 감소 시간
    public float m_DecValue = 0;                     // 감소량
    private float m_OldTime = 0;                     // 이전 시간
    private bool m_IsChangeColor = false;            // Color Change를 수행했는가?
    private bool m_Action = true;                    // 에너지 소모 중지 여부

    #region Init Function
    private static EnegyManager m_Instance = null;

    /// <summary>
    /// Enegy Manager 객체를 반환 한다.
    /// </summary>
    /// <returns>Enegy Manager 객체</returns>
    public static EnegyManager GetInstance()
    {
        // Falls back to a tag lookup when called before Awake has run. An object tagged
        // "EnegyManager" must exist then.
        if (m_Instance == null)
        {
            GameObject gameobject = GameObject.FindWithTag("EnegyManager");
            m_Instance = gameobject.GetComponent<EnegyManager>();
        }
        return m_Instance;
    }

    void Awake() { m_Instance = this; }
    void Start()
    {
        Init();
        StartGage();
    }
    #endregion

    #region Release Function
    void Update()
    {
        // 액션 처리
        if (m_Action)
        {
            // m_Action true means draining is paused. Init and StopGage set it, and StartGage
            // clears it.
            return;
        }

        // 게임 센이 실행되지 않을 경우 리턴
        if(!InGameUICtrl.GetInstance().IsPlay)
        {
            return;
        }

        // 액션 시간에 따른 에너지 감소 처로
        if (Time.time - m_OldTime > (m_DelayTime / 10f))
        {
            CurrEnergy -= (m_DecValue / 10f);
            EnegyBar.sliderValue = CurrEnergy / MaxEneryg;
            m_OldTime = Time.time;
        }

        // Check Energy
        if(CurrEnergy <= 0)
        {
            // Stopping first makes this block run only once, because later frames return at the
            // m_Action check.
            StopGage();

            // 랜덤 모드
            GameObject p = GameObject.FindWithTag("PlayerRoot");
			if(p != null)
			{
            	PlayerCtrl player = p.GetComponent<PlayerCtrl>();
            	player.Dead();
			}
			else
			{
				p = GameObject.FindWithTag("RandomPlayer");
				if(p != null)
				{
					p.transform.parent.gameObject.SendMessage("StartCrashEvent", SendMessageOptions.DontRequireReceiver);
				}
			}
        }

        // 배터리의 사이즈가 20% 이하로 내려가면 
        // 캐릭터 Enegy Sprite를 빨간색으로 깜빡이게 한다. 
        if (EnegyBar.sliderValue != 0 && EnegyBar.sliderValue < 0.2f)
        {
            if (!m_IsChangeColor)
            {
                m_IsChangeColor = true;
                StartCoroutine(ChangeColor());

                SoundCtrl.PlaySound(3);
            }
        }
        else if (EnegyBar.sliderValue > 0.2f)
        {
            m_IsChangeColor = false;
        }
    }

    void OnSliderChange()
    {
    }
    #endregion

    #region Change Sprite Color Function
    /// <summary>
    /// Color를 빨간색과 흰색으로 번갈아 바꾼다.
    /// Loop가 끝난 후 Default Color Setting
    /// </summary>
    IEnumerator ChangeColor()
    {
        bool change = true;
        Color color = EnegySprite.color;

        // Toggling every 0.1 seconds flashes red five times a second until the bar reaches 0.2 or
        // more. After that the sprite is set to white.
        while(EnegyBar.sliderValue < 0.2f)
        {
            // 1초에 5번 빨간 수정 변경
            if(change)
            {
                // Zeroing green and blue leaves only the red channel. The other state sets them
                // back to 1.
                color.g = color.b = 0;
            }
            else
            {
                color.g = color.b = 1;
            }
            change = !change;
            EnegySprite.color = color;
            yield return new WaitForSeconds(0.1f);  
        }
        EnegySprite.color = Color.white;
    }
    #endregion

    #region Init Function
    /// <summary>
    /// 캐릭터의 최대 에너지 값과 에너지 감소량에 대한 정보를 DataCtrl가 가진
    /// 선택된 플레이 정보에서 가져온다.
    /// </summary>
    public void Init()
    {
        // Init leaves m_Action true, so draining waits for StartGage. Start calls both in that
        // order.
        EnegyBar.sliderValue = 1.0f;
        m_IsChangeColor = false;
        m_Action = true;
        // MaxEneryg divides every slider update, so EnergyMaxValue must not be zero.
        MaxEneryg = DataCtrl.GetInstance().SelectPlayInfo.EnergyMaxValue;
        CurrEnergy = DataCtrl.GetInstance().SelectPlayInfo.EnergyMaxValue;
        m_GainValue = DataCtrl.GetInstance().SelectPlayInfo.Gage_EnergyAdd;
        m_DecType_1 = DataCtrl.GetInstance().SelectPlayInfo.CloudCrash;
        m_DecType_2 = DataCtrl.GetInstance().SelectPlayInfo.BlockCrash;
        m_DecType_3 = DataCtrl.GetInstance().SelectPlayInfo.MissileCrash;
        m_DelayTime = DataCtrl.GetInstance().SelectPlayInfo.TimeValue;
        m_DecValue = DataCtrl.GetInstance().SelectPlayInfo.Gage_EnergyDec;
    }
    #endregion

    #region Start Gage Function
    /// <summary>
    /// 에너지 소모 시작 함수로서 
    /// 처음 플레이시 실행되는 함수입니다.
    /// 에너지 소모가 시작됩니다.
    /// </summary>
    public void StartGage()
    {
        m_Action = false;
        m_OldTime = Time.time;
    }
    #endregion

    #region Stop Gage Function
    /// <summary>
    /// 에너지 소모 종료 함수입니다.
    /// 에너지 소모를 종료합니다.
    /// </summary>
    public void StopGage()
    {
        m_Action = true;
    }
    #endregion

    #region Gain Energy Function
    /// <summary>
    /// 에너지를 얻었을 때 에너지량에 대한 처리 부분
    /// </summary>
    public void GainEnergy(float Value = 1)
    {
        // Value scales the gain, and the default 1 adds m_GainValue once. With max 100, current 95
        // and gain 10, energy is clamped to 100 and the bar to 1.
        CurrEnergy += m_GainValue * Value;

        // 게이지의 값이 변경되는 값보다 크거나 같으면 MaxValue의 값을 가지게 된다.
        if (CurrEnergy >= MaxEneryg)
        {
            CurrEnergy = MaxEneryg;
        }

        // 게이지의 값을 변경
        EnegyBar.sliderValue = CurrEnergy / MaxEneryg;
    }
    #endregion

    #region Energy Check Function
    /// <summary>
    /// 충돌 종류(구름, 장애물, 미사일)에 따른 에너지 감소
    /// </summary>
    /// <param name="type">충돌 종류</param>
    /// <param name="Value">감소량</param>
    public void UseEnergy(int type, float Value)
    {
        // During the first tutorial, crashes cost no energy and are not counted.
        if (GameCtrl.IsFirstTutorial)
        {
            return;
        }

        // An unknown type changes nothing except the bar refresh. Energy is not clamped at zero
        // here. The empty-energy check happens in Update, only while draining runs and play is
        // active.
        switch (type)
        {
            case 1: CurrEnergy -= m_DecType_1 * Value;
                    InGameUICtrl.GetInstance().ResultAchData.CrashCloudCount++;
                    break;
            case 2: CurrEnergy -= m_DecType_2 * Value;
                    InGameUICtrl.GetInstance().ResultAchData.CrashBlockCount++;
                    break;
            case 3: CurrEnergy -= m_DecType_3 * Value;
                    InGameUICtrl.GetInstance().ResultAchData.CrashMissileCount++;
                    break;
        }

        // 게이지의 값을 변경
        EnegyBar.sliderValue = CurrEnergy / MaxEneryg;
    }
    #endregion
}
