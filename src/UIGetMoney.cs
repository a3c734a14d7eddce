using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a reward popup and closes it again after a delay of 2, passed to EasyCode.DelayInvoke.
/// </summary>
public class UIGetMoney : UI
{
    public GameObject[] effects;
    public Text number;

    public void Tip(int type, long money)
    {
        for (int i = 0; i < effects.Length; i++)
        {
            // Only the effect whose index equals type is active; a type outside the array shows no
            // effect.
            effects[i].gameObject.SetActive(i == type);
        }

        number.text = EasyCode.LongString(money);

        UIRoot.instance.Open(this);
        StartCoroutine(EasyCode.DelayInvoke(() =>
        {
            UIRoot.instance.Close(this);
        }, 2));
    }
}
