/*
 * Holds the widgets of one epic upgrade row, plus the row's index into the EpicView_data tables.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemEpic : MonoBehaviour
{
    public Text level;
    public Image icon;
    public Image progress;
    public Text des0;
    public Text des1;
    public Button btn;
    public Text diamond;
    public int index;
}
