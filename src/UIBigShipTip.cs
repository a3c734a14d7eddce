/*
 * Shows a reward dialog in one of two modes. Type 0 offers a big ship. Type 1 offers gold based on
 * GameData.GetSec, captured in Show. A completed rewarded ad grants the full reward, while
 * declining grants nothing in mode 0 and a tenth of the gold in mode 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBigShipTip : UI
{
    public Text tittle;
    public Text des;
    public Text reward;
    public Text noThanks;
    public Text watch;
    public Image goldIma;
    public int type;
    public long money;

    /// <summary>
    /// For money of 1000, declining gives 100 and watching the ad gives 1500.
    /// </summary>
    float mulNo = 0.1f, mulYes = 1.5f;
    public override void Open()
    {
        base.Open();
    }

    public void BtnSure()
    {
        // ADSuccess runs once the ad completes.
        ADMgr.Instance.ShowReward(ADSuccess, null, "Reward", true);

    }

    public void BtnCancle()
    {
        if (type == 0)
        {
            UIRoot.instance.Close(this);
            UIRoot.instance.uiMain.BigShip();
        }
        else if (type == 1)
        {
            UIRoot.instance.Close(this);
            // The same scaled amount is both shown and credited.
            UIRoot.instance.uiGetMoney.Tip(0, (long)(money * mulNo));
            GameData.Instance.GetMoney(MoneyType.Gold, (long)(money * mulNo), true);
        }
    }

    /// <summary>
    /// type must be set before the dialog opens, because both buttons and the ad callback branch on
    /// it.
    /// </summary>
    public void Show(int _type)
    {
        type = _type;
        if (type == 0)
        {
            tittle.text = LanguageMgr.Instance.GetById(46);
            goldIma.gameObject.SetActive(false);
            des.gameObject.SetActive(true);
            des.text = LanguageMgr.Instance.GetById(47);
            reward.text = LevelUp_data.bigship[GameData.Instance.GetBaseHouseLevel(2)].ToString();
            noThanks.text = LanguageMgr.Instance.GetById(49);
            watch.text = LanguageMgr.Instance.GetById(50);
        }
        else if (type == 1)
        {
            tittle.text = LanguageMgr.Instance.GetById(194);
            goldIma.gameObject.SetActive(true);
            des.gameObject.SetActive(false);
            // The amount is fixed when the dialog is shown, so the reward matches the displayed
            // numbers.
            money = GameData.Instance.GetSec();
            reward.text = EasyCode.LongString((long)(money * mulNo));
            noThanks.text = EasyCode.LongString((long)(money * mulNo));
            watch.text = EasyCode.LongString((long)(money * mulYes));
        }

        UIRoot.instance.Open(this);
    }

    void ADSuccess()
    {
        // Only type 0 spawns a ship and counts the big-ship task; every other type takes the gold
        // branch.
        if (type == 0)
        {
            UIRoot.instance.Close(this);
            UIRoot.instance.uiMain.BigShip();
            UIRoot.instance.uiTask.Get(TaskType.bigShip, 1, 0);
            ShipControler.Instance.GenerateShip(true);
            GameSetting.Send("button_ads_ships");
        }
        else
        {
            UIRoot.instance.Close(this);
            UIRoot.instance.uiGetMoney.Tip(0, (long)(money * mulYes));
            GameData.Instance.GetMoney(MoneyType.Gold, (long)(money * mulYes), true);
            GameSetting.Send("button_ads_UAV");
        }
    }

    private void ADFailed(string _typeid, string _code)
    {
    }
}
