/*
 * Drives the main HUD. It shows the money counters, the manager-purchase label, the per-unit
 * income text and a task alert, and it opens the other panels through the shared UIRoot instance.
 * Start fills the labels once, and Init pushes each money type's current amount into its counter.
 * BigShip hides the big-ship button, and a 60-second countdown that Update advances every frame
 * brings it back. Other panels call UpdateManagerUI and UpdateSec to refresh these texts after
 * purchases or language changes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using Random = UnityEngine.Random;

public class UIMain : UI
{
    public Text[] resources;
    public Text managerOpen;
    public DOTweenAnimation taskIma;
    public Text sec;
    public Image bigShip;
    /// <summary>
    /// True while the big ship is hidden and counting down; BigShip ignores calls while it is set.
    /// </summary>
    private bool shipIsLoading;
    /// <summary>
    /// Seconds left before the ship returns; each accepted BigShip call resets it to 60.
    /// </summary>
    private float shipTick = 60;
    private void Start()
    {
        UpdateManagerUI();
        UpdateSec();
        Init();
    }
    private void Update()
    {
        UpdateBigShip();
    }
    /// <summary>
    /// Animates the counter at index from m0 to m1 over 1.5 seconds; Init passes the same value
    /// twice, so the counter simply shows that amount.
    /// </summary>
    public void UpdateResources(int index, long m0, long m1)
    {
        for (int i = 0; i < resources.Length; i++)
        {
            Tween.TextNum(resources[index], m0, m1, 1.5f);
        }
    }
    public void BtnRole()
    {
        UIRoot.instance.Open(UIRoot.instance.uiRole);
    }
    public void BtnShip()
    {
        UIRoot.instance.uiBigShipTip.Show(0);
    }

    public void BtnSetting()
    {
        UIRoot.instance.Open(UIRoot.instance.uiSetting);
    }

    public void BtnHouse()
    {
        UIRoot.instance.uiHouse.Init(0);
        UIRoot.instance.Open(UIRoot.instance.uiHouse);
    }

    public void BtnStore()
    {
        UIRoot.instance.Open(UIRoot.instance.uiShop);
    }
    public void BtnLucky()
    {
        UIRoot.instance.Open(UIRoot.instance.uiLucky);
    }
    public void BtnManager()
    {
        UIRoot.instance.Open(UIRoot.instance.uiManager);
    }
    public void BigShip()
    {
        if (shipIsLoading)
            return;
        shipTick = 60;
        shipIsLoading = true;
        bigShip.gameObject.SetActive(false);
    }
    public void UpdateBigShip()
    {
        if (shipIsLoading)
        {
            // Example: at 60 frames per second, about 3600 frames pass before shipTick drops below
            // zero and the ship reappears.
            shipTick -= Time.deltaTime;
            if (shipTick < 0)
            {
                shipIsLoading = false;
                bigShip.gameObject.SetActive(true);
            }
        }
    }
    public void UpdateManagerUI()
    {
        // A stored value of 1 means the manager has been bought; any other value, including the
        // default 0, counts as not bought.
        int buy = PlayerPrefs.GetInt("buy_manager", 0);
        if (buy == 1)
        {
            managerOpen.text = LanguageMgr.Instance.GetById(39);
        }
        else
        {
            managerOpen.text = LanguageMgr.Instance.GetById(40);
        }
    }
    public void UpdateSec()
    {
        sec.text = EasyCode.LongString(GameData.Instance.GetSec()) + "/" + LanguageMgr.Instance.GetById(58);
    }
    public void CloseTaskUI()
    {
        taskIma.gameObject.SetActive(false);
    }
    public void OpenTaskUI(bool open)
    {
        if (open)
        {
            // The IsPlaying guard keeps repeated calls from restarting the animation and showing
            // tip 193 again.
            if (!taskIma.tween.IsPlaying())
            {
                taskIma.transform.localScale = Vector3.one;
                taskIma.DOPlay();
                UIRoot.instance.uiTip.Tip(193, 1);
                taskIma.transform.GetChild(0).GetComponent<Image>().sprite = UIRoot.instance.uiTip.warnningSpr[1];
                UIRoot.instance.uiTask.warnning.sprite = UIRoot.instance.uiTip.warnningSpr[1];
            }
        }
        else
        {
            if (taskIma.tween.IsPlaying())
            {
                taskIma.DOPause();
                // Scale is reset after pausing so the icon does not stay frozen at a mid-animation
                // size.
                taskIma.transform.localScale = Vector3.one;
                taskIma.transform.GetChild(0).GetComponent<Image>().sprite = UIRoot.instance.uiTip.warnningSpr[0];
                UIRoot.instance.uiTask.warnning.sprite = UIRoot.instance.uiTip.warnningSpr[0];
            }
        }
    }
    private void Init()
    {
        // Casting the loop index to MoneyType relies on the enum values running 0, 1, 2 and so on
        // in declaration order.
        string[] types = Enum.GetNames(typeof(MoneyType));
        for (int i = 0; i < types.Length; i++)
        {
            long number = GameData.Instance.GetMoneyNumber((MoneyType)i);
            UpdateResources(i, number, number);
        }
    }
}
