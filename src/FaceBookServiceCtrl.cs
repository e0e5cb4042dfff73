using UnityEngine;

/// <summary>
/// 페이스북 연동을 위한 컨트롤
/// 안드로이드의 경우 FaceBookSDK(FindingWind) 로 시작 해야 하고 FindingWind(Main) 씬에서 실행이 되지 않음
/// 아이폰/PC 의 경우 FindingWind(MAIN) 에서 실행이 되도록 설정 해야 함 ---> 페이스북 연동 할 때 각각 설정 바꿔줘야 함
/// </summary>
public class FaceBookServiceCtrl : MonoBehaviour {
    public bool IsLogin;                    // 페북 로그인 여부
    public string UserID;                   // 페북 아이디
    public string UserName;                 // 페북 이름
    public string AccessToken;              // 페북 이용 키

    public string QueryFriendList = "/me/friends";                  // 친구 리스트
    public string QueryInviteFriendList = "/me/invitable_friends";  // 추천 리스트
    public string GameIconURL = "http://cdn.example/FindingWind/FacebookBoast.png";   // 피드 ICON

    /// <summary>
    /// Only one callback is kept per kind. Each call replaces the stored one, and none is cleared
    /// after it runs.
    /// </summary>
    private System.Action<string> m_fqlQuerycomplate;
    private System.Action<string> m_Requestcomplate;
    private System.Action<string> m_Feedcomplate;

    // 싱글톤 생성
    private static FaceBookServiceCtrl m_Instance = null;
    /// <summary>
    /// 싱들톤 스크립트 반환
    /// </summary>
    public static FaceBookServiceCtrl GetInstance()
    {
        // 없을 때
        if (m_Instance == null)
        {
            // 찾기
            GameObject obj = GameObject.FindWithTag("FaceBookManager");

            // 찾은게 있으면 스크립트 반환
            if (obj != null)
            {
                // The instance is cached only when a tagged object with this component is found.
                // Otherwise null is returned and the search repeats on the next call.
                m_Instance = obj.GetComponent<FaceBookServiceCtrl>();
            }
        }

        return m_Instance;
    }

    /// <summary>
    /// 씬이 변경되도 오브젝트 유지하기
    /// </summary>
    void Awake()
    {
        // 먼저 생성된 객채 있으면 이후 객채는 제거
        if (m_Instance)
        {
            // The earlier instance stays. Returning skips the assignment and DontDestroyOnLoad, so
            // the duplicate never replaces it.
            Destroy(gameObject);
            return;
        }

        m_Instance = this;

        // 씬 변경해도 제거 되지 않게
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 사진 URL
    /// </summary>
    /// <param name="id">페북 ID</param>
    public string GetUserPictureURL(string id)
    {
        return "https://graph.facebook.com/" + id + "/picture";
    }

    /// <summary>
    /// 페북 초기화
    /// </summary>
    public void Init()
    {
        // AndroidJavaClass reaches the Java side, so these native calls only do anything on
        // Android builds.
        AndroidJavaClass cs = new AndroidJavaClass("com.pribenex.findingwind.FaceBookService");
        cs.CallStatic("InitFB");
    }

    /// <summary>
    /// 페북 로그인
    /// </summary>
    public void Login()
    {
        AndroidJavaClass cs = new AndroidJavaClass("com.pribenex.findingwind.FaceBookService");
        cs.CallStatic("Login");
    }

    /// <summary>
    /// 페북 로그아웃 ( 현재 사용하지 않음 )
    /// </summary>
    public void LogOut()
    {
        // The flag is cleared before the native call, so IsLogin stays false even when the native
        // logout reports failure.
        IsLogin = false;
        
        AndroidJavaClass cs = new AndroidJavaClass("com.pribenex.findingwind.FaceBookService");
        if (cs.CallStatic<bool>("LogOut"))
        {
            // 로그아웃 성공
            print("FaceBook LogOut");
        }
        else
        {
            // 로그아웃 실패 ( 이미 로그이웃 했을 때 )
            print("FaceBook Not LogOut");
        }
    }

    /// <summary>
    /// 요청 보내기
    /// </summary>
    /// <param name="type">요청 종류</param>
    /// <param name="target">보낼 대상</param>
    /// <param name="msg">추가 메세지</param>
    public void CallSendRequest(int type, string target, string msg, System.Action<string> complate)
    {
        m_Requestcomplate = complate;
        
        AndroidJavaClass cs = new AndroidJavaClass("com.pribenex.findingwind.FaceBookService");
        cs.CallStatic("CallRequest", type, target, msg);
    }

    /// <summary>
    /// 피드 보내기
    /// </summary>
    /// <param name="name">피드 이름</param>
    /// <param name="caption">피드 제목</param>
    /// <param name="description">피드 내용</param>
    /// <param name="picture">이미지 URL</param>
    /// <param name="link">링크 URL</param>
    public void CallSendFeed(string name, string caption, string description, string picture, string link, System.Action<string> complate)
    {
        m_Feedcomplate = complate;
        
        AndroidJavaClass cs = new AndroidJavaClass("com.pribenex.findingwind.FaceBookService");
        cs.CallStatic("CallFeed", name, caption, description, picture, link);
    }

    /// <summary>
    /// 쿼리 보내기
    /// </summary>
    /// <param name="fqlQuery">쿼리</param>
    public void CallFqlQuery(string fqlQuery, System.Action<string> complate)
    {
        m_fqlQuerycomplate = complate;
        
        AndroidJavaClass cs = new AndroidJavaClass("com.pribenex.findingwind.FaceBookService");
        cs.CallStatic("CallFqlQuery", fqlQuery);
    }

    /// <summary>
    /// 함수호출
    /// </summary>
    /// <param name="fqlQuery">호출할 그래프 API</param>
    public void CallGraphAPI(string fqlQuery, System.Action<string> complate)
    {
        // This shares the slot with CallFqlQuery, and both results arrive through
        // CallBackfqlQuery. A later call of either replaces the other's pending callback.
        m_fqlQuerycomplate = complate;
        
        AndroidJavaClass cs = new AndroidJavaClass("com.pribenex.findingwind.FaceBookService");
        cs.CallStatic("CallGraphAPI", fqlQuery);
    }

    /// <summary>
    /// 로그인 후 백킹 함수
    /// </summary>
    /// <param name="state">
    /// true 로그인 됌( 로그인 후 유저 정보를 요청는 것으로 대체함 )
    /// false 로그인 실패
    /// </param>
    void CallBackLogin(string state)
    {
        // success
        if (state == "true")
        {
            // 로그 아웃후 다시 로그인 할 때 실행이 한번만 되도록 체크
            if (IsLogin)
            {
                // A repeated success report while IsLogin is set does nothing. Only LogOut clears
                // the flag and lets user info be fetched again.
                return;
            }

            GameCtrl.DebugPrint("SuccesLogin");
            IsLogin = true;

            // 유저 정보 요청
            AndroidJavaClass cs = new AndroidJavaClass("com.pribenex.findingwind.FaceBookService");
            // User info is read from the native side only after a successful login report.
            UserID = cs.CallStatic<string>("GetUserID");
            UserName = cs.CallStatic<string>("GetUserName");
            AccessToken = cs.CallStatic<string>("GetAccessToken");

            // GameCtrl values are filled before TitleUICtrl continues the login.
            GameCtrl.UserID = UserID;

            // 페북이라서 TITLE 바로 적용 방지
            GameCtrl.NickName = UserName;
            TitleUICtrl.GetInstance().CallLogin_FaceBook();
        }
        // fail
        else
        {
            // Any state other than the exact string "true", including null or empty, lands here.
            // The login buttons return and the loading label hides, so the user can retry.
            IsLogin = false;

            // 로그인 실패시 콜백 함수
            TitleUICtrl.GetInstance().BT_FaceBookLogin.SetActive(true);
            TitleUICtrl.GetInstance().BT_GuestLogin.SetActive(true);
            TitleUICtrl.GetInstance().Label_LodingMsg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 친구 정보 리스트 받아 오기
    /// </summary>
    /// <param name="data">친구 리스트 정보</param>
    void CallBackFriendList(string data)
    {
        GameCtrl.ShowMessageBox("", data);
    }

    /// <summary>
    /// 쿼리 결과 받기
    /// </summary>
    void CallBackfqlQuery(string data)
    {
        // Results that arrive with no registered callback are dropped.
        if (m_fqlQuerycomplate != null)
        {
            m_fqlQuerycomplate(data);
        }
    }

    /// <summary>
    /// 요정보내기 결과 받기
    /// </summary>
    /// <param name="data">요청 결과</param>
    void CallBackRequest(string data)
    {
        if (m_Requestcomplate != null)
        {
            m_Requestcomplate(data);
        }
    }

    /// <summary>
    /// 피드보내기 결과 받기
    /// </summary>
    /// <param name="data">피드 결과</param>
    void CallBackFeed(string data)
    {
        if (m_Feedcomplate != null)
        {
            m_Feedcomplate(data);
        }
    }
}
