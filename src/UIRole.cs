/*
 * Manages the staff roster panel. UpdateItems rebuilds the grid so it holds one row for each role
 * whose rolesWorkIn entry is -1, meaning the role is not assigned to a building. It fills the rows
 * from GameData's parallel role lists and shows the role working in buildingId on the top card.
 * BtnDelete toggles between two modes: in assign mode a row's button places that role in
 * buildingId, and in dismiss mode it opens the sell dialog. BtnLuckyRole spends gold on a random
 * new role, and each change that reaches UpdateItems resyncs the grid with the data.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using DG.Tweening;


public class UIRole : UI
{
    public ItemRole item;
    public ItemRole curWorking;
    public Text progress;
    public Text recruit;
    public Sprite[] icons;
    public Transform grid;
    public DOTweenAnimation deleteIma;
    public EasyAutoGridNormal auto;
    /// <summary>
    /// Gold cost of one recruit, refreshed by every UpdateItems from the level of base building 2.
    /// </summary>
    private long recruitPrice;
    /// <summary>
    /// True for assign mode and false for dismiss mode; only OpenBy and BtnDelete change it.
    /// </summary>
    private bool isRecruit;
    /// <summary>
    /// Building whose worker is shown in curWorking and replaced by BtnRecruit; only OpenBy sets
    /// it.
    /// </summary>
    private int buildingId;
    public override void Open()
    {
        base.Open();
        UpdateItems();
    }
    public void OpenBy(int _buildingId)
    {
        isRecruit = true;
        buildingId = _buildingId;
        UpdateItems();
        UIRoot.instance.Open(this);
    }
    public void CloseUI()
    {
        // Closing returns to the level-up panel, which is opened before this panel closes.
        UIRoot.instance.uiLevelUp.Open();
        UIRoot.instance.Close(this);
    }
    public void UpdateItems()
    {
        recruitPrice = LevelUp_data.staffGlod[GameData.Instance.baseBuildingLevel[2]];
        recruit.text = EasyCode.LongString(recruitPrice);

        var rolesId = GameData.Instance.rolesId;
        var rolesWorkIn = GameData.Instance.rolesWorkIn;
        progress.text = "(" + rolesId.Count + "/" + GameData.Instance.GetPackCapacity() + ")";


        // Only roles with a rolesWorkIn value of -1 get a row; for example, rolesWorkIn {-1, 2,
        // -1} yields 2 rows.
        int count = 0;
        for (int i = 0; i < rolesWorkIn.Count; i++)
        {
            if (rolesWorkIn[i] == -1)
            {
                count++;
            }
        }
        while (grid.childCount > count)
        {
            // DestroyImmediate detaches the child at once, so childCount drops and the while loop
            // ends; a deferred Destroy would leave the count unchanged and the loop would never
            // exit.
            DestroyImmediate(grid.GetChild(0).gameObject);
        }
        for (int i = grid.childCount; i < count; i++)
        {
            GameObject itemg = Instantiate(item.gameObject);
            itemg.transform.SetParent(grid);
            itemg.transform.localScale = Vector3.one;
            itemg.transform.localPosition = Vector3.zero;
        }

        // The layout is reinitialized after the child count changes.
        auto.Init();
        int index = -1;
        for (int i = 0; i < rolesWorkIn.Count; i++)
        {
            if (rolesWorkIn[i] != -1)
            {
                continue;
            }
            // index counts listed rows only, while item.index keeps the role's position i in the
            // GameData lists, which BtnRecruit and the sell dialog use.
            index++;
            ItemRole item = grid.GetChild(index).GetComponent<ItemRole>();
            item.index = i;
            int roleId = rolesId[i];
            item.icon.sprite = icons[roleId];
            item.iconName.text = LanguageMgr.Instance.GetById(Role_data.name[roleId]);
            // Stored levels are 0-based, and the label shows them starting from 1.
            item.level.text = (GameData.Instance.rolesLevel[i] + 1) + "";
            item.gold.text = LanguageMgr.Instance.GetById(71) + "：X" + GameData.Instance.rolesSpend[i];
            item.speed.text = LanguageMgr.Instance.GetById(72) + "：X" + GameData.Instance.rolesCountDown[i];
            item.waitNum.text = LanguageMgr.Instance.GetById(73) + "：X" + GameData.Instance.rolesLine[i];
            item.des.gameObject.SetActive(rolesWorkIn[i] >= 0);
            if (rolesWorkIn[i] >= 0)
            {
                item.des.text = LanguageMgr.Instance.GetById(74).Replace("_", LanguageMgr.Instance.GetById(Shop_data.name[rolesWorkIn[i]]));
            }

            if (isRecruit)
            {
                item.change.text = LanguageMgr.Instance.GetById(75);
                item.btnBgColor.color = Color.white;
            }
            else
            {
                item.change.text = LanguageMgr.Instance.GetById(76);
                item.btnBgColor.color = Color.red;
            }

        }
        // -1 means no role works in this building, so the current-worker card is hidden.
        int curRoleId = GameData.Instance.GetRoleIdInHouse(buildingId);
        if (curRoleId == -1)
        {
            curWorking.gameObject.SetActive(false);
        }
        else
        {
            curWorking.gameObject.SetActive(true);
            // workingStaffs maps a building id to the index of the role working there.
            int workingIndex = GameData.Instance.workingStaffs[buildingId];
            curWorking.index = workingIndex;
            int id = GameData.Instance.rolesId[workingIndex];
            curWorking.iconName.text = LanguageMgr.Instance.GetById(Role_data.name[id]);
            curWorking.level.text = (GameData.Instance.rolesLevel[workingIndex] + 1) + "";
            curWorking.icon.sprite = UIRoot.instance.uiRole.icons[id];
            curWorking.gold.text = LanguageMgr.Instance.GetById(71) + "：X" + GameData.Instance.rolesSpend[workingIndex];
            curWorking.speed.text = LanguageMgr.Instance.GetById(72) + "：X" + GameData.Instance.rolesCountDown[workingIndex];
            curWorking.waitNum.text = LanguageMgr.Instance.GetById(73) + "：X" + GameData.Instance.rolesLine[workingIndex];
            curWorking.des.text = LanguageMgr.Instance.GetById(74).Replace("_", LanguageMgr.Instance.GetById(Shop_data.name[buildingId]));
        }
        UpdateCanDelete();
    }
    public void BtnLuckyRole()
    {
        bool is_enough = GameData.Instance.GetMoneyEnough(MoneyType.Gold, recruitPrice);

        if (!is_enough)
        {
            UIRoot.instance.uiTip.Tip(69, 0);
            return;
        }
        else if (GameData.Instance.rolesId.Count >= GameData.Instance.GetPackCapacity())
        {
            UIRoot.instance.uiTip.Tip(70, 0);
        }
        else
        {
            int level = GameData.Instance.baseBuildingLevel[2];
            float roleRate = House_data.value[2, level];
            // Random.Range with int bounds excludes the upper bound, so a table value of 5 gives
            // role ids 0 to 4.
            int roleId = Random.Range(0, (int)roleRate);
            GameData.Instance.GetRole(roleId, true);
            UIRoot.instance.uiTask.Get(TaskType.staff, 1);
            GameData.Instance.GetMoney(MoneyType.Gold, -recruitPrice);
            UpdateItems();
        }
    }
    public void BtnRecruit(ItemRole _item)
    {
        int id = _item.index;
        int workId = GameData.Instance.rolesWorkIn[id];
        int curRoleId = GameData.Instance.workingStaffs[buildingId];
        if (isRecruit)
        {
            // An idle role replaces the building's current worker, which is marked idle first so
            // it returns to the list.
            if (workId == -1)
            {
                if (curRoleId == -1)
                {

                }
                else
                {
                    GameData.Instance.rolesWorkIn[curRoleId] = -1;
                }
                GameData.Instance.RoleWorkIn(id, buildingId);
                Tween.TweenBoard(curWorking.transform, 0);
                UpdateItems();
            }
            else
            {
                // A role that already works elsewhere swaps places: it takes this building and the
                // current worker takes its old building. UpdateItems is not called on this path.
                GameData.Instance.rolesWorkIn[id] = buildingId;
                GameData.Instance.workingStaffs[buildingId] = id;
                GameData.Instance.rolesWorkIn[curRoleId] = workId;
                GameData.Instance.workingStaffs[workId] = curRoleId;
            }
        }
        else
        {
            // Only idle roles can be sold; a working role shows tip 68 instead.
            if (workId == -1)
            {
                UIRoot.instance.uiSellStaff.Tip(id);
            }
            else
            {
                UIRoot.instance.uiTip.Tip(68, 0);
            }
        }


        // ShopManager.Instance may be absent, so the shop refresh is guarded; the role data is
        // saved on every path.
        if (ShopManager.Instance)
        {
            ShopManager.Instance.UpdateOpenNewShop();
        }
        GameData.Instance.SaveRole();
    }
    public void BtnDelete()
    {
        isRecruit = !isRecruit;
        UpdateItems();
    }
    public void GuideRecruit()
    {
        // Acts as if the first listed row's button had been pressed, so the grid must hold at
        // least one row.
        ItemRole item = grid.GetChild(0).GetComponent<ItemRole>();
        BtnRecruit(item);
    }
    private void UpdateCanDelete()
    {
        // The delete icon animates while at least one row exists; otherwise it stops and its
        // rotation is reset to zero.
        bool canDelete = grid.childCount > 0;
        if (canDelete)
        {
            deleteIma.DOPlay();
        }
        else
        {
            deleteIma.DOPause();
            deleteIma.transform.eulerAngles = Vector3.zero;
        }
    }
}
