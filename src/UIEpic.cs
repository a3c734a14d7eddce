/*
 * Lists the diamond-bought epic upgrades. The first Open builds one row per EpicView_data entry,
 * and every Open refreshes all rows. BtnGet buys a row's next level and reopens the view to redraw
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEpic : UI
{
    public GameObject item;
    public Transform grid;
    public Sprite[] icons;

    public override void Open()
    {
        base.Open();
        // Rows are created only once, and child order matches the data index that UpdateItem
        // relies on.
        if (grid.childCount == 0)
        {
            for (int i = 0; i < EpicView_data.id.Length; i++)
            {
                ItemEpic ep = Instantiate(item).GetComponent<ItemEpic>();
                ep.transform.SetParent(grid);
                ep.transform.localPosition = Vector3.zero;
                ep.transform.localScale = Vector3.one;
                ep.gameObject.SetActive(true);
                ep.index = i;
            }
        }
        for (int i = 0; i < EpicView_data.id.Length; i++)
        {
            UpdateItem(i);
        }
    }
    public void BtnGet(ItemEpic ep)
    {
        // Prices are indexed by the current level, giving the cost of the next one.
        long cost = EpicView_data.diamond[ep.index, GameData.Instance.diamondLevel[ep.index]];
        bool diamondEnough = GameData.Instance.GetMoneyEnough(MoneyType.Diamond, cost);
        if (!diamondEnough)
        {
            UIRoot.instance.uiTip.Tip(69, 0);
            return;
        }
        else
        {
            // The level is saved before the diamonds are taken; passing a negative amount to
            // GetMoney deducts it.
            GameData.Instance.SaveDiamondLevel(ep.index);
            GameData.Instance.GetMoney(MoneyType.Diamond, -cost, true);
            this.Open();
            // Epics 3 and 4 change the water and power supply, so the allocation is recomputed.
            if (ep.index == 3 || ep.index == 4)
            {
                LandResourceMgr.Instance.UpdateAssigned();
            }
        }
    }
    public void UpdateItem(int i)
    {
        ItemEpic ep = grid.GetChild(i).GetComponent<ItemEpic>();
        int level = GameData.Instance.diamondLevel[i];
        ep.level.text = level.ToString();
        ep.icon.sprite = icons[i];
        // For example, level 3 out of a count of 10 fills the bar to 0.3.
        ep.progress.fillAmount = (float)GameData.Instance.diamondLevel[i] / EpicView_data.count[i];
        ep.des0.text = LanguageMgr.Instance.GetById(EpicView_data.name[i]);
        bool isMax = level >= EpicView_data.count[i];
        if (isMax)
        {
            ep.btn.enabled = false;
            ep.btn.GetComponent<Image>().material = MatMgr.Instance.mats[0];
            ep.diamond.text = "Max";
            // At max, level equals the count and has no column of its own, so the last reached
            // level is shown. The '_' is replaced by the property times 100, so 0.15 reads as 15.
            ep.des1.text = LanguageMgr.Instance.GetById(EpicView_data.des[i]).Replace("_", (EpicView_data.property[i,level-1] * 100).ToString());

        }
        else
        {
            ep.btn.enabled = true;
            ep.diamond.text = EasyCode.LongString(EpicView_data.diamond[i, level]);
            ep.des1.text = LanguageMgr.Instance.GetById(EpicView_data.des[i]).Replace("_", (EpicView_data.property[i, level] * 100).ToString());
            bool diamondEnough = GameData.Instance.GetMoneyEnough(MoneyType.Diamond, EpicView_data.diamond[i,level]);
            if (diamondEnough)
            {
                // A null material restores the button's default look; mats[0] marks it as
                // unaffordable.
                ep.btn.GetComponent<Image>().material = null;
            }
            else
            {
                ep.btn.GetComponent<Image>().material = MatMgr.Instance.mats[0];
            }
        }
    }
}
