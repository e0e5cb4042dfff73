using UnityEngine;
using System.Collections;

/// <summary>
/// 랜덤 플레이어( 뱀,새 .. 기타등등 ) 컨트롤러
/// </summary>
public class RandomPlayerCtrl : MonoBehaviour {
    /// <summary>
    /// Type selects the input and movement pair that Update runs each frame.
    /// </summary>
    public enum TYPE
    {
        TYPE_1 = 0,
        TYPE_2,
        TYPE_3,
        TYPE_4,
        TYPE_5
    }

    public TYPE Type;          // 랜덤 플레이어 종류

    public GameObject RootPlayer;           // 진짜 캐릭
    public tk2dAnimatedSprite ActorSprite;  // Actor애니 스프라이트
    public float Height = 5f;               // 높이
    public float UpSpeed = 1f;              // 올라가는 속도
    public float DownSpeed = 1f;            // 내려가는 속도
    public float UpBreak;
    public float DownBreak;
    public float JumpTime;			        // 제자리 점프 시간
    public int JumpCount;                   // 제자리 점프 갯수( 타입3 만 사용 )
    public float TopPos;                    // 최고 높이
    public float BottomPos;                 // 최저 높이
    public GameObject EffectShock;          // 충돌시 이펙트
    public GameObject MoveEffect;           // 큰 이동 이펙트( 타입4,5 에서만 사용 )
    public GameObject AniEffect;            // 애니메이션 출력용 이펙트( 타입5 에서만 사용 )
    public float JumpSoundDelayTime = 1f;   // 날라가는 중에 이동 사운드 방지용 딜레이 시간

    /// <summary>
    /// x is an offset from this object's x, y is an absolute height. The bounce in MoveUpdate_5
    /// needs at least two entries.
    /// </summary>
    public Vector2[] R5PosList;

    /// <summary>
    /// For types 1 to 3 this is the per-frame vertical step passed to Translate, clamped to plus or
    /// minus Height. For type 4 it is the step limit, and for type 5 a rise timer.
    /// </summary>
    private float m_CurrHeight;     // 이동 값
    private bool m_IsTouch;         // 화면 터치 상태
    private bool m_IsAniChange;     // ani변경 하기 위한 값
    private Vector3 m_OldPos;       // 이전 위치값 ( 카메라 보정용 )

    private InGameUICtrl m_UICtrl;          // UI 제어관련 스크립트
    private PatternManager m_PatternManager;// 맵 제어 관련 스크립트
    private EnegyManager m_EnergyManager;   // 에너지 제어 관련 스크립트

    private bool m_Landing;         // 착지 했는지 여부

    private int m_JumpCount;        // 제자리 점프 횟수

    private Vector2 m_TouchPos;     // 마우스좌표
    private bool m_TouchMove;       // 터치 여부( 마우스가 떨어질 때까지 true유지 )

    private bool m_Moving;          // 이동중 여부
    private tk2dAnimatedSprite m_aniEffect; // 이펙트 스프라이트

    private int m_PosIndex;         // 타입5 부유 좌표인덱스
    private int m_LastIndex;        // 타입5 부유 좌표

    private bool m_IsReverse;       // 타입5 부유 반향여부

    private bool m_IsJumpSound;     // 점프 사운드 가 나왔는지 여부 ( 타입3,5 에서만 사용 )
    private bool m_IsIdleSound;     // Idle 상태 들어오 사운드가 나왔는지 여부
    private float m_Speed;
    private float m_JumpSoundDelayTime; // 마지막 착지 사운드 출력 시간

    void Start()
    {
        // UI컨트롤러 등록
        GameObject obj = GameObject.FindWithTag("UIManager");

        if (obj != null)
        {
            m_UICtrl = obj.GetComponent<InGameUICtrl>();
        }

        // 맵컨틀롤러 등록
        obj = GameObject.FindWithTag("PatternManager");

        if (obj != null)
        {
            m_PatternManager = obj.GetComponent<PatternManager>();
        }

        // 기본 맵 이동 속도 등록
        m_Speed = m_PatternManager.InitSpeed;

        // 에너지 제어관련 스크립트 등록
        obj = GameObject.FindWithTag("EnegyManager");

        if (obj != null)
        {
            m_EnergyManager = obj.GetComponent<EnegyManager>();
        }

        // 에너지 제어 멈추기
        m_EnergyManager.StopGage();

        // 충돌 하기 전 캐릭터 제어하는 오브젝터 가져오가
        RootPlayer = GameObject.FindWithTag("PlayerRoot");

        // 충돌전 캐릭터는 숨기기
        RootPlayer.SetActive(false);

        // 충돌전 캐릭터 와 채릭터 위치 맞추기
        this.transform.position = RootPlayer.transform.position;

        // 타입5의 카메라 보정용 채릭터 위치
        m_OldPos = this.transform.position;

        // 이동가능 Top 값 계산 <-- 타입2의 경우 사용 ( 화면 하단버튼 가리기 )
        Vector3 ScreenPos = InGameUICtrl.GetInstance().MainCamera.ScreenToWorldPoint(new Vector3(0f, Screen.height, 0f));
        // These overwrite inspector values: 0.2 units inside the top and bottom screen edges at
        // Start. A view spanning y -5 to 5 gives 4.8 and -4.8.
        TopPos = ScreenPos.y - 0.2f;

        // 하단 값 계산
        ScreenPos = InGameUICtrl.GetInstance().MainCamera.ScreenToWorldPoint(new Vector3(0f, 0, 0f));
        BottomPos = ScreenPos.y + 0.2f;

        // 액션 이벤트 등록
        ActorSprite.animationCompleteDelegate = AnimationCompleteDelegate;

        // 사운드 출력 타입 용 딜레이 시간
        m_JumpSoundDelayTime = Time.time;

        // 랜덤 캐릭 타입별 액션
        switch(Type)
        {
            // TYPE1
            case TYPE.TYPE_1:
            break;

            // TYPE2
            case TYPE.TYPE_2:
            break;

            // TYPE3
            case TYPE.TYPE_3:
            break;

            // TYPE4
            case TYPE.TYPE_4:
                // Loops until m_IsIdleSound turns true; type 4 never calls PlayIdleSound, so only
                // StartCrashEvent or destroying the object ends it.
                StartCoroutine(PlayAirplaneSound());
            break;

            // TYPE5
            case TYPE.TYPE_5:
                GameObject effect = Instantiate(AniEffect) as GameObject;
                m_aniEffect = effect.GetComponent<tk2dAnimatedSprite>();
                // Type 5 starts its float effect at the first point, since m_PosIndex is still 0.
                m_aniEffect.transform.position = new Vector3(this.transform.position.x + R5PosList[m_PosIndex].x, R5PosList[m_PosIndex].y, m_aniEffect.transform.position.z);
                m_aniEffect.Play();
                m_LastIndex = m_PosIndex;
            break;
        }

        // 점프 가능 횟수 등록 ( 타입3 에서만 사용 됨 )
        m_JumpCount = JumpCount;
	}

    /// <summary>
    /// 액션 변경
    /// </summary>
    /// <param name="aniname">출력할 애니 이름</param>
    public void ChangeAni(string aniname)
    {
        ActorSprite.Play(aniname);
    }

    /// <summary>
    /// 애니멜션 종료 후 액션 이벤트
    /// </summary>
    /// <param name="sprite">애니 스프라이트</param>
    /// <param name="clipId">종료된 클립 ID</param>
    private void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
    {
        // Runs whenever a clip of ActorSprite finishes.
        switch (Type)
        {
            // TYPE1
            case TYPE.TYPE_1:
                // Type 1 returns to Idle after any clip ends.
                ChangeAni("Idle");
                break;

            // TYPE2
            case TYPE.TYPE_2:
            break;

            // TYPE3
            case TYPE.TYPE_3:
            break;

            // TYPE4
            case TYPE.TYPE_4:
            break;

            // TYPE5
            case TYPE.TYPE_5:
                ShotEffect();
                // Type 5 snaps to the last float point's height, hides the effect and starts the
                // rise; ShotEffect fires at both the old and the new position.
                this.transform.position = new Vector3(this.transform.position.x, R5PosList[m_LastIndex].y, this.transform.position.z);
                m_aniEffect.gameObject.SetActive(false);
                ChangeAni("Idle");

                m_Moving = true;

                ShotEffect();

                break;
        }
    }

    /// <summary>
    /// 화면 터치 시켜서 상승/ 떨여짐 이동
    /// </summary>
    void Update()
    {
        // 게임 시작 전 대기상태에서는 이동 되지 않고, 마우스 입력이 있을 때 체크해서
        // 시작 하기감지
        if(Time.timeScale == 0f)
        {
            return;
        }
        
        // 게임 시작 정지
        if( !m_PatternManager.IsPlay )
        {
            return;
        }

        switch(Type)
        {
            // TYPE1
            case TYPE.TYPE_1:
                InputCheck_1();
                MoveUpdate();
                break;

            // TYPE2
            case TYPE.TYPE_2:
                InputCheck_2();
                MoveUpdate();
                break;

            // TYPE3
            case TYPE.TYPE_3:
                InputCheck_3();
                MoveUpdate_3();
                break;

            // TYPE4
            case TYPE.TYPE_4:
                InputCheck_4();
                MoveUpdate_4();
                break;

            // TYPE5
            case TYPE.TYPE_5:
                InputCheck_5();
                MoveUpdate_5();
                break;
        }

        this.transform.Translate(Vector3.zero);
    }

    /// <summary>
    ///  터치/마우스 상황에 따른 이동 ( 타입1,2 )
    /// </summary>
    void MoveUpdate()
    {
        // 화면 터치 상태( 마지막 체크를 이용해서 1빈만 실행 시킴 )
        if (m_IsTouch)
        {
            // 애니 상태 변화 값
            if(m_IsAniChange)
            {
                m_IsAniChange = false;
                ChangeAni("Up");
          
                m_IsIdleSound = false;
            }

            // 타입1 의 경우 중간 값 리셋
            if(Type == TYPE.TYPE_1)
            {
                m_CurrHeight = 0f;
            }

            // 이동값 계산
            m_CurrHeight += UpSpeed * Time.deltaTime;

            // 최대 높이 이하하는 것 체크
            if ( m_CurrHeight > Height)
            {
                m_CurrHeight = Height;
            }

            // 타입1 의 경우 UP 스피드 이하 값을 처리 하기 위한 체크
            if(m_CurrHeight < 0f)
            {
                m_CurrHeight += UpBreak*Time.deltaTime;

                if(m_CurrHeight > 0f)
                {
                    m_CurrHeight = 0f;
                }
            }
        }
        // 터치 한게 Up상태 타입2의 경우
        else
        {
            // 상태 변화
            if(m_IsAniChange)
            {
                m_IsAniChange = false;
				ChangeAni("Idle");
                
                PlayIdleSound();
            }

           // 하강값 계산
           m_CurrHeight -= DownSpeed * Time.deltaTime;

           // 최저 높이 이하 하는 것 체크
            if (m_CurrHeight < Height*-1f)
           {
               m_CurrHeight = Height*-1f;
           }

            // 타입2의 경우 처리
           if(m_CurrHeight > 0f)
           {
               m_CurrHeight -= DownBreak * Time.deltaTime;

               if(m_CurrHeight < 0f)
               {
                   m_CurrHeight = 0f;
               }
           }
        }

        // 실제 이동
        transform.Translate(0f, m_CurrHeight, 0f);

        // 이동 좌표 보정
        if (transform.position.y > TopPos)
        {
            m_CurrHeight = 0f;
            transform.position = new Vector3(transform.position.x, TopPos, transform.position.z);
        }
        else if (transform.position.y < BottomPos)
        {
            m_CurrHeight = 0f;
            transform.position = new Vector3(transform.position.x, BottomPos, transform.position.z);
        }

        // 이동 속도에 따른 맵 이동 보정 값
        transform.Translate(Vector3.right * (m_Speed + m_PatternManager.Speed) * Time.deltaTime);

        // 카메라 보정
        InGameUICtrl.GetInstance().MainCamera.transform.position = new Vector3(transform.position.x + 1.1f, InGameUICtrl.GetInstance().MainCamera.transform.position.y, InGameUICtrl.GetInstance().MainCamera.transform.position.z);
    }

    /// <summary>
    /// 터치/ 마우스 상황에 따른 이동 ( 타임3 )
    /// </summary>
    void MoveUpdate_3()
    {
        // 현재 터치 되어 있는 상태
        if (m_IsTouch)
        {
            // 착지 하고 있는지
            m_Landing = false;

            // 애니 변경 체크
            if (m_IsAniChange)
            {
                m_IsAniChange = false;
                ChangeAni("Up");

                m_IsIdleSound = false;
            }

            // 현재값 +
            m_CurrHeight += UpSpeed * Time.deltaTime;

            // 체크 상승 높이 값
            if (m_CurrHeight > Height)
            {
                m_CurrHeight = Height;
            }
        }
        // 터치 되어 있지 않는 상태
        else
        {
            // 현재값 -
            m_CurrHeight -= DownSpeed * Time.deltaTime;

            // 체크 하강 높이 값
            if (m_CurrHeight < Height * -1f)
            {
                m_CurrHeight = Height * -1f;
            }
        }

        // 실제 이동
        transform.Translate(0f, m_CurrHeight, 0f);

        // 이동 위치 보정
        if (transform.position.y > TopPos)
        {
            m_CurrHeight = 0f;
            transform.position = new Vector3(transform.position.x, TopPos, transform.position.z);
        }
        // 화면 최저 지점 이동시 보정
        else if (transform.position.y < BottomPos)
        {
            // Idle plays on landing only once Jump has finished and set m_IsAniChange again.
            if (m_IsAniChange)
            {
                m_IsAniChange = false;
                ChangeAni("Idle");

                PlayIdleSound();
            }

            // 착지
            m_Landing = true;

            // 착지시 점프 사용값 리셋
            m_JumpCount = JumpCount;
            // Landing restores the air jumps and allows the jump sound again.
            m_IsJumpSound = false;

            // 이동 값 0
            m_CurrHeight = 0f;
            transform.position = new Vector3(transform.position.x, BottomPos, transform.position.z);
        }

        // 이동 속도 보정
        transform.Translate(Vector3.right * (m_Speed + m_PatternManager.Speed) * Time.deltaTime);

        // 카메라 보정 값
        InGameUICtrl.GetInstance().MainCamera.transform.position = new Vector3(transform.position.x + 1.1f, InGameUICtrl.GetInstance().MainCamera.transform.position.y, InGameUICtrl.GetInstance().MainCamera.transform.position.z);
    }

    /// <summary>
    /// 터치/ 마우스 상황에 따른 이동 ( 타입4 )
    /// </summary>
    void MoveUpdate_4()
    {
        // 현재 터치시 터치 좌표 까지 이동
        if (m_TouchMove)
        {
            // 이동 값
            m_CurrHeight = UpSpeed * Time.deltaTime;

            // Moves at most UpSpeed * deltaTime toward the touch height, for example 0.1 per frame
            // at UpSpeed 6 and 60 fps. Type 4 has no top or bottom clamp.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, m_TouchPos.y, transform.position.z), m_CurrHeight);
        }

        // 실제 이동
        transform.Translate(Vector3.right * (m_Speed + m_PatternManager.Speed) * Time.deltaTime);

        // 카메라 보정
        InGameUICtrl.GetInstance().MainCamera.transform.position = new Vector3(transform.position.x + 1.1f, InGameUICtrl.GetInstance().MainCamera.transform.position.y, InGameUICtrl.GetInstance().MainCamera.transform.position.z);
    }

    /// <summary>
    /// 터치/ 마우스 상황에 따른 이동 ( 타입5 )
    /// </summary>
    void MoveUpdate_5()
    {
        // 상승 중
        if (m_Moving)
        {
            // 상승
            m_CurrHeight += UpSpeed * Time.deltaTime;

            // 최고 높이 도착
            if (m_CurrHeight > Height)
            {
                // For type 5, m_CurrHeight only times the rise, because the body never moves up.
                // Height 5 and UpSpeed 1 give about 5 seconds.
                m_CurrHeight = 0f;

                m_Moving = false;

                m_aniEffect.gameObject.SetActive(true);

                m_IsJumpSound = false;
            }
        }
        else
        {
            // 최저 높이로 낙하 후 애니메이션 출력
            if (m_aniEffect.IsPlaying("R5_Effect") == false)
            {
                // 부유하는 애니메이션 출력
                m_aniEffect.transform.position = new Vector3(this.transform.position.x + R5PosList[m_PosIndex].x, R5PosList[m_PosIndex].y, m_aniEffect.transform.position.z);
                m_aniEffect.Play();
                m_LastIndex = m_PosIndex;

                // 좌표 보정
                if(m_IsReverse)
                {
                    m_PosIndex--;
                }
                else
                {
                    m_PosIndex++;
                }
                
                // 좌표 정상적인 위치 했을 때 반향 되게
                if(m_PosIndex >= R5PosList.Length)
                {
                    m_IsReverse = true;
                    m_PosIndex = R5PosList.Length - 2;
                }
                else if(m_PosIndex < 0)
                {
                    m_IsReverse = false;
                    m_PosIndex = 1;
                }
            }
        }

        // 실제 이동
        transform.Translate(Vector3.right * (m_Speed + m_PatternManager.Speed) * Time.deltaTime);

        // 이전 좌표 보정
        m_OldPos += Vector3.right * (m_Speed + m_PatternManager.Speed) * Time.deltaTime;

        // 카메라 보정
        InGameUICtrl.GetInstance().MainCamera.transform.position = new Vector3(m_OldPos.x + 1.1f, InGameUICtrl.GetInstance().MainCamera.transform.position.y, InGameUICtrl.GetInstance().MainCamera.transform.position.z);
    }

    /// <summary>
    /// 터치 입력 감지 ( 타입1 )
    /// </summary>
    void InputCheck_1()
    {
        // 마지막 프레임 정지 중이었는지 여부
        bool StopFlag = m_Moving;

        // 터치/마우스 입력 됌?
        if (Input.GetMouseButton(0))
        {
            // 애니 상태 변경
            m_IsAniChange = true;

            // 이동 중으로 표시
            m_Moving = true;
        }
        // 마우스/터치 가 없을 때 정지로 표시
        else
        {
            m_Moving = false;
        }

        // 이동 시작한 프레임에서만 터치 상태로
        if(StopFlag != m_Moving && m_Moving)
        {
            // 터치 모션 출력 체크
            m_IsTouch = true;
        }
        else
        {
            m_IsTouch = false;
        }
    }

    /// <summary>
    /// 터치 입력 감지 ( 타입2 )
    /// </summary>
    void InputCheck_2()
    {
        // 마지막 터치 상태 체크
        bool LastFlag = m_IsTouch;
        
        // 터치 가 있을 때 
        if (Input.GetMouseButton(0))
        {
            m_IsTouch = false;
        }
        // 터치/ 마우스 가없을 때
        else
        {
            // 터치 모션 출력 체크
            m_IsTouch = true;
        }

        // 상태 변화가 생겼을 때 
        if(LastFlag != m_IsTouch)
        {
            // 상태 변경
            m_IsAniChange = true;
        }
    }

    /// <summary>
    /// 터치 시 지정된 시간만큼 점프
    /// </summary>
	/// <returns>걸릴 시간</returns>
	IEnumerator Jump()
	{
        // 터치 모션 실행
        m_IsAniChange = true;

        // The rise lasts JumpTime seconds. m_IsTouch stays true until then, which blocks another
        // jump.
        yield return new WaitForSeconds(JumpTime);

        // 터치 모션 중지
        m_IsTouch = false;

        // 상태 변경
        m_IsAniChange = true;
	}

    /// <summary>
    /// 터치 입력 감지 ( 타입3 )
    /// </summary>
    void InputCheck_3()
    {
        // m_TouchMove stays set until release, so the button must be let go before the next jump.
        if (!Input.GetMouseButton(0))
        {
            m_TouchMove = false;
        }

        if (m_IsTouch)
        {
            return;
        }

        if (m_TouchMove)
        {
            return;
        }

        // IDLE 모션 상태 에서 터치 하면 상승 하는 모션 실행
        if (ActorSprite.IsPlaying("Idle") && m_Landing && Input.GetMouseButton(0))
        {
            m_IsTouch = true;
            m_TouchMove = true;
            m_CurrHeight = 0f;

            StartCoroutine(Jump());

            --m_JumpCount;

            PlayJumpSound();
        }
        // UP 모션 상태 에서 터치 하면 점프 실행 ( 최고 높이 상태에서 다시 올라가는 것 방지 )
        else if (ActorSprite.IsPlaying("Up") && m_JumpCount > 0 && Input.GetMouseButton(0))
        {
            m_IsTouch = true;
            m_TouchMove = true;
            m_CurrHeight = 0f;

            StartCoroutine(Jump());

            --m_JumpCount;
        }
    }

    /// <summary>
    /// 터치 입력 감지 ( 타입4 )
    /// </summary>
    void InputCheck_4()
    {
        if (Input.GetMouseButton(0))
        {
            if (m_TouchMove == false)
            {
                m_TouchMove = true;
            }
            // Only the touch's world y is used; x is driven by forward speed.
            m_TouchPos.y = InGameUICtrl.GetInstance().MainCamera.ScreenToWorldPoint(Input.mousePosition).y;
        }
        else
        {
            m_TouchMove = false;
        }
    }

    /// <summary>
    /// 터치 입력 감지 ( 타입5 )
    /// </summary>
    void InputCheck_5()
    {
        // 이동 중이면 return
        if(m_Moving)
        {
            return;
        }

        // IDLE 모션 상태 에서 터치 하면 상승 하는 모션 실행
        if (ActorSprite.IsPlaying("Idle") && Input.GetMouseButton(0))
        {
            ChangeAni("Up");

            PlayJumpSound();
        }
    }

    /// <summary>
    /// 타입점프 이펙트 출력
    /// </summary>
    void ShotEffect()
    {
        GameObject effect = Instantiate(MoveEffect) as GameObject;

        effect.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.MoveEffect.transform.position.z);
    }

    /// <summary>
    /// 타입 출돌 이펙트 출력
    /// </summary>
    void ShockEffect()
    {
        // 이펙트 객채 생성
        GameObject effect = Instantiate(EffectShock) as GameObject;

        // 이펙트 위치 보정
        effect.transform.position = new Vector3(this.transform.position.x + 0.5f, this.transform.position.y, effect.transform.position.z);
    }

    /// <summary>
    /// 각 타입별 실제 플레이어 로 변경
    /// </summary>
    public void StartCrashEvent()
    {
        // 낙하 사운드가 다시 나오게
        m_IsIdleSound = true;

        // 출돌 이펙트 생성
        ShockEffect();

        // 점프 이펙트 생성
        ShotEffect();

        // 현재 위치 보존
        Vector3 position = this.transform.position;

        // 숨기기
        this.transform.Translate(0f, 10000f, 0f);

        // 이속 리셋
        m_UICtrl.ResetSpeed();

        // 캐릭 보여지게
        RootPlayer.SetActive(true);
        RootPlayer.transform.position = position;

        // 에너지 제어 시작
        m_EnergyManager.StartGage();

        // 객채 제거
        Destroy(gameObject);

        // 가비지 콜렉션
        System.GC.Collect();
    }

    /// <summary>
    /// 낙하시 사운드
    /// </summary>
    void PlayIdleSound()
    {
        // 한번만 실행하게
        if(m_IsIdleSound)
        {
            // Cleared when Up plays in MoveUpdate and MoveUpdate_3, so there is one landing sound
            // per fall.
            return;
        }

        // 한번만 실행하게
        m_IsIdleSound = true;

        int rnd = Random.Range(0,2);

        // 타입에 따른 사운드 출력
        switch(Type)
        {
            case TYPE.TYPE_1:
                // 너무 시끄러우니 딜레이 시간 걸어서 출력 시키기
                if (Time.time - m_JumpSoundDelayTime >= JumpSoundDelayTime)
                {
                    SoundCtrl.PlaySound(59);    // 뱀 착지

                    m_JumpSoundDelayTime = Time.time;
                }
                break;
            case TYPE.TYPE_2:
                SoundCtrl.PlaySound(60);    // 오징어 낙하
                break;

            case TYPE.TYPE_3:
                SoundCtrl.PlaySound(61);    // 닭 착지
                break;

            case TYPE.TYPE_5:
                SoundCtrl.PlaySound(64);    // 스타 낙하
                break;

        }
    }

    /// <summary>
    /// 상승 사운드
    /// </summary>
    void PlayJumpSound()
    {
        // 한번 실행만 하게
        if(m_IsJumpSound)
        {
            // Reset on landing for type 3 and at the end of the rise for type 5, so there is one
            // jump sound per cycle.
            return;
        }


        // 한번 실행만 하게
        m_IsJumpSound = true;

        switch (Type)
        {
            case TYPE.TYPE_3:
                SoundCtrl.PlaySound(62);    // 닭 점프
                break;

            case TYPE.TYPE_5:
                SoundCtrl.PlaySound(65);    // 스타 상승
                break;
        }
    }

    /// <summary>
    /// 씨플레인 사운드
    /// </summary>
    IEnumerator PlayAirplaneSound()
    {
        // Replays every 0.5 s until m_IsIdleSound turns true.
        while (!m_IsIdleSound)
        {
            SoundCtrl.PlaySound(63);

            yield return new WaitForSeconds(0.5f);
        }
    }
}
