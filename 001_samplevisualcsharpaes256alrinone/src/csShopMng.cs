/*
 * Runs a three-tab shop (Popcorn, Gold, Ggum) with up to five items per tab, and sends purchase
 * requests. Reset_ShopInfo parses the server item list and routes each code through GetMode,
 * either into a tab's slots or into csBalance price fields. It then sorts each tab by basic amount
 * and flags tabs that have events. Set_Mode switches the visible panel. A cash purchase runs in
 * order: NetReq_BeginCashTrade gets a token, OnComplete_BeginCashTrade starts the store purchase,
 * and NetReq_EndCashTrade sends the token to the gift or normal endpoint. Coin purchases use a
 * single request.
 */
using UnityEngine;
using System.Collections.Generic; // List 를 쓰기위해
using sample_visual_c_sharp_aes256_alrino_net;
using SimpleJSON;

public class csShopMng : MonoBehaviour 
{
    /// <summary>
    /// Popcorn, Gold and Ggum (0 to 2) double as indices into m_AryShop and the panel array, and
    /// Max (3) is the tab count. The values after Max are not tabs, only categories GetMode returns
    /// so Reset_ShopInfo can route prices elsewhere.
    /// </summary>
    public enum Mode
    {
        None = -1,
        Popcorn, Gold, Ggum,
        Max,

        // 펫, 아이템은 상점에 속하지 않지만 서버로 요청을 분류하기 위해 사용
        Pet_Normal, Pet_Rare, Pet_Legend,
        KingBomb, SameBlock, MagicFinger, AddTime,
        FIN_Continue, FIN_AllClear,        
    };

    public class ShopItem
    {
        public csCommon.ItemCode m_ItemCode;
        public bool m_bIsEvent_Sale;
        public bool m_bIsEvent_Bonus;
        public int m_nPrice;
        public int m_nSaleRatio;
        public int m_nAmount_Basic;
        public int m_nAmount_Bonus;

        public string m_ItemCodeStr;
    }

    public class ShopList
    {
        public bool m_bIsEvent;
        public List<ShopItem> m_AryItem = new List<ShopItem>();

        public void Init()
        {
            m_bIsEvent = false;
        }
    }

    public const int MAX_MODE = (int)Mode.Max;
    /// <summary>
    /// Bit flags tested against a server EventType: 1 marks a sale, 2 a bonus, and 3 both.
    /// </summary>
    public const int EVENT_CHECK_BIT_SALE  = 1;
    public const int EVENT_CHECK_BIT_BONUS = 2;
    public const int MAX_LIST = 5;
    public enum CounterMax_ItemList { DOWN = MAX_LIST - 1, Max = MAX_LIST };

    const string STR_JSON_ROOT_LIST_SHOP_ITEM = "DisplayItemInfo";
    const string STR_PRICE        = "Price";
    const string STR_SALE_PRICE   = "SalePrice";
    const string STR_EVENT_TYPE   = "EventType";
    const string STR_SALE_RATIO   = "SaleRatio";
    const string STR_AMOUNT_BONUS = "PresentAmount";

    /// <summary>
    /// One list per tab, indexed by the tab's Mode value. Reset_ShopInfo overwrites these items in
    /// place.
    /// </summary>
    public ShopList[] m_AryShop    = new ShopList[MAX_MODE];
    public GameObject[] m_objAryPanel_Shop = new GameObject[MAX_MODE];
    public GameObject m_objPanel_Popup;

    public GameObject[] m_objAryPopcornShop_Item = new GameObject[MAX_LIST];
    public GameObject[] m_objAryGoldShop_Item = new GameObject[MAX_LIST];
    public GameObject[] m_objAryGgumShop_Item = new GameObject[MAX_LIST];

    csList_Popcorn_Item[] m_csAryPopcornItem = new csList_Popcorn_Item[MAX_LIST];
    csList_Gold_Item[] m_csAryGoldItem = new csList_Gold_Item[MAX_LIST];
    csList_Ggum_Item[] m_csAryGgumItem = new csList_Ggum_Item[MAX_LIST];

    public static csShopMng m_Inst;
    public static bool m_bIsOpen; // 이미 열려있는지
    /// <summary>
    /// Starts at Max rather than None so the Close call in Start counts as a change and actually
    /// hides the panels.
    /// </summary>
    public static Mode m_Mode = Mode.Max;
    public static bool m_bIsInApp_InitCompleted = true;
    /// <summary>
    /// Static and shared by the begin and end steps of a purchase. Each new request overwrites it,
    /// and the end-trade request sends whatever value is here at that time.
    /// </summary>
    public static csCommon.ItemCode m_Selected_ItemCode;

    /// <summary>
    /// Token from the begin-trade response. NetReq_EndCashTrade sends it back to close the trade.
    /// </summary>
    string m_strTransactionToken;    
    bool m_bIsGiftPopcorn;
    /// <summary>
    /// Amount from the gift response, kept for the message send that follows.
    /// </summary>
    public static int m_nGiftPopcornAmount;

	/// <summary>
	/// Reset_ShopInfo writes into slots 0 to 4 without adding any, so it depends on these five
	/// items per tab existing first.
	/// </summary>
	void Awake () 
    {
        m_Inst = this;

        for(int i = 0; i < MAX_MODE; i++)
        {
            m_AryShop[i] = new ShopList();
            for (int j = 0; j < MAX_LIST; j++)
	        {
		        m_AryShop[i].m_AryItem.Add(new ShopItem());
            }    
        }        
	}
	
	/// <summary>
	/// Assumes each of the three row arrays holds MAX_LIST objects carrying the matching row
	/// component.
	/// </summary>
	void Start () 
    {
        for(int i = 0; i < MAX_LIST; i++)
        {
            m_csAryPopcornItem[i] = m_objAryPopcornShop_Item[i].GetComponent<csList_Popcorn_Item>();
            m_csAryGoldItem[i] = m_objAryGoldShop_Item[i].GetComponent<csList_Gold_Item>();
            m_csAryGgumItem[i] = m_objAryGgumShop_Item[i].GetComponent<csList_Ggum_Item>();
        }        

        Close();

        // In App 초기화
        csInAppAndroid.Instance.Init("YOUR_GOOGLE_PLAY_LICENSE_KEY", false);
	}

    /// <summary>
    /// The gift flag is stored on every call, even when the tab does not change, so
    /// NetReq_EndCashTrade picks the gift or normal endpoint from the most recent call.
    /// </summary>
    public void Set_Mode(Mode _Mode, bool _bIsGift = false)
    {
        m_bIsGiftPopcorn = _bIsGift;
        if(csPopupMng.m_bIsShow)
        {
            csPopupMng.m_Inst.Close_Popup();
        }

        // Requesting the tab already shown changes nothing else and does not reset its rows. For
        // example, opening Popcorn as a gift while Popcorn is open only updates the flag.
        if (_Mode != m_Mode)
        {            
            m_Mode     = _Mode;
            // Any mode other than None counts as open.
            m_bIsOpen  = m_Mode != Mode.None ? true : false;
            csUtil.SetActivate(m_objPanel_Popup, m_bIsOpen);

            if (m_bIsOpen)
            {
                // Only the panel whose index equals the mode turns on, so a non-tab mode such as
                // Max leaves all three hidden while the popup stays shown.
                for (int i = 0; i < MAX_MODE; i++)
                {
                    csUtil.SetActivate(m_objAryPanel_Shop[i], (i == (int)m_Mode));                    
                }

                switch (m_Mode)
                {
                    case Mode.Popcorn:
                        {
                            // Each row is reset with its position, 0 to 4.
                            for (int i = 0; i < MAX_LIST; i++)                            
                                m_csAryPopcornItem[i].Reset(i);
                        }
                        break;
                    case Mode.Gold:
                        {
                            for (int i = 0; i < MAX_LIST; i++)                            
                                m_csAryGoldItem[i].Reset(i);
                        }
                        break;
                    case Mode.Ggum:
                        {
                            for (int i = 0; i < MAX_LIST; i++)                            
                                m_csAryGgumItem[i].Reset(i);
                        }
                        break;
                }
            }
        } 
    }

    /// <summary>
    /// Passing None hides the popup and clears the gift flag.
    /// </summary>
    public void Close()
    {
        Set_Mode(Mode.None, false);
    }

    public void Open_PopcornShop_Gift()
    {
        Set_Mode(Mode.Popcorn, true);
    }

    public void Open_PopcornShop_My()
    {
        Set_Mode(Mode.Popcorn, false);
    }

    public void Open_GoldShop()
    {
        Set_Mode(Mode.Gold);
    }

    public void Open_GgumShop()
    {
        Set_Mode(Mode.Ggum);
    }    

    public void NetReq_BeginCashTrade(csCommon.ItemCode _Selected_ItemCode)
    {
        // Stored before the request because the callback and the later end-trade request read it
        // from here.
        m_Selected_ItemCode = _Selected_ItemCode;

        string strURL = csNetMng.m_strServerURL + "/Item/BeginCashTrade";        

        WWWForm www_form = new WWWForm();
        // The item code is sent as text, encrypted by AES256Cipher with the session cookie as its
        // second argument.
        www_form.AddField("itemCode", AES256Cipher.AES_encrypt(((int)m_Selected_ItemCode).ToString(), csNetMng.m_Cookie.GetSessionCookie()));

        csAppMng.m_csNetMng.Connect(strURL, www_form, OnComplete_BeginCashTrade, null, "Connecting...", string.Empty, false);  
    }

    public void OnComplete_BeginCashTrade(JSONNode root)
    {
        // NetLoagindg이 꺼지는 걸 방지
        csAppMng.m_Inst.Set_Loading(true, string.Empty);

        // Kept until NetReq_EndCashTrade, which is the only reader of it.
        m_strTransactionToken = root["TransactionToken"].Value.ToString();
        // Starts the platform purchase with the same code sent to the server.
        csInAppAndroid.Instance.Buy_Popcorn((int)m_Selected_ItemCode);
    }


    public void NetReq_EndCashTrade()
    {        
        // Both branches encrypt each field the same way. The gift branch adds the selected friend
        // ID and uses its own endpoint and callback.
        if(m_bIsGiftPopcorn)
        {
            string strURL = csNetMng.m_strServerURL + "/Item/EndCashTradeForGift";

            WWWForm www_form = new WWWForm();
            www_form.AddField("transToken", AES256Cipher.AES_encrypt(m_strTransactionToken, csNetMng.m_Cookie.GetSessionCookie()));
            www_form.AddField("friendID", AES256Cipher.AES_encrypt(csKakaoMng.m_strSelectedMsgUserID, csNetMng.m_Cookie.GetSessionCookie()));
            www_form.AddField("itemCode", AES256Cipher.AES_encrypt(((int)m_Selected_ItemCode).ToString(), csNetMng.m_Cookie.GetSessionCookie()));

            csAppMng.m_csNetMng.Connect(strURL, www_form, OnComplete_EndCashTradeForGiftPopcorn, null, "Connecting...", string.Empty, false);                
        }
        else
        {
            string strURL = csNetMng.m_strServerURL + "/Item/EndCashTrade";

            WWWForm www_form = new WWWForm();
            www_form.AddField("transToken", AES256Cipher.AES_encrypt(m_strTransactionToken, csNetMng.m_Cookie.GetSessionCookie()));
            www_form.AddField("itemCode", AES256Cipher.AES_encrypt(((int)m_Selected_ItemCode).ToString(), csNetMng.m_Cookie.GetSessionCookie()));

            csAppMng.m_csNetMng.Connect(strURL, www_form, OnComplete_EndCashTrade, null, "Connecting...", string.Empty, false);             
        }  
    }    

    public void OnComplete_EndCashTrade(JSONNode root)
    {
        // The server's reported code and amount are used rather than the local selection.
        csCommon.ItemCode Item = (csCommon.ItemCode)root["ItemCode"].AsInt;
		int nItemAmount = root["ItemAmount"].AsInt;
        csDoc.Take_Item(Item, nItemAmount, true, false);
    }

    /// <summary>
    /// The gift path grants nothing locally. It keeps the reported amount and then asks the native
    /// helper to send a message.
    /// </summary>
    public void OnComplete_EndCashTradeForGiftPopcorn(JSONNode root)
    {
        m_nGiftPopcornAmount = root["ItemAmount"].AsInt;
        NativeHelper.Instance.Request(eKakaoActionType.SendMessage);
    }

    public void NetReq_BuyCoinItem(csCommon.ItemCode _Selected_ItemCode)
    {
        m_Selected_ItemCode = _Selected_ItemCode;

        string strURL = csNetMng.m_strServerURL + "/Item/BuyCoinItem";

        WWWForm www_form = new WWWForm();
        // Unlike the cash trade, the code is sent as a plain integer field.
        www_form.AddField("itemCode", (int)m_Selected_ItemCode);

        csAppMng.m_csNetMng.Connect(strURL, www_form, OnComplete_BuyCoinItem, null, "Connecting...", string.Empty, false);                
    }

    public void OnComplete_BuyCoinItem(JSONNode root)
    {
        csCommon.ItemCode  Item = (csCommon.ItemCode)root["ItemCode"].AsInt;
        int nItemAmount = root["ItemAmount"].AsInt;
        // PayAmount replaces the popcorn balance outright rather than being subtracted from it.
        csDoc.m_nPopcorn = root["PayAmount"].AsInt;
        // ItemAmount is treated as the new total: with 3 held and 5 reported, Take_Item receives
        // 2, and then Set_ItemNum is given 5.
        csDoc.Take_Item(Item, nItemAmount - csDoc.Get_ItemNum(Item), true, false);
        csDoc.Set_ItemNum(Item, nItemAmount);
    }    

    /// <summary>
    /// Specific codes are tested first, then range starts from highest to lowest, so each remaining
    /// code falls into the nearest range start at or below it. Reordering the checks would misfile
    /// codes. Anything outside SHOP_POPCORN to FIN_ALL_CLEAR gives None, which Reset_ShopInfo
    /// ignores.
    /// </summary>
    Mode GetMode(csCommon.ItemCode _ItemCode)
    {
        if (_ItemCode >= csCommon.ItemCode.SHOP_POPCORN && _ItemCode <= csCommon.ItemCode.FIN_ALL_CLEAR)
        {
            if (_ItemCode == csCommon.ItemCode.KING_BOMB) return Mode.KingBomb;
            if (_ItemCode == csCommon.ItemCode.SAME_BLOCK) return Mode.SameBlock;
            if (_ItemCode == csCommon.ItemCode.MAGIC_FINGER) return Mode.MagicFinger;
            if (_ItemCode == csCommon.ItemCode.ADD_TIME) return Mode.AddTime;
            if (_ItemCode == csCommon.ItemCode.FIN_ALL_CLEAR) return Mode.FIN_AllClear;
            if (_ItemCode == csCommon.ItemCode.FIN_CONTINUE) return Mode.FIN_Continue;            
            if (_ItemCode >= csCommon.ItemCode.PET_LG_0) return Mode.Pet_Legend;
            if (_ItemCode >= csCommon.ItemCode.PET_RA_0) return Mode.Pet_Rare;
            if (_ItemCode >= csCommon.ItemCode.PET_NM_0) return Mode.Pet_Normal;
            if (_ItemCode >= csCommon.ItemCode.SHOP_GGUM) return Mode.Ggum;
            if (_ItemCode >= csCommon.ItemCode.SHOP_GOLD) return Mode.Gold;
            if (_ItemCode >= csCommon.ItemCode.SHOP_POPCORN) return Mode.Popcorn;
        }

        return Mode.None;
    }

    /// <summary>
    /// True when any bit of the mask is set. EventType 3 with mask 2 gives 2, so true; EventType 1
    /// with mask 2 gives 0, so false.
    /// </summary>
    bool Check_Event(int _nEventType, int _nBitCheck)
    {
        return (_nEventType & _nBitCheck) == 0 ? false : true;
    }

    /// <summary>
    /// Only sets flags and never clears them, so it relies on Reset_ShopInfo calling Init first.
    /// The break stops at the first flagged item in a tab and moves on to the next tab.
    /// </summary>
    void Check_ShopEvent()
    {
        for (int nModeIdx = 0; nModeIdx < MAX_MODE; nModeIdx++)
        {
            for (int nListIdx = 0; nListIdx < MAX_LIST; nListIdx++)
            {
                if (m_AryShop[nModeIdx].m_AryItem[nListIdx].m_bIsEvent_Sale ||
                    m_AryShop[nModeIdx].m_AryItem[nListIdx].m_bIsEvent_Bonus)
                {
                    m_AryShop[nModeIdx].m_bIsEvent = true;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Sorts ascending by basic amount. An item at amount 0 sorts ahead of any positive amount, and
    /// List.Sort does not keep the order of equal amounts.
    /// </summary>
    public void Sort_List(int _nIdxMode)
    {
        m_AryShop[_nIdxMode].m_AryItem.Sort(CompareTo_ListData);
    }

    int CompareTo_ListData(ShopItem _X, ShopItem _Y)
    {          
        // CompareTo avoids the overflow that subtracting two amounts could hit.
        return _X.m_nAmount_Basic.CompareTo(_Y.m_nAmount_Basic);      
    }

    public void Reset_ShopInfo(JSONNode root)
    {
        // Init clears only the event flag; the item slots keep their old values until overwritten
        // below.
        for (int i = 0; i < MAX_MODE; i++)
        {
            m_AryShop[i].Init();
        }

        try
        {
            if (root[STR_JSON_ROOT_LIST_SHOP_ITEM] != null)
            {
                // Separate counters let each tab fill its own slots 0 to 4 in server order. A
                // sixth item for a tab is dropped.
                int nIdxPopcorn = 0, nIdxGold = 0, nIdxGgum = 0;
                
                JSONNode arynodeItem = root[STR_JSON_ROOT_LIST_SHOP_ITEM];
                int nCountItem = arynodeItem.Count;
                for (int i = 0; i < nCountItem; i++)
                {
                    JSONNode nodeItem = arynodeItem[i];
                    csCommon.ItemCode ItemCode = (csCommon.ItemCode)nodeItem["ItemCode"].AsInt;
                    Mode Mode = GetMode(ItemCode);
                    // Only used in the three tab cases, where it is 0, 1 or 2.
                    int nIdxMode = (int)Mode;
                    switch (Mode)
                    {
                        case Mode.Popcorn:
                            {
                                if (nIdxPopcorn < MAX_LIST)
                                {
                                    m_AryShop[nIdxMode].m_AryItem[nIdxPopcorn].m_ItemCode = ItemCode;
                                    m_AryShop[nIdxMode].m_AryItem[nIdxPopcorn].m_nPrice = nodeItem[STR_PRICE].AsInt;
                                    m_AryShop[nIdxMode].m_AryItem[nIdxPopcorn].m_nAmount_Basic = nodeItem["ItemAmount"].AsInt;
                                    m_AryShop[nIdxMode].m_AryItem[nIdxPopcorn].m_nAmount_Bonus = nodeItem[STR_AMOUNT_BONUS].AsInt;

                                    int nEventType = nodeItem[STR_EVENT_TYPE].AsInt;
                                    m_AryShop[nIdxMode].m_AryItem[nIdxPopcorn].m_bIsEvent_Sale = Check_Event(nEventType, EVENT_CHECK_BIT_SALE);
                                    m_AryShop[nIdxMode].m_AryItem[nIdxPopcorn].m_bIsEvent_Bonus = Check_Event(nEventType, EVENT_CHECK_BIT_BONUS);
                                    // A sale swaps in SalePrice. SaleRatio below is read whether
                                    // or not the sale bit is set.
                                    if (m_AryShop[nIdxMode].m_AryItem[nIdxPopcorn].m_bIsEvent_Sale)
                                    {
                                        m_AryShop[nIdxMode].m_AryItem[nIdxPopcorn].m_nPrice = nodeItem[STR_SALE_PRICE].AsInt;
                                    }

                                    m_AryShop[nIdxMode].m_AryItem[nIdxPopcorn].m_nSaleRatio = nodeItem[STR_SALE_RATIO].AsInt;

                                    nIdxPopcorn += 1;
                                }
                            }
                            break;

                        case Mode.Gold:
                            {
                                if (nIdxGold < MAX_LIST)
                                {
                                    m_AryShop[nIdxMode].m_AryItem[nIdxGold].m_ItemCode = ItemCode;
                                    m_AryShop[nIdxMode].m_AryItem[nIdxGold].m_nPrice = nodeItem[STR_PRICE].AsInt;
                                    m_AryShop[nIdxMode].m_AryItem[nIdxGold].m_nAmount_Basic = nodeItem["ItemAmount"].AsInt;
                                    m_AryShop[nIdxMode].m_AryItem[nIdxGold].m_nAmount_Bonus = nodeItem[STR_AMOUNT_BONUS].AsInt;

                                    int nEventType = nodeItem[STR_EVENT_TYPE].AsInt;
                                    m_AryShop[nIdxMode].m_AryItem[nIdxGold].m_bIsEvent_Sale = Check_Event(nEventType, EVENT_CHECK_BIT_SALE);
                                    m_AryShop[nIdxMode].m_AryItem[nIdxGold].m_bIsEvent_Bonus = Check_Event(nEventType, EVENT_CHECK_BIT_BONUS);
                                    if (m_AryShop[nIdxMode].m_AryItem[nIdxGold].m_bIsEvent_Sale)
                                    {
                                        m_AryShop[nIdxMode].m_AryItem[nIdxGold].m_nPrice = nodeItem[STR_SALE_PRICE].AsInt;
                                    }                                    

                                    m_AryShop[nIdxMode].m_AryItem[nIdxGold].m_nSaleRatio = nodeItem[STR_SALE_RATIO].AsInt;

                                    nIdxGold += 1;
                                }
                            }
                            break;

                        case Mode.Ggum:
                            {
                                if (nIdxGgum < MAX_LIST)
                                {
                                    m_AryShop[nIdxMode].m_AryItem[nIdxGgum].m_ItemCode = ItemCode;
                                    m_AryShop[nIdxMode].m_AryItem[nIdxGgum].m_nPrice = nodeItem[STR_PRICE].AsInt;
                                    m_AryShop[nIdxMode].m_AryItem[nIdxGgum].m_nAmount_Basic = nodeItem["ItemAmount"].AsInt;
                                    m_AryShop[nIdxMode].m_AryItem[nIdxGgum].m_nAmount_Bonus = nodeItem[STR_AMOUNT_BONUS].AsInt;

                                    int nEventType = nodeItem[STR_EVENT_TYPE].AsInt;
                                    m_AryShop[nIdxMode].m_AryItem[nIdxGgum].m_bIsEvent_Sale = Check_Event(nEventType, EVENT_CHECK_BIT_SALE);
                                    m_AryShop[nIdxMode].m_AryItem[nIdxGgum].m_bIsEvent_Bonus = Check_Event(nEventType, EVENT_CHECK_BIT_BONUS);
                                    if (m_AryShop[nIdxMode].m_AryItem[nIdxGgum].m_bIsEvent_Sale)
                                    {
                                        m_AryShop[nIdxMode].m_AryItem[nIdxGgum].m_nPrice = nodeItem[STR_SALE_PRICE].AsInt;
                                    }

                                    m_AryShop[nIdxMode].m_AryItem[nIdxGgum].m_nSaleRatio = nodeItem[STR_SALE_RATIO].AsInt;

                                    nIdxGgum += 1;
                                }
                            }
                            break;

                        // 펫                
                        case Mode.Pet_Normal:
                            // Pet, item and after-game prices go into csBalance fields instead of
                            // the tab lists. A repeated code overwrites the earlier price.
                            csBalance.m_nAryPopCorn_PetPrice[(int)csCharacter.PET_RATE.NORMAL] = nodeItem[STR_PRICE].AsInt;
                            break;
                        case Mode.Pet_Rare:
                            csBalance.m_nAryPopCorn_PetPrice[(int)csCharacter.PET_RATE.RARE] = nodeItem[STR_PRICE].AsInt;
                            break;
                        case Mode.Pet_Legend:
                            csBalance.m_nAryPopCorn_PetPrice[(int)csCharacter.PET_RATE.LEGEND] = nodeItem[STR_PRICE].AsInt;
                            break;

                        // 아이템
                        case Mode.KingBomb:
                            csBalance.m_nAryItemPrice[csCommon.ITEM_TYPE_KING_BOMB] = nodeItem[STR_PRICE].AsInt;
                            break;
                        case Mode.SameBlock:
                            csBalance.m_nAryItemPrice[csCommon.ITEM_TYPE_SAME_BLOCK] = nodeItem[STR_PRICE].AsInt;
                            break;
                        case Mode.MagicFinger:
                            csBalance.m_nAryItemPrice[csCommon.ITEM_TYPE_MAGIC_FINGER] = nodeItem[STR_PRICE].AsInt;
                            break;
                        case Mode.AddTime:
                            csBalance.m_nAryItemPrice[csCommon.ITEM_TYPE_ADD_TIME] = nodeItem[STR_PRICE].AsInt;
                            break;
                        // 게임후
                        case Mode.FIN_Continue:
                            csBalance.ITEM_PRICE_CONTINUE = nodeItem[STR_PRICE].AsInt;
                            break;
                        case Mode.FIN_AllClear:
                            csBalance.ITEM_PRICE_ALLCLEAR = nodeItem[STR_PRICE].AsInt;
                            break;
                    }
                }
            }
        }
        catch (KeyNotFoundException)
        {
        }
        finally
        {
            // Runs even after a missing key stops parsing, so whatever was filled before that
            // point is still sorted and checked for events. Other exception types still propagate
            // after this block.
            for (int i = 0; i < MAX_MODE; i++)
            {
                Sort_List(i);
            }
            Check_ShopEvent();
        }
    }
}
