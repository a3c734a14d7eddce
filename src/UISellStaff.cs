/*
 * Confirmation dialog for dismissing a staff member. Tip loads the role's card and sale price and
 * opens the panel. The player then takes half the price directly or the full price after a
 * rewarded ad. Both paths remove the role and rebuild the roster, since role indices shift after a
 * removal.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISellStaff : UI
{
    public ItemRole item;
    public Text sellGold;
    private int price;
    private int roleIndex;

    public void Tip(int _roleIndex)
    {
        roleIndex = _roleIndex;
        int id = GameData.Instance.rolesId[roleIndex];
        // The price is looked up by the role's id, not by its level.
        price = LevelUp_data.staffGlod[id];

        sellGold.text = price + "";
        item.iconName.text = LanguageMgr.Instance.GetById(Role_data.name[id]);
        item.level.text = (GameData.Instance.rolesLevel[roleIndex] + 1) + "";
        item.icon.sprite = UIRoot.instance.uiRole.icons[id];
        item.gold.text = LanguageMgr.Instance.GetById(71) + "：X" + Role_data.spend[id];
        item.speed.text = LanguageMgr.Instance.GetById(72) + "：X" + Role_data.countDown[id];
        item.waitNum.text = LanguageMgr.Instance.GetById(73) + "：X" + Role_data.line[id];
        UIRoot.instance.Open(this);
    }
    public void SellHalf()
    {
        // The price is halved as a float and truncated; for example, 75 gives 37.
        GameData.Instance.GetMoney(MoneyType.Gold, (long)(price / 2f));
        GameData.Instance.RemoveRole(roleIndex);
        UIRoot.instance.Close(this);
        UIRoot.instance.uiRole.UpdateItems();
    }
    public void Sell()
    {
        ADMgr.Instance.ShowReward(ADSuccess, null, "Reward");
    }
    private void ADSuccess()
    {
        GameData.Instance.GetMoney(MoneyType.Gold, price);
        GameData.Instance.RemoveRole(roleIndex);
        UIRoot.instance.Close(this);
        UIRoot.instance.uiRole.UpdateItems();
        GameSetting.Send("button_ads_fire");
    }
    private void ADFailed(string a,string b)
    {
    }
}
