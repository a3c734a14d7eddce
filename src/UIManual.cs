/*
 * Shows the role collection book. Each manual entry gets one row that lists the roles in its set,
 * dims the roles the player does not own and shows that set's bonus; the overall bonus rate
 * appears below the rows. Rows are created on the first Open and reused on later opens.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UIManual : UI
{
    public Transform grid;
    public ItemManual itemPrefab;
    public Text addtive;
    public override void Open()
    {
        if (grid.childCount == 0)
        {
            for (int i = 0; i < RoleManualview_data.id.Length; i++)
            {
                GameObject g = Instantiate(itemPrefab.gameObject);
                g.transform.SetParent(grid);
                g.SetActive(true);
                g.transform.localScale = Vector3.one;
                g.transform.localPosition = Vector3.zero;
                // The grid layout is initialized only after the last row exists, so it works on
                // the full list.
                if (i == RoleManualview_data.id.Length - 1)
                {
                    grid.parent.GetComponent<EasyAutoGridNormal>().Init();
                }
            }
        }
        for (int i = 0; i < grid.childCount; i++)
        {
            ItemManual item = grid.GetChild(i).GetComponent<ItemManual>();
            for (int j = 0; j < item.icons.Length; j++)
            {
                // Only the first length[i] icon slots are shown, and each connector before slot j
                // follows that slot; a set of 3 shows slots 0 to 2 and two connectors.
                item.iconNode[j].SetActive(j < RoleManualview_data.length[i]);
                if (j > 0)
                {
                    item.add[j - 1].SetActive(j < RoleManualview_data.length[i]);
                }

                // Group ids are 1-based, so 1 maps to role index 0; every column is read here,
                // whether its slot is shown or hidden.
                int roldId = RoleManualview_data.group[i, j] - 1;
                item.icons[j].sprite = UIRoot.instance.uiRole.icons[roldId];
                item.icons[j].SetNativeSize();
                item.roleNames[j].text = LanguageMgr.Instance.GetById(Role_data.name[roldId]);
                // mats[0] marks roles that are missing from the player's owned list.
                item.icons[j].material = GameData.Instance.rolesId.Contains(roldId) ? null : MatMgr.Instance.mats[0];
            }
            item.addtive.text = LanguageMgr.Instance.GetById(87).Replace("_", RoleManualview_data.bonusValue[i].ToString());
            if (GameData.Instance.Check(i))
            {
            }
        }
        // The "_" in text 87 is replaced by the rate as a percentage; for example, a rate of 0.5
        // shows 50.
        addtive.text = LanguageMgr.Instance.GetById(87).Replace("_", (GameData.Instance.rate * 100).ToString());
        grid.parent.GetComponent<EasyAutoGridNormal>().MoveToTop();
    }
    private bool Check(int index)
    {
        for (int i = 0; i < RoleManualview_data.group.GetLength(0); i++)
        {
            int roldId = RoleManualview_data.group[index, i] - 1;
            if (!GameData.Instance.rolesId.Contains(roldId))
            {
                return false;
            }
        }
        return true;
    }
}
