/*
 * One staff entry: its index and the widgets that show it, with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRole : MonoBehaviour
{
    public int index;
    public Image icon;
    public Text iconName;
    public Text level;
    public Text gold;
    public Text speed;
    public Text waitNum;
    public Text des;
    public Text change;
    public Image btnBgColor;
}
