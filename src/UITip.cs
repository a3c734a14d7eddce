/*
 * Opens a tip through UIRoot with the message and the warning sprite at index type, then queues
 * its close with EasyCode.DelayInvoke and 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITip : UI
{
    public Text text;
    public Image icon;
    public Sprite[] warnningSpr;

    public void Tip(int id, int type = 0)
    {
        Show(LanguageMgr.Instance.GetById(id), type);
    }

    public void Tip(string message)
    {
        Show(message, 0);
    }

    private void Show(string message, int type)
    {
        text.text = message;
        icon.sprite = warnningSpr[type];
        UIRoot.instance.Open(this);
        // Drops any pending close, so each new tip waits the full delay.
        StopAllCoroutines();
        StartCoroutine(EasyCode.DelayInvoke(() => UIRoot.instance.Close(this), 2));
    }
}
