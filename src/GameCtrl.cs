/*
 * Keeps the session state for the whole process in static fields: device key, login flags, user
 * serial, auth code, ID, nickname, guest flag, nation and push ID. It also sets up the app through
 * one GameManager component that lives across scenes. On the first Awake it creates the billing,
 * Facebook and patch managers, sets up the screen, loads saved game data and fixes the device ID;
 * any later copy destroys itself. Static helpers pass dialogs, web pages, mail, SMS and loading
 * overlays to a native Android class. Dialogs that take C# callbacks store them in static fields
 * and send "GameManager" and a method name, so the native side can reply into the CallBack
 * methods. Those methods clear the stored callbacks.
 */
using UnityEngine;
using System.Collections;
using System.Diagnostics;

public class GameCtrl : MonoBehaviour
{
    public string Version = "1.0.0";
    public string BuildVersion = "1.0.0.1";

    // Member Veriable
    public static string DeviceID;				    // Device에 대한 Key 값, 최초 실행 시 생성하여 저장한다.
    public static bool IsLogin = false;			    // 로그인 되었는 지에 대한 정보
    public static bool IsLogOut = false;			// 게스트 로그인 플레이 유저 로그 아웃 관련 플래그
    public static int UserSN = 0;					// 플레이 유저 SN
    public static string UserAuthCode = string.Empty;    // 플레이 유저 권한 문자열
    public static string UserID;			// 플레이 유저 ID
    public static string NickName;        // 플레이 유저 NickName
    public static string MyComment;
    public static bool NewUser = false;             //  앱 신규 설치 유저인지 판단
    public static bool IsGuest = false;			    // 게스트 플레이 유무
	public static bool IsFirstGame = true;			// 이번 세션에 통신을 했는 지에 대한 정보
    public static string NationType = "Unknown";        // 플레이 유저의 나라 문자 정보
    public static string GCMID = "NONEID_UNITY_EDITOR";            // GCM ID

    public bool IsGetGCM = false;

    public string myhash;
    public bool IsTutorial = false;
    public static bool IsFirstTutorial = true;
    public bool IsAdmob = false;

    // 업적 보상 상점 아이템 : 보상 인덱스(1~4) -> 아이템 SN
    public enum eItemNum
    {
        /// <summary>
        /// Values run N_MAX = 1, SM_MAX = 2, WM_MAX = 3, UM_MAX = 4, then NM_SHOP_ITEM_BOOSTER = 4,
        /// REVIVE = 7, COIN = 8, DOUBLE = 9. UM_MAX and NM_SHOP_ITEM_BOOSTER therefore share the
        /// value 4.
        /// </summary>
        N_MAX = 1, SM_MAX, WM_MAX, UM_MAX,
        NM_SHOP_ITEM_BOOSTER = 4, NM_SHOP_ITEM_REVIVE = 7, NM_SHOP_ITEM_COIN, NM_SHOP_ITEM_DOUBLE
    }

    private static GameCtrl m_Instance;

    #region Init Function
    /// <summary>
    /// 해당 스크립트의 객체를 찾아 반환한다.
    /// </summary>
    /// <returns>객체</returns>
    public static GameCtrl GetInstance()
    {
        // The lookup by the object name "GameManager" runs only while no instance is cached. It
        // returns null if that object or its GameCtrl component is absent.
        if (m_Instance == null)
        {
            GameObject obj = GameObject.Find("GameManager");
            if (obj != null)
            {
                m_Instance = obj.GetComponent<GameCtrl>();
            }
        }
        return m_Instance;
    }

    /// <summary>
    /// 해당 변수들을 초기 값으로 설정한다.
    /// 이유는 통신에서 재로그인하는데 초기값을 기록하기 위해 쓰인다.
    /// </summary>
    public static void Init()
    {
        // Resets only the static session fields. MyComment, IsLogOut and the instance fields keep
        // their values.
        DeviceID = string.Empty;
        IsLogin = false;
        UserSN = 0;
        UserAuthCode = string.Empty;
        UserID = string.Empty;
        NickName = string.Empty;
        NewUser = false;
        IsGuest = false;
		IsFirstGame = true;
        NationType = "Unknown";
        GCMID = "NONEID_UNITY_EDITOR";
    }

    /// <summary>
    /// Logs only in development builds. The message is cast with "as string", so any non-string
    /// object reaches the log as null.
    /// </summary>
    public static void DebugPrint(object message)
    {
        if (UnityEngine.Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(message as string);
        }
    }

    void Awake()
    {
        // The first GameCtrl wins. Because it is kept by DontDestroyOnLoad, any GameCtrl created
        // later removes its whole GameObject and skips all setup.
        if (m_Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            // Each service gets its own new GameObject. The Facebook one is tagged so other code
            // can find it with FindWithTag.
            InappBillingCtrl inappObj = new GameObject("InAppBillingManager").AddComponent<InappBillingCtrl>();

            FaceBookServiceCtrl fbObj = new GameObject("FaceBookManager").AddComponent<FaceBookServiceCtrl>();
            fbObj.gameObject.tag = "FaceBookManager";

            PatchManager patchObj = new GameObject("PatchManager").AddComponent<PatchManager>();

            // Stops the screen from dimming, caps the frame rate at 60 and fixes the screen to
            // landscape-left.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Application.targetFrameRate = 60;
            Screen.orientation = ScreenOrientation.LandscapeLeft;

            // The instance is set before the data load and the AdMob check, so GetInstance() on
            // the next lines returns this object.
            m_Instance = this;

            DeviceID = PlayerPrefs.GetString("DeviceID", string.Empty);
            // The key defaults to 1 when it is missing, so a fresh install counts as a new user
            // and all PlayerPrefs are wiped. DeviceID was read on the line before, so its
            // in-memory value survives the wipe.
            NewUser = (PlayerPrefs.GetInt("IsNewUser", 1) == 1 ? true : false);
            if(NewUser)
            {
                PlayerPrefs.DeleteAll();
            }

            DataCtrl.GetInstance().LoadGameData();

            // New users get the freshly loaded default data written back to storage at once.
            if (NewUser)
            {
                DataCtrl.GetInstance().SaveGameData();
            }

            if (GetInstance().IsAdmob)
            {
                AdMobCtrl.CreateAdMobInterstitial();
            }
            // Fills DeviceID only if nothing was stored.
            GetDeviceID();

            DontDestroyOnLoad(gameObject);
            iTween.Init(gameObject);

            // The flag defaults to true when the key is absent. The IsTutorial inspector flag
            // forces it to true whatever was saved.
            IsFirstTutorial = (PlayerPrefs.GetInt("IsFirstTutorial", 1) == 1 ? true : false);
            if(IsTutorial)
            {
                IsFirstTutorial = true;
            }
        }
    }
    #endregion

    void Update()
    {
        // Android BackButtom Exit Program
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android, Back first pauses the in-game UI if a UIManager with InGameUICtrl
            // exists, then always shows the native quit dialog.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                GameObject uimanager = GameObject.FindWithTag("UIManager");
                if (uimanager != null)
                {
                    InGameUICtrl uictrl = uimanager.GetComponent<InGameUICtrl>();
                    if (uictrl != null)
                    {
                        uictrl.PauseMenu();
                    }
                }
                QuitMessage();
            }
        }
    }

    private void Release()
    {
    }

    /// <summary>
  /// Android Exit Dialog Call
  /// </summary>
    public static void QuitMessage()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.pribenex.findingwind.GeneralActivity");
        jc.CallStatic("QuitMessage");
    }

    /// <summary>
    /// App Quit
    /// All Object Destory and Memory Arrange
    /// </summary>
    public void Quit()
    {
        // Preferences are saved before anything else, because the process is killed at the end of
        // this method.
        PlayerPrefs.Save();

        Application.Quit();
        Release();

        // InAppBilling Class Instance Release
        InappBillingCtrl.Release();
        AdMobCtrl.Release();

        // Killing the process ends the app at once after the billing and ad bridges are released.
        Process.GetCurrentProcess().Kill();
    }


    private void GetDeviceID()
    {
        // A stored or already set ID is kept. In the editor a new ID is generated but never
        // written to PlayerPrefs.
        if (DeviceID != string.Empty)
        {
            return;
        }

        DeviceID = SystemInfo.deviceUniqueIdentifier;
        if (!Application.isEditor)
        {
            PlayerPrefs.SetString("DeviceID", DeviceID);
        }
    }

    /// <summary>
    /// Print String Message Native Dialog
    /// Wait for Button Down Native
    /// </summary>
    public static void ShowMessageBox(string title, string message, string arg1, System.Action<string> complate)
    {
        // Single-button box. Only the Yes callback is stored, and it replaces any callback still
        // pending.
        _MessageBoxComplateYes = complate;
        ShowMessageBox(title, message, false, "GameManager", "CallBackMessageBoxYes", arg1, string.Empty, string.Empty, string.Empty);
    }

    /// <summary>
    /// Print String Message Native Dialog
    /// Wait for Button Down Native
    /// </summary>
    public static void ShowMessageBox(string title, string message, string arg1, string arg2, System.Action<string> complateYes, System.Action<string> complateNo)
    {
        // Two-button box. Both callbacks are stored, and the native side can reply to either
        // CallBackMessageBoxYes or CallBackMessageBoxNo.
        _MessageBoxComplateYes = complateYes;
        _MessageBoxComplateNo = complateNo;
        ShowMessageBox(title, message, true, "GameManager", "CallBackMessageBoxYes", arg1, "GameManager", "CallBackMessageBoxNo", arg2);
    }

    /// <summary>
    /// Base call. Reply targets are passed as plain object-name and method-name strings, with empty
    /// strings when there is none.
    /// </summary>
    public static void ShowMessageBox(string title, string message, bool MultiBT = false, string GameObject1 = "", string Methd1 = "", string arg1 = "", string GameObject2 = "", string Methd2 = "", string arg2 = "")
    {
        DebugPrint("Title : " + title + " Msg : " + message);
        AndroidJavaClass jc = new AndroidJavaClass("com.pribenex.findingwind.GeneralActivity");
        jc.CallStatic("MessageBox", title, message, MultiBT, GameObject1, Methd1, arg1, GameObject2, Methd2, arg2);
    }

    /// <summary>
    /// Show InputMessage Dialog
    /// Wait for Button Down Native
    /// </summary>
    public static void ShowInputMessageBox(string title, string message, string GameObject = "", string Methd = "")
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.pribenex.findingwind.GeneralActivity");
        jc.CallStatic("InputMessageBox", title, message, GameObject, Methd);

    }

    /// <summary>
    /// Holds the callback of the input box still open. A new call replaces it.
    /// </summary>
    static System.Action<string> _inputMesageComplate = null;
    public static void ShowInputMessageBox(string title, string message, System.Action<string> complate)
    {
        _inputMesageComplate = complate;
        ShowInputMessageBox(title, message, "GameManager", "CallBackInputMessage");
    }

    /// <summary>
    /// Show Loding Message
    /// </summary>
    public static void LodingMessage(bool visible, string message = "")
    {
        // Shows the overlay with the message when visible is true, and hides it otherwise.
        AndroidJavaClass jc = new AndroidJavaClass("com.pribenex.findingwind.GeneralActivity");
        if (visible)
        {
            jc.CallStatic("ShowLodingMessage", message);
        }
        else
        {
            jc.CallStatic("HideLodingMessage");
        }
    }

    /// <summary>
    /// url 주소에 해당되는 웹페이지 여는 함수
    /// </summary>
    public static void ShowWeb(string url)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.pribenex.findingwind.GeneralActivity");
        jc.CallStatic("ShowWeb", url);
    }

    /// <summary>
    /// 이메일정보, 메일제목, 메일 보낼 텍스트를 입력받아 메일을 보내는 메일 작성 창 출력
    /// </summary>
    public static void SendEmail(string email, string subject, string message)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.pribenex.findingwind.GeneralActivity");
        jc.CallStatic("SendEmail", email, subject, message);
    }

    /// <summary>
    /// 전화번호, 메세지 내용을 보내주면 SMS를 보낸다.
    /// </summary>
    public static void SendSMS(string number, string message)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.pribenex.findingwind.GeneralActivity");
        jc.CallStatic("SendSMS", number, message);
    }

    /// <summary>
    /// SMS Is Avilable Method
    /// </summary>
    public static bool IsSendSMS()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.pribenex.findingwind.GeneralActivity");
        return jc.CallStatic<bool>("aviliableSMS");
    }



	#region GCM ID Function
    /// <summary>
    /// GCM 서버에서 받은 android key를 받아오는 함수
    /// </summary>
    public void GetGCMId()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.pribenex.findingwind.GeneralActivity");
        // IsGetGCM turns true only when the native side returns a non-empty ID.
        GCMID = jc.CallStatic<string>("GetGCMID");

        if (GCMID.Length > 0)
        {
            IsGetGCM = true;
        }
    }
    #endregion

    /// <summary>
    /// Called by name from the native side. The callback runs once and is then cleared, so a repeat
    /// reply does nothing.
    /// </summary>
    void CallBackInputMessage(string data)
  {
    if(_inputMesageComplate != null)
    {
      _inputMesageComplate(data);
      _inputMesageComplate = null;
    }
  }

    static System.Action<string> _MessageBoxComplateNo = null;
    static System.Action<string> _MessageBoxComplateYes = null;

    /// <summary>
    /// The callback is copied and both fields are cleared before it runs. This way the callback can
    /// open a new box without its own new callbacks being erased.
    /// </summary>
    void CallBackMessageBoxYes(string data)
    {
        if (_MessageBoxComplateYes != null)
        {
            System.Action<string> complate = _MessageBoxComplateYes;
            _MessageBoxComplateYes = null;
            _MessageBoxComplateNo = null;
            complate(data);
        }
    }

    /// <summary>
    /// Mirrors the Yes handler. Answering either button drops both pending callbacks.
    /// </summary>
    void CallBackMessageBoxNo(string data)
    {
        if (_MessageBoxComplateNo != null)
        {
            System.Action<string> complate = _MessageBoxComplateNo;
            _MessageBoxComplateYes = null;
            _MessageBoxComplateNo = null;
            complate(data);
        }
    }

    public void ShowPopAd()
    {
        DebugPrint("ShowPopAD");
        StartCoroutine(CoShowPopAd());
    }

    /// <summary>
    /// Shows the current interstitial, then after 10 seconds loads a new one for the next call.
    /// </summary>
    IEnumerator CoShowPopAd()
    {
        AdMobCtrl.ShowInterstitial();
        yield return new WaitForSeconds(10.0f);
        AdMobCtrl.CreateAdMobInterstitial();
    }
}
