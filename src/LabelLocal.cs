/*
 * Each time the object is enabled, sets its Text component to LanguageMgr's string for languageId;
 * any exception is caught and logged with the parent's name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 所有Text的根据id替换文本的通用方法
/// </summary>
public class LabelLocal : MonoBehaviour
{
    public int languageId;//文本所在的表格中的id
    private void OnEnable()
    {
        var label = GetComponent<Text>();
        if (label != null)
        {
            try {
                    label.text = LanguageMgr.Instance.GetById(languageId);
                }
            catch{
                    Debug.Log("错误：" + label.transform.parent.gameObject.name + " id " + languageId);
            }
        }
    }
}
