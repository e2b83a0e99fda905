/*
 * Loads mission definitions and the user's mission progress from the server into one static table
 * of lists, one list per category. NetReq_List_Basic's callback clears and rebuilds the lists from
 * the definitions. NetReq_List_My's callback then finds each user record by mission ID and updates
 * its point and status, recounts completed and finished missions, re-sorts the lists and
 * recomputes the static total of completed missions. A reward request marks one mission finished
 * and moves one count from completed to finished. Start must create the lists before any callback
 * runs, and the basic list must be loaded first, because user records only update existing
 * entries.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class csMissionMng : MonoBehaviour {
	/// <summary>
	/// JSON keys of the server responses: the two root keys name the response arrays, and the rest
	/// name fields of each mission entry.
	/// </summary>
	private const string	STR_JSON_ROOT_LIST_BASIC	= "ResponseMissions";
	private const string	STR_JSON_ROOT_LIST_MY		= "ResponseMissionsOfUser";
	private const string	STR_ID						= "MissionID";
	private const string	STR_CUR_POINT				= "CurrentPoint";
	private const string	STR_STATUS					= "Completed";
	private const string	STR_CATEGORY				= "MissionClass";
	private const string	STR_NAME					= "Name";
	private const string	STR_COMMENT					= "Comment";
	private const string	STR_DEST_POINT				= "TargetPoint";
	private const string	STR_REWARD_ITEM_TYPE		= "RewardItem";
	private const string	STR_REWARD_ITEM_NUM			= "RewardAmount";

	/// <summary>
	/// A Category value is an index into m_AryCategoryList. The server's MissionClass is one
	/// higher, so class 1 is SEvent at index 0.
	/// </summary>
	public enum	Category	{ SEvent = 0, Weekly, Daily, Basic, Max, None = -1, };
	/// <summary>
	/// Sorting uses this order: Completed missions come first, then Running, then Finished.
	/// </summary>
	public enum	Status		{ Completed = 0, Running, Finished, Max, };

	public const int		MAX_TYPE_STATUS		= (int)Status.Max;
	public const int		MAX_CATEGORY		= (int)Category.Max;

	public class Data {
		public int		m_nID			= 0;
		public string	m_strName;
		public string	m_strComment;
		public int		m_nDestPoint	= 0;

		public int		m_nRewItemType	= 0;
		public int		m_nRewItemNum	= 0;

		public int		m_nCurPoint		= 0;
		/// <summary>
		/// A mission counts as Running until the user list reports a different status.
		/// </summary>
		public int		m_nStatus		= (int)Status.Running;
	};

	public class CategoryList {
		public List<Data> m_listData	= new List<Data>();
		/// <summary>
		/// Kept equal to m_listData.Count; Set_CategoryList_My scans only this many entries.
		/// </summary>
		public int	m_nNum				= 0;
		public int	m_nNumCompleted		= 0;
		public int	m_nNumFinished		= 0;
	};

	/// <summary>
	/// The array is static so other code can read the counts without an instance. Its entries stay
	/// null until Start runs.
	/// </summary>
	public static CategoryList[]	m_AryCategoryList		= new CategoryList[MAX_CATEGORY];
	public static int				m_nTotalNumCompletedData= 0;
	/// <summary>
	/// The category of the last user-list request, or -1 for all. The callback reads it to decide
	/// which counts to reset and which list to sort.
	/// </summary>
	private int						m_nNetReqCategory		= 0;

	private GameObject				m_objSelected_List_MissionItem;
	/// <summary>
	/// Remembered between the reward request and its callback, which updates this mission and this
	/// list item.
	/// </summary>
	private Data					m_pTmp_RewData;

	void Start () {
		for ( int i = 0; i < MAX_CATEGORY; ++i ) {
			m_AryCategoryList[i]	= new CategoryList();
		}
	}

	public void NetReq_List_Basic () {
		string			url			= csNetMng.m_strServerURL + "/Mission/GetMissions";

		csAppMng.m_csNetMng.Connect	( url, null, OnComplete_List_Basic, null, csHanGul.Get( csHanGul.List.LOADING_MISSION_BASIC ), string.Empty, false );
	}

	private void OnComplete_List_Basic ( JSONNode root ) {
		try {
			// The lists are cleared only when the response holds the array; otherwise the earlier
			// data is kept.
			if ( root[STR_JSON_ROOT_LIST_BASIC] != null ) {
				JSONNode	arrTmp	= root[STR_JSON_ROOT_LIST_BASIC];
				int			nMax	= arrTmp.Count;

				int			nCategory;

				for ( int i = 0; i < MAX_CATEGORY; ++i ) {
					m_AryCategoryList[i].m_listData.Clear();
					m_AryCategoryList[i].m_nNum	= 0;
				}

				for ( int i = 0; i < nMax; ++i ) {
					JSONNode	js_Tmp					= arrTmp[i];
					Data		pTmp					= new Data();

					pTmp.m_nID							= js_Tmp[STR_ID].AsInt;
					pTmp.m_strName						= js_Tmp[STR_NAME].Value.ToString();
					pTmp.m_strComment					= js_Tmp[STR_COMMENT].Value.ToString();
					pTmp.m_nDestPoint					= js_Tmp[STR_DEST_POINT].AsInt;

					pTmp.m_nRewItemType					= js_Tmp[STR_REWARD_ITEM_TYPE].AsInt;
					pTmp.m_nRewItemNum					= js_Tmp[STR_REWARD_ITEM_NUM].AsInt;

					// Converts the 1-based server class to a list index, for example MissionClass
					// 3 to index 2 (Daily).
					nCategory							= js_Tmp[STR_CATEGORY].AsInt - 1;

					m_AryCategoryList[nCategory].m_listData.Add	( pTmp );
					++m_AryCategoryList[nCategory].m_nNum;
				}
			}
		} catch ( System.Exception ) {
			// Json Parsing Error
		} finally {
			// Runs whether or not parsing succeeded, so the title scene always goes on to the
			// invite-count request.
			if ( csAppMng.m_Cur_Scene == csAppMng.Scene.TITLE ) {
				csKakaoMng.m_Inst.NetReq_GetInviteCount();
			}
		}
	}

	/// <summary>
	/// With -1, no form is sent and the response covers every category.
	/// </summary>
	public void NetReq_List_My ( int _nCategory = -1 ) {
		m_nNetReqCategory					= _nCategory;

		string			url			= csNetMng.m_strServerURL + "/Mission/GetMissionsOfUser";

		WWWForm			pPostData	= null;
		if ( _nCategory != -1 ) {
			pPostData				= new WWWForm();
			// Sent back in the server's 1-based numbering.
			pPostData.AddField		( "missionClass", ( _nCategory + 1 ) );
		}
		csAppMng.m_csNetMng.Connect	( url, pPostData, OnComplete_List_My, null, csHanGul.Get( csHanGul.List.LOADING_MISSION_MY ), csHanGul.Get( csHanGul.List.ERROR_NET_MISSION_MY ), false );
	}

	private void OnComplete_List_My ( JSONNode root ) {
		try {
			// Only the counts of the categories being refreshed are reset, because
			// Set_CategoryList_My adds to them.
			if ( m_nNetReqCategory == -1 ) {
				for ( int i = 0; i < MAX_CATEGORY; ++i ) {
					m_AryCategoryList[i].m_nNumFinished	= m_AryCategoryList[i].m_nNumCompleted	= 0;
				}
			} else {
				m_AryCategoryList[m_nNetReqCategory].m_nNumFinished	= m_AryCategoryList[m_nNetReqCategory].m_nNumCompleted	= 0;
			}

			if ( root[STR_JSON_ROOT_LIST_MY] != null ) {
				JSONNode	arrTmp		= root[STR_JSON_ROOT_LIST_MY];
				int			nMax		= arrTmp.Count;
				int			nID;

				for ( int i = 0; i < nMax; ++i ) {
					JSONNode	js_Tmp	= arrTmp[i];
					nID					= js_Tmp[STR_ID].AsInt;

					// Each record is tried against each category until its ID is found. A record
					// whose ID matches no loaded mission is ignored.
					if ( m_nNetReqCategory == -1 ) {
						for ( int j = 0; j < MAX_CATEGORY; ++j ) {
							if ( Set_CategoryList_My ( js_Tmp, j, nID ) ) {
								break;
							}
						}
					} else {
						Set_CategoryList_My ( js_Tmp, m_nNetReqCategory, nID );
					}
				}

				// Sorting has to come after the updates, because the order depends on status.
				Sort_List	( m_nNetReqCategory );
				Check_TotalNumCompletedData();
			}
		} catch ( System.Exception ) {
			// Json Parsing Error
		} finally {
			if ( csMenuMng.m_CurMenu == csMenuMng.MENU.RANKING ) {
				csGiftMng.m_Inst.NetReq_List_Gift();
			}
		}
	}

	public void NetReq_Reward_Item ( GameObject _objSelectedLis_MissionItem, Data _pData ) {
		m_objSelected_List_MissionItem	= _objSelectedLis_MissionItem;
		m_pTmp_RewData					= _pData;

		string			url				= csNetMng.m_strServerURL + "/Mission/RequestReward";

		WWWForm			pPostData		= new WWWForm();
		pPostData.AddField				( "missionID", ( m_pTmp_RewData.m_nID ) );
		csAppMng.m_csNetMng.Connect		( url, pPostData, OnComplete_Reward_Item, null, "Connecting...", string.Empty, false );
	}

	private void OnComplete_Reward_Item ( JSONNode root ) {
		// Grants the reward item. The counts are then adjusted in the category of the mission
		// menu's current tab, not one read from the Data.
		csDoc.Take_Item ( (csCommon.ItemCode)m_pTmp_RewData.m_nRewItemType, m_pTmp_RewData.m_nRewItemNum, true, false );

		int		nCurCategory	= (int)csMenu_Mission.m_CurTab;
		m_pTmp_RewData.m_nStatus	= (int)Status.Finished;

		--m_AryCategoryList[nCurCategory].m_nNumCompleted;
		++m_AryCategoryList[nCurCategory].m_nNumFinished;
		// Runs after the status is set to Finished, so the list item resets against the new state.
		m_objSelected_List_MissionItem.GetComponent<csList_Mission_Item>().Reset();

		csMenu_Mission.m_Inst.Reset_Mark_Completed ( nCurCategory );
		Check_TotalNumCompletedData();
	}

	/// <summary>
	/// Sums the completed, not yet rewarded, missions over all categories; for example, counts 2,
	/// 0, 1 and 0 give 3.
	/// </summary>
	private void Check_TotalNumCompletedData () {
		m_nTotalNumCompletedData	= 0;

		for ( int i = 0; i < MAX_CATEGORY; ++i ) {
			m_nTotalNumCompletedData	+= m_AryCategoryList[i].m_nNumCompleted;
		}
	}

	/// <summary>
	/// Returns true if the ID is in this category, after copying the point and status and counting
	/// it as completed or finished. A Running status adds to neither count.
	/// </summary>
	private bool Set_CategoryList_My ( JSONNode _jsData, int _nCategory, int _nID ) {
		int		nMax	= m_AryCategoryList[_nCategory].m_nNum;

		for ( int i = 0; i < nMax; ++i ) {
			if ( m_AryCategoryList[_nCategory].m_listData[i].m_nID == _nID ) {
				m_AryCategoryList[_nCategory].m_listData[i].m_nCurPoint	= _jsData[STR_CUR_POINT].AsInt;
				m_AryCategoryList[_nCategory].m_listData[i].m_nStatus		= _jsData[STR_STATUS].AsInt;

				if ( m_AryCategoryList[_nCategory].m_listData[i].m_nStatus == (int)Status.Completed ) {
					++m_AryCategoryList[_nCategory].m_nNumCompleted;
				} else if ( m_AryCategoryList[_nCategory].m_listData[i].m_nStatus == (int)Status.Finished ) {
					++m_AryCategoryList[_nCategory].m_nNumFinished;
				}

				return true;
			}
		}

		return false;
	}

	public void Sort_List ( int _nCategory = -1 ) {
		if ( _nCategory == -1 ) {
			for ( int i = 0; i < MAX_CATEGORY; ++i ) {
				m_AryCategoryList[i].m_listData.Sort ( CompareTo_ListData );
			}
		} else {
			m_AryCategoryList[_nCategory].m_listData.Sort ( CompareTo_ListData );
		}
	}

	/// <summary>
	/// Orders by status, then by ID. For example, (Running,5), (Completed,9), (Completed,2) sorts
	/// to (Completed,2), (Completed,9), (Running,5).
	/// </summary>
	private int CompareTo_ListData ( Data _X, Data _Y ) {
		int	nRet	= _X.m_nStatus.CompareTo ( _Y.m_nStatus );

		if ( nRet == 0 ) {
			nRet	= _X.m_nID.CompareTo ( _Y.m_nID );
		}

		return nRet;
	}
}
