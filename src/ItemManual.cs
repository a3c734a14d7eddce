using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 『组合师团队』左方item的抽象类
/// </summary>
public class ItemManual : MonoBehaviour
{
    /// <summary>
    /// Holds only inspector-assigned references and has no behaviour of its own.
    /// </summary>
    public GameObject[] iconNode;//item中需要存放卡片的节点
    public GameObject[] add;//item中需要显示的加号
    public Image[] icons;//item中需要显示的卡片icon
    public Text[] roleNames;//item中需要显示的卡片名称
    public Text addtive;//从左往右数第二个节点的加成数值
}
