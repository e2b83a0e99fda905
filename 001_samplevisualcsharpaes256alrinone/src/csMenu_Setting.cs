/*
 * Drives the settings menu. OnEnable redraws each On/Off button pair from csAppMng.m_nArySetting
 * without saving. Set_BtnItem is the button handler: it stores the value, writes it to
 * PlayerPrefs, applies sound changes and flips the buttons. The message setting is the exception,
 * since it goes through a popup or a network request and keeps its own value. Reset_Btn_MsgOnOff
 * redraws that pair from m_nArySetting, reached through the static m_Inst.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class csMenu_Setting : MonoBehaviour
{
    #region Declare Var

    public GameObject           m_objLblKakaoID;
    public GameObject           m_objLblVersion;
    public GameObject           m_objPanel_Msg;
    /// <summary>
    /// Both arrays are indexed by csAppMng.Setting, and for each setting one of the pair is active.
    /// </summary>
    public GameObject[]         m_objAryBtn_On = new GameObject[(int)csAppMng.Setting.MAX];
    public GameObject[]         m_objAryBtn_Off = new GameObject[(int)csAppMng.Setting.MAX];


    // ---------------------------Public Field

    public static csMenu_Setting m_Inst;

    #endregion

    //-----------------------------------------------

    #region Unity_Func
    private void Awake()
    {
        // The last instance to wake is the one m_Inst refers to.
        m_Inst = this;
    }

    void Start() 
    {
        // 설정 셋팅
        m_objLblKakaoID.GetComponent<UILabel>().text = csKakaoMng.m_MyInfo.m_strUserID;
        m_objLblVersion.GetComponent<UILabel>().text = "v.1.2.0";
    }


    void OnEnable()
    {
        // The save flag is false here, so opening the menu neither rewrites PlayerPrefs nor
        // restarts or stops any sound.
        for (int i = 0; i < (int)csAppMng.Setting.MAX; ++i)
        {
            if (i != (int)csAppMng.Setting.MSG)
            {
                Set_BtnItem(i, csAppMng.m_nArySetting[i], false);
            }
            else  // MsgReject Button
            {
                // MSG is drawn here directly because Set_BtnItem never touches the MSG buttons.
                csUtil.SetActivate(m_objAryBtn_On [i], (csAppMng.m_nArySetting[i] != 0));
                csUtil.SetActivate(m_objAryBtn_Off[i], (csAppMng.m_nArySetting[i] == 0));
            }
                
        }

        // iOS 일 때, 
        if (csAppMng.m_nTypeOS == csAppMng.OS_TYPE_IOS)
        {
            // On iOS the message panel shows only while m_bIsChecked is false; on other platforms
            // it always shows.
            csUtil.SetActivate(m_objPanel_Msg, !csAppMng.m_bIsChecked);
        }
        else
        {
            // iOS 가 아닌경우, 차단 패널을 보여준다
            csUtil.SetActivate(m_objPanel_Msg, true);
        }
    }

    #endregion
   

    #region public Func

    // 해당 버튼을 셋팅해주는 함수
    public void Set_BtnItem(int _nIdx,  int _nIsOn, bool _bIsSave = true)
    {
        // 값 적용 후 플레이어에게 저장
        if (_bIsSave)
        {
			// MSG 일때 혼자 다르게 동작하도록 한다.
	        if (_nIdx != (int)csAppMng.Setting.MSG) csAppMng.m_nArySetting[_nIdx] = _nIsOn;

            // For every setting except MSG, the array value is updated before this switch runs.
            switch ((csAppMng.Setting)_nIdx)
            {
            case csAppMng.Setting.BGM:
                PlayerPrefs.SetInt("Key_Setting_BGM", _nIsOn);

                // Only the value 1 starts the menu BGM; any other value stops it, while any
                // nonzero value still shows the On button.
                if (_nIsOn == 1)	csAppMng.m_csSoundMng.Play(csSoundMng.List.SND_BGM_MENU, true);
				else				csAppMng.m_csSoundMng.StopBGM();

                // Each setting is saved at once, so a value survives even if the app closes
                // straight after.
                PlayerPrefs.Save();
                break;

            case csAppMng.Setting.EFT:
                PlayerPrefs.SetInt("Key_Setting_EFT", _nIsOn);
                
				if (_nIsOn == 1)	csAppMng.m_csSoundMng.Play(csSoundMng.List.SND_EFT_BUTTON, false);
				else				csAppMng.m_csSoundMng.StopEFT();

                PlayerPrefs.Save();
                
				break;

            // Turning messages off asks first, through a Yes/No popup whose callback sends the
            // block request. Turning them on sends the unblock request at once, and neither path
            // writes m_nArySetting here.
            case csAppMng.Setting.MSG:
                {
                    // 메시지에서만 별도 처리
                    if (_nIsOn == 0)                    
                    {
                        csAppMng.m_csPopupMng.Set_Popup(true, csPopupMng.PopupType.YesNo, csHanGul.Get(csHanGul.List.ASK_SET_MSG_BLOCK), string.Empty, string.Empty, new csPopupMng.pBtn_ClickCB(csKakaoMng.m_Inst.Do_NetReq_SetMsgBlocked));
                    }
                    else
                    {
                        csKakaoMng.m_Inst.NetReq_SetMsgBlocked(false);
                    }

                    break;
                }
                                

            // ZYRO is only stored and saved; nothing else reacts to it in this method.
            case csAppMng.Setting.ZYRO:
                PlayerPrefs.SetInt("Key_Setting_ZYRO", _nIsOn);
                PlayerPrefs.Save();

                break;
            }

        }
        
        // 버튼 상태 설정
        if (_nIdx != (int)csAppMng.Setting.MSG)
        {
            // Buttons flip even when _bIsSave is false, which is how OnEnable redraws them.
            csUtil.SetActivate(m_objAryBtn_On[_nIdx], _nIsOn != 0);
            csUtil.SetActivate(m_objAryBtn_Off[_nIdx], _nIsOn == 0);
        }
    }


    
    /// <summary>
    /// Redraws the MSG button pair from the stored value, separate from Set_BtnItem, which never
    /// touches the MSG buttons.
    /// </summary>
    public void Reset_Btn_MsgOnOff()
    {
        int nIdx = (int)csAppMng.Setting.MSG;

        csUtil.SetActivate(m_objAryBtn_On[nIdx], (csAppMng.m_nArySetting[nIdx] != 0));
        csUtil.SetActivate(m_objAryBtn_Off[nIdx], (csAppMng.m_nArySetting[nIdx] == 0));
    }
    #endregion
}
