/*
 * Confirmation dialog for opening a building. Tip sets the title and shows one of two buttons. A
 * building with an open price of 0 unlocks by the previous building's level, and any other
 * building costs gold. Each button is disabled and given mats[0] when its condition fails. Sure
 * charges the price, opens the building and refreshes land, tasks, the income text and resource
 * assignment; GuideSure does the same for the tutorial without requiring the player to afford it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UISureTip : UI
{
    public long money;
    public Text tittle;
    public Text ifText;
    public int buildingId;
    public GameObject btnNoMoney;
    public GameObject btnMoney;
    public override void Open()
    {
        base.Open();
    }
    public void Tip(int _buildingId)
    {
        // The panel is opened first, and its fields are filled later in the same call.
        UIRoot.instance.Open(this);
        buildingId = _buildingId;
        tittle.text = LanguageMgr.Instance.GetById(Shop_data.name[buildingId]);
        // Every third building id (0, 3, 6 and so on) uses text 220 as its title instead of its
        // own name.
        if (buildingId % 3 == 0)
        {
            tittle.text = LanguageMgr.Instance.GetById(220);
        }
        money = Shop_data.openMoney[buildingId];
        btnNoMoney.SetActive(money == 0);
        btnMoney.SetActive(money > 0);
        string[] words = LanguageMgr.Instance.GetById(212).Split('_');
        if (money == 0)
        {
            int needLevel = Shop_data.nextSohpLevel[buildingId];
            // Levels are stored 0-based, so a needed level of 5 requires a stored level of 4 on
            // building buildingId - 1.
            bool is_enough = GameData.Instance.levels[buildingId - 1] >= (needLevel - 1);
            btnNoMoney.GetComponent<Image>().material = is_enough ? null : MatMgr.Instance.mats[0];
            btnNoMoney.GetComponent<Button>().enabled = is_enough;
            // Text 212 is split on '_' into two parts: the first comes before the red name of the
            // previous building, and the second comes before the needed level.
            ifText.text = words[0] + "<color=red>" + LanguageMgr.Instance.GetById(Shop_data.name[buildingId - 1]) + "</color>" + words[1] + needLevel;
        }
        else
        {
            Text text = btnMoney.transform.GetChild(0).GetComponent<Text>();
            text.text = EasyCode.LongString(money);

            bool is_enough = GameData.Instance.GetMoneyEnough(MoneyType.Gold, money);
            btnMoney.GetComponent<Image>().material = is_enough ? null : MatMgr.Instance.mats[0];
            btnMoney.GetComponent<Button>().enabled = is_enough;
            ifText.text = string.Empty;
        }
    }
    public void Sure()
    {
        // Affordability is checked again here, since gold may have changed after Tip.
        bool is_enough = GameData.Instance.GetMoneyEnough(MoneyType.Gold, money);

        if (is_enough)
        {
            GameData.Instance.OpenBuilding(buildingId);
            LandMgr.instance.UpdateBuildActive(buildingId);
            UIRoot.instance.uiTask.Get(TaskType.openBuilding, buildingId);
            UIRoot.instance.Close(this);
            UIRoot.instance.uiMain.UpdateSec();
            // The price is deducted after the building is opened and the income text is refreshed.
            GameData.Instance.GetMoney(MoneyType.Gold, -money);
            LandResourceMgr.Instance.UpdateAssigned();
        }
        else
        {
            UIRoot.instance.uiTip.Tip(69, 0);
        }
    }
    public void GuideSure()
    {
        // When gold is short, the price is credited first, so the tutorial always opens the
        // building and the deduction below takes that credit back.
        if (!GameData.Instance.GetMoneyEnough(MoneyType.Gold, money))
        {
            GameData.Instance.GetMoney(MoneyType.Gold, money);
        }

        GameData.Instance.OpenBuilding(buildingId);
        LandMgr.instance.UpdateBuildActive(buildingId);
        UIRoot.instance.uiTask.Get(TaskType.openBuilding, buildingId);
        UIRoot.instance.Close(this);
        UIRoot.instance.uiMain.UpdateSec();
        GameData.Instance.GetMoney(MoneyType.Gold, -money);
        LandResourceMgr.Instance.UpdateAssigned();
    }
}
