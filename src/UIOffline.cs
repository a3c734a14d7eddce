/*
 * Computes and pays out offline gold. Init measures the time away, caps it, converts it to a gold
 * amount and opens the panel. The player then collects that amount doubled after a rewarded ad,
 * tripled for 20 diamonds, or unchanged. Every path ends in UIClose, which credits getGold and
 * shows the gain popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIOffline : UI
{
    public Text offlineGold;
    public Text maxTime;
    public Button diamond;
    public Image timeFill;
    public Image bg0;
    public Image bg1;
    public Image diamondBg;

    public GameObject check0;
    public GameObject check1;

    private long getGold;
    private long needDiamond=20;
    private void Start()
    {

    }
    public void Init()
    {
        double second = EasyCode.GetOfflineSecond();
        // An absence of three minutes or less opens nothing.
        if (second <= 180)
        {
            return;
        }
        // The cap is 7200 seconds (2 hours), or 36000 seconds (10 hours) once the manager has been
        // bought.
        double mtime = 60 * 30 * 4;
        int buy = PlayerPrefs.GetInt("buy_manager", 0);
        if (buy == 1)
        {
            mtime = 60 * 30 * 4 * 5;
        }
        if (second > mtime)
        {
            second = mtime;
        }
        timeFill.fillAmount = (float)(second / mtime);
        // Example: 3600 seconds away gives GetSec() × 180 / 60, which is three times GetSec(), and
        // a fill of 0.5 against the 2-hour cap.
        getGold = (long)(GameData.Instance.GetSec() * (second / 20) / 60);
        offlineGold.text = EasyCode.LongString(getGold);
        bool is_enough = GameData.Instance.GetMoneyEnough(MoneyType.Diamond, needDiamond);
        // mats[0] marks the diamond option when the player has fewer than needDiamond diamonds.
        diamondBg.material = is_enough ? null : MatMgr.Instance.mats[0];
        UpdateUI();
        UIRoot.instance.Open(this);
    }
    public void UpdateUI()
    {
        int buy = PlayerPrefs.GetInt("buy_manager", 0);
        check0.SetActive(buy != 1);
        check1.SetActive(buy == 1);
        maxTime.text = buy == 1 ? LanguageMgr.Instance.GetById(135) : LanguageMgr.Instance.GetById(33);
    }
    public void BtnWatch()
    {
        ADMgr.Instance.ShowReward(ADSuccess, null, "2");
    }
    public void BtnGet()
    {
        bool is_enough = GameData.Instance.GetMoneyEnough(MoneyType.Diamond, needDiamond);
        if (!is_enough)
        {
            UIRoot.instance.uiTip.Tip(69, 0);
            return;
        }
        GameData.Instance.GetMoney(MoneyType.Diamond, -needDiamond);
        // The diamond option pays three times the base amount; UIClose credits it.
        getGold *= 3;
        UIClose();
    }
    private void ADSuccess()
    {
        getGold *= 2;
        UIClose();
        GameSetting.Send("button_ads_offline");
    }
    private void ADFailed(string a, string b)
    {

    }
    public void UIClose()
    {
        GameData.Instance.GetMoney(MoneyType.Gold, getGold);
        UIRoot.instance.Close(this);
        UIRoot.instance.uiGetMoney.Tip(0, getGold);
    }
}
