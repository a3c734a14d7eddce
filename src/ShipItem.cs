/*
 * Widgets for one list entry; the class only holds references.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipItem : MonoBehaviour
{
    public Image levelBG;
    public Text level;
    public Text number;
    public Text desc;
    public Text desc2;
    public Text needMoney;
    public Text roleName;
    public Image icon;
}
