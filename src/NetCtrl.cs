/*
 * Keeps one persistent instance that maps short request names to server script addresses and sends
 * HTTP requests by name. Start makes the first instance the shared one and builds the table in
 * Init. ServerAddressList stays null until then, so SendServerMessage needs Start to have run.
 * SendServerMessage looks the name up and starts SendMsg. SendMsg waits for the response and
 * passes its text, or a substituted error body, to a named method through SendMessage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NetCtrl : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, not in Awake.
    /// </summary>
    public static NetCtrl	Instance	= null;

	/// <summary>
	/// Selects which base address Init uses.
	/// </summary>
	public bool IsDebug ;
    /// <summary>
    /// Request name to full script address; callers pass the name, never the address.
    /// </summary>
    Dictionary<string , string> ServerAddressList;

	void Awake()
	{
		// A later copy of this object destroys itself, so the first instance stays the shared one.
		if( Instance != null )
		{
	        // 기존에 이미 있을경우 자신을 날린다.
	        Destroy(this.gameObject);
		}		
	}

	// Use this for initialization
    void Start()
    {
		// Prevents a second instance from replacing Instance or building its own table.
		if( Instance != null )
		{
			return;
		}
		// Keeps the shared instance alive across scene loads.
		DontDestroyOnLoad( gameObject ) ;
        Instance = this;
        Init();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Dictionary.Add throws on a repeated key, so every request name below must be unique. Init
    /// runs only once, from the first instance's Start.
    /// </summary>
    private void Init()
    {
        string URL ;
        // The chosen base address is the prefix for every relative script path added below.
        if(IsDebug){
            URL = "http://gameserver.example:80/";    // 테스트
        }
        else
        {
            URL = "http://gameserver.example:80/";    // 라이브
        }

        ServerAddressList = new Dictionary<string , string>();
        // Server-status and account requests. A request name can differ from its script name;
        // "Login", for example, maps to getLoginConfirm.
        ServerAddressList.Add( "getServerStatus" , URL + "FindingWind/Game/getServerStatus.php" );
        ServerAddressList.Add( "Login" , URL + "FindingWind/User/getLoginConfirm.php" );
        ServerAddressList.Add( "setUserWithDrawal" , URL + "FindingWind/User/setUserWithDrawal.php" );
        ServerAddressList.Add( "getLimitVersionByOs" , URL + "FindingWind/Login/getLimitVersionByOs.php" );
        ServerAddressList.Add( "setStaminaUpdate" , URL + "FindingWind/User/setStaminaUpdate.php" );
        ServerAddressList.Add( "setUserNationUpdate" , URL + "FindingWind/User/setUserNationUpdate.php" );
        ServerAddressList.Add( "setUserCommentUpdate" , URL + "FindingWind/User/setUserCommentUpdate.php" );
        ServerAddressList.Add( "getStaminaCoolTime" , URL + "FindingWind/User/getStaminaCoolTime.php" );
        ServerAddressList.Add( "setGameStart" , URL + "FindingWind/Game/setGameStart.php" );
        ServerAddressList.Add( "getUserGameInfo" , URL + "FindingWind/Game/getUserGameInfo.php" );
        ServerAddressList.Add( "setGameResult" , URL + "FindingWind/Game/setGameResult.php" );        
        ServerAddressList.Add( "setSelectCharacter" , URL + "FindingWind/Game/setSelectCharacter.php" ); 
        ServerAddressList.Add( "getCharacterInfo" , URL + "FindingWind/Item/getCharacterInfo.php" );        
        // These three names point at scripts whose file names end in 2; callers still use the
        // names without it.
        ServerAddressList.Add( "getHeadInfo", URL + "FindingWind/Item/getHeadInfo2.php" );
        ServerAddressList.Add( "getBodyInfo", URL + "FindingWind/Item/getBodyInfo2.php" );
        ServerAddressList.Add( "getAccessaryInfo", URL + "FindingWind/Item/getAccessaryInfo2.php" );
        ServerAddressList.Add( "getRiderInfo", URL + "FindingWind/Item/getRiderInfo.php" );
        ServerAddressList.Add( "getItemInfo", URL + "FindingWind/Item/getItemInfo.php" );
        ServerAddressList.Add( "getItemUpgradeInfo", URL + "FindingWind/Item/getItemUpgradeInfo.php" );
        ServerAddressList.Add( "getUserItemList", URL + "FindingWind/Item/getUserItemList.php" );
        ServerAddressList.Add( "setBuyItem", URL + "FindingWind/Item/setBuyItem.php" );
        ServerAddressList.Add( "setUpgradeItem", URL + "FindingWind/Item/setUpgradeItem.php" );
		ServerAddressList.Add( "setSpendItem", URL + "FindingWind/Item/setSpendItem.php" );
		ServerAddressList.Add( "setBuySkinItem" , URL + "FindingWind/Item/setBuySkinItem.php" );

        // Friend list and invitation requests.
        ServerAddressList.Add( "getFriendList" , URL + "FindingWind/Friend/getFriendList.php" );
        ServerAddressList.Add( "setFriendAdd" , URL + "FindingWind/Friend/setFriendAdd.php" );
        ServerAddressList.Add( "setFriendDelete" , URL + "FindingWind/Friend/setFriendDelete.php" );
        ServerAddressList.Add("setFriendInvite" , URL + "FindingWind/Friend/setFriendInvite.php");
        ServerAddressList.Add("getFriendListToPresent" , URL + "FindingWind/Friend/getFriendListToPresent.php");        

        // Mailbox and present requests.
        ServerAddressList.Add( "getPostList" , URL + "FindingWind/Post/getPostList.php" );
        ServerAddressList.Add( "setPresentSend" , URL + "FindingWind/Post/setPresentSend.php" );
        ServerAddressList.Add( "setPresentReceive" , URL + "FindingWind/Post/setPresentReceive.php" );
        ServerAddressList.Add( "setPresentReceiveAll" , URL + "FindingWind/Post/setPresentReceiveAll.php" );
        ServerAddressList.Add("setPresentGiftConfirm" , URL + "FindingWind/Post/setPresentGiftConfirm.php");
        ServerAddressList.Add("setPresentRequest" , URL + "FindingWind/Post/setPresentRequest.php");

        // Weekly, previous-week and total ranking requests.
        ServerAddressList.Add( "getWeekRankList" , URL + "FindingWind/Rank/getWeekRankList.php" );        
        ServerAddressList.Add( "getPrevWeekRankList" , URL + "FindingWind/Rank/getPrevWeekRankList.php" );        
        ServerAddressList.Add( "getTotalRankList" , URL + "FindingWind/Rank/getTotalRankList.php" );              

        // Roulette paid with game money or cash.
        ServerAddressList.Add( "setRouletteByGameMoney" , URL + "FindingWind/Roulette/setRouletteByGameMoney.php" );  
        ServerAddressList.Add( "setRouletteByCashMoney" , URL + "FindingWind/Roulette/setRouletteByCashMoney.php" );   

        // Achievement list, reward and icon requests.
        ServerAddressList.Add( "getUserAMList" , URL + "FindingWind/Achievement/getUserAMList.php" );
        ServerAddressList.Add( "setAMRewardRequest" , URL + "FindingWind/Achievement/setAMRewardRequest.php" );
        ServerAddressList.Add( "getUserAMIconList" , URL + "FindingWind/Achievement/getUserAMIconList.php" );
        ServerAddressList.Add( "setAMIcon" , URL + "FindingWind/Achievement/setAMIcon.php" );

        // Store purchase request and completion pairs for each platform.
        ServerAddressList.Add("getAppStoreRequest" , URL + "FindingWind/Billing/getAppStoreRequest.php");
        ServerAddressList.Add("setAppStoreComplete" , URL + "FindingWind/Billing/setAppStoreComplete.php");        
        ServerAddressList.Add("getGooglePlayRequest" , URL + "FindingWind/Billing/getGooglePlayRequest.php");
        ServerAddressList.Add("setGooglePlayComplete" , URL + "FindingWind/Billing/setGooglePlayComplete.php");        
        
		ServerAddressList.Add("setBuyInAppItem" , URL + "FindingWind/Test/setBuyInAppItem.php");                
    }

    /// <summary>
    /// Returns false without sending anything when the name is unknown. True means only that the
    /// request was started, not that it succeeded.
    /// </summary>
    public bool SendServerMessage( string Address , WWWForm form , string callbackFunName , GameObject obj = null )
    {
        if( !ServerAddressList.ContainsKey( Address ) )
        {
            return false;
        }

        string serverURL = ServerAddressList[Address];
        StartCoroutine( SendMsg( serverURL , form , callbackFunName , obj ) );

        return true;
    }

    private IEnumerator SendMsg( string Address , WWWForm form , string callbackFunName , GameObject obj )
    {
        WWW data = null;
        // WWW posts the form when one is given and otherwise performs a GET.
        if ( form != null )
        {
            data = new WWW( Address , form );
        }
        else
        {
            data = new WWW( Address );
        }
        // Suspends the coroutine until the request has finished.
        yield return data;

        string text = data.text;
        if ( data.error != null ) {
            // On a transport error the body is replaced with a JSON object holding result 0 and
            // the error text, so callbacks receive failures in the same shape as server replies.
            text = "{\"result\":0,\"message\":\"" + data.error + "\"}";
        }

        GameCtrl.DebugPrint( text );
        // The response goes to obj when given, else to this object's own components. With no obj
        // and an empty callback name, it is dropped.
        if ( obj != null )
        {
            obj.SendMessage( callbackFunName , text );
        }
        else if ( callbackFunName.Length > 0 )
        {
            gameObject.SendMessage( callbackFunName , text );
        }
    }
}
