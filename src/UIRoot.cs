/*
 * Scene-wide registry of every panel, reached through the static instance that Awake assigns, so
 * callers must run after that Awake. Open and Close pair GameObject activation with each panel's
 * own Open or Close hook. uiArray lists the panel objects that ViewsIsOpen checks and CloseAll
 * hides.
 */
using UnityEngine;


public class UIRoot : MonoBehaviour
{
    public static UIRoot instance;
    public UIMain uiMain;
    public UILevelUp uiLevelUp;
    public UIRole uiRole;
    public UISetting uiSetting;
    public UIShop uiShop;
    public UISureTip uiSureTip;
    public UILucky uiLucky;
    public UITip uiTip;
    public UIManager uiManager;
    public UITask uiTask;
    public UIHouse uiHouse;
    public UIBigShipTip uiBigShipTip;
    public UIGetMoney uiGetMoney;
    public UISellStaff uiSellStaff;
    public UIOffline uiOffline;
    public UIEpic uiEpic;
    public UIGuide uiGuide;
    public UILoading uiLoading;
    public GameObject[] uiArray;
    private void Awake()
    {
        instance = this;
    }
    public void Open(UI ui)
    {
        // The panel is activated before ui.Open so its hook runs on an active object; Open is
        // called even if the panel was already active, which lets it refresh.
        if (!ui.gameObject.activeSelf)
            ui.gameObject.SetActive(true);

        ui.Open();
    }
    public void Close(UI ui)
    {
        if (ui.gameObject.activeSelf)
            ui.gameObject.SetActive(false);
        ui.Close();
    }
    public bool ViewsIsOpen()
    {
        for (int i = 0; i < uiArray.Length; i++)
        {
            if (uiArray[i].activeSelf)
            {
                return true;
            }
        }
        return false;
    }
    public void CloseAll()
    {
        for (int i = 0; i < uiArray.Length; i++)
        {
            // Skips the main HUD. Other panels are only deactivated, and no panel's Close hook is
            // called.
            if (uiMain.gameObject == uiArray[i].gameObject)
            {
                continue;
            }
            if (uiArray[i].gameObject.activeSelf)
            {
                uiArray[i].SetActive(false);
            }
        }
    }
}
