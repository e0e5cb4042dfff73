/*
 * Links the native Play billing code with the game server. Start registers this object and
 * "CallBackBilling" with the native side, which then reports events as '|'-separated strings.
 * Inventory and purchase events save the item's serial and call the server through
 * CallBuyInAppItem; the server's reply consumes the item and updates the jewel count. The
 * PlayerPrefs keys InappItemSN, InappKey and InappItem carry state between these steps; this class
 * reads InappKey but never writes it.
 */
using UnityEngine;

public class InappBillingCtrl : MonoBehaviour
{
    /// <summary>
    /// Position i here matches CashDataList[i] in the shop data, and that index links prices and
    /// serials to products.
    /// </summary>
    private string[] ItemList = new string[5] {"cash_1", "cash_2", "cash_3", "cash_4", "cash_5"};

    #region Init Function
    private static InappBillingCtrl m_Instance = null;

    /// <summary>
    /// A duplicate is only detected once the first instance has run Start, because m_Instance is
    /// set there, not here.
    /// </summary>
    void Awake()
    {
        if (m_Instance != null)
        {
            Destroy(gameObject);
            return;
        }
    }

    // Use this for initialization
    void Start()
    {
        if (m_Instance != null)
        {
            return;
        }
        m_Instance = this;

        DontDestroyOnLoad(gameObject);
        AndroidJavaClass jc = new AndroidJavaClass("com.pribenex.findingwind.BillingActivity");
        jc.CallStatic("Init", gameObject.name, "CallBackBilling");
    }

    void OnLevelWasLoaded(int level)
    {
        if (level == 0)
        {
          
        }
    }
    #endregion

    #region Release Function
    public static void Release()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.pribenex.findingwind.BillingActivity");
        jc.CallStatic("Destroy");
    }
    #endregion

    #region Billing API
    public static void GetInventoryData()
    {
        string items = string.Empty;
        // Joins the IDs with spaces and drops the trailing one, sending "cash_1 cash_2 cash_3
        // cash_4 cash_5". This needs Start to have set m_Instance.
        for(int i = 0; i < m_Instance.ItemList.Length; i++)
        {
            items += m_Instance.ItemList[i] + " ";
        }
        items = items.Substring(0, items.Length - 1);

        AndroidJavaClass jc = new AndroidJavaClass("com.pribenex.findingwind.BillingActivity");
        jc.CallStatic("GetInventoryData", items);
    }

    public static void BuyItem(string ItemName, string data)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.pribenex.findingwind.BillingActivity");
        jc.CallStatic("BuyItem", ItemName, data);
    }

    public static void ConsumeItem(string ItemName)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.pribenex.findingwind.BillingActivity");
        jc.CallStatic("ConsumeItem", ItemName);
    }

    void CallBackBuyFaild()
    {
    }

    #endregion

    void CallBackBilling(string data)
    {
        GameCtrl.LodingMessage(false);
        // Field 0 names the event and field 1 is usually an item ID. A message with fewer than 2
        // fields is ignored, after the overlay is hidden.
        string[] temp = data.Split('|');
        if (temp.Length < 2)
        {
            return;
        }

        switch (temp[0])
        {
            case "ItemInfoData": 
                // Expects ID|price pairs in ItemList order. For example,
                // "ItemInfoData|cash_1|p1|..." stores p1 as the price of CashDataList[0]. The loop
                // stops at the first ID that does not match.
                int idx = 1;
                for (int i = 0; i < ItemList.Length; i++)
                {
                    if (ItemList[i] == temp[idx])
                    {
                        idx = idx + 1;
                        DataCtrl.GetInstance().ShopDataList.CashDataList[i].strPrice = temp[idx];
                        idx = idx + 1;
                    }
                    else
                    {
                        break;
                    }
                }

          break;
            // InApp Initialized Complete
            case "InventoryData": 
                for (int i = 0; i < m_Instance.ItemList.Length; i++)
                {
                    // Field 2 is the purchase data and field 3, when present, the signature. The
                    // serial is saved first because CallBuyInAppItem reads it from PlayerPrefs.
                    if (m_Instance.ItemList[i] == temp[1])
                    {
                        string strKey = temp[2];
                        string strSignature = (temp.Length == 4 ? temp[3] : string.Empty);

                        PlayerPrefs.SetInt("InappItemSN", DataCtrl.GetInstance().ShopDataList.CashDataList[i].SN);
                        CallBuyInAppItem(m_Instance.ItemList[i], strKey, strSignature);
                    }
                }
                break;

            // InApp Purchase Complete
            case "PurchaseFinished":
                for (int i = 0; i < m_Instance.ItemList.Length; i++)
                {
                    if (m_Instance.ItemList[i] == temp[1])
                    {
                        string strKey = temp[2];
                        string strSignature = (temp.Length == 4 ? temp[3] : string.Empty);

                        PlayerPrefs.SetInt("InappItemSN", DataCtrl.GetInstance().ShopDataList.CashDataList[i].SN);
                        CallBuyInAppItem(m_Instance.ItemList[i], strKey, strSignature);
                    }
                }
                break;

            // Complete Consumer 
            case "ConsumeFinished":
                // After the native consume, the three pending-purchase keys are deleted, so the
                // next purchase starts from a clean state.
                foreach (string name in m_Instance.ItemList)
                {
                    if (name == temp[1])
                    {
                        string OriginalJson = temp[2];
                        PlayerPrefs.DeleteKey("InappItem");
                        PlayerPrefs.DeleteKey("InappItemSN");
                        PlayerPrefs.DeleteKey("InappKey");
                    }
                }
                break;
        }
    }

    void CallBuyInAppItem(string strItemID, string strKey, string strSignature)
    {
        // Serial 0 means no pending purchase, so nothing is sent.
        int ItemSN = PlayerPrefs.GetInt("InappItemSN", 0);
        if(ItemSN == 0)
        {
            return;
        }

        // The default is null, so a missing nonce stops the server call.
        string NONCE = PlayerPrefs.GetString("InappKey", null);
        if(NONCE == null)
        {
            return;
        }

        // Stored so the server reply handler knows which product to consume.
        PlayerPrefs.SetString("InappItem", strItemID);

        GameCtrl.LodingMessage(true, "Loading...");

        WWWForm form = new WWWForm();
        form.AddField("nUserSN", GameCtrl.UserSN);
        form.AddField("szUserAuthCode", GameCtrl.UserAuthCode);
        form.AddField("szNonce", NONCE);
        form.AddField("nCashItemSN", ItemSN);
        form.AddField("szPurchaseData", strKey);
        form.AddField("szSignature", strSignature);

        // The server reply is delivered to CallBackBuyInAppItem on this object.
        NetCtrl.Instance.SendServerMessage("setGooglePlayComplete", form, "CallBackBuyInAppItem", gameObject);
    }

    private void CallBackBuyInAppItem(string data)
    {
        GameCtrl.LodingMessage(false, string.Empty);

        JSONObject webdata = new JSONObject(data);
        

        string ItemName = PlayerPrefs.GetString("InappItem", null);

        // A "message" field marks a failure. Result "104" still consumes the item; any other code
        // shows a dialog and leaves the item unconsumed.
        if (webdata.HasField("message"))
        {
            if (webdata.GetField("result").ToString() == "104")
            {
                GameCtrl.DebugPrint("Inapp Buy Error ErrorCode : " + webdata.GetField("result").ToString() + "Message : " + webdata.GetField("message").ToString());
                ConsumeItem(ItemName);
            }
            else
            {
                GameCtrl.ShowMessageBox("ErrorCode : " + webdata.GetField("result").ToString(), webdata.GetField("message").ToString());
            }
        }
        else
        {
            // On success the item is consumed, and the server's CashMoney becomes the jewel count
            // shown in the title UI.
            ConsumeItem(ItemName);
            int UserCash = int.Parse(webdata.GetField("CashMoney").ToString());
            DataCtrl.GetInstance().Jewel = UserCash;

            TitleUICtrl.GetInstance().CommonUI.UpdateCash();
        }
    }
}
