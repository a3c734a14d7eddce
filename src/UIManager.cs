/*
 * Sells the manager upgrade for 888 diamonds and stores ownership in the "buy_manager" PlayerPrefs
 * flag; the owned state is shown by filling a slider and moving its marker.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIManager : UI
{
    public Image slider;
    public Transform point;
    public Image buy;
    public override void Open()
    {
        base.Open();
        UpdateAlready();
    }
    public void BtnBuy()
    {
        int buy = PlayerPrefs.GetInt("buy_manager", 0);
        // If the manager is already owned, nothing is charged or changed.
        if (buy == 1)
        {
            return;
        }
        if (GameData.Instance.GetMoneyEnough(MoneyType.Diamond, 888))
        {
            GameData.Instance.GetMoney(MoneyType.Diamond, -888);
            PlayerPrefs.SetInt("buy_manager", 1);

            UpdateAlready();

            // The main HUD label and the offline reward panel both read the same flag, so they are
            // refreshed right after it is set.
            UIRoot.instance.uiMain.UpdateManagerUI();
            UIRoot.instance.uiOffline.UpdateUI();
        }
        else
        {
            UIRoot.instance.uiTip.Tip(69, 0);
        }
    }
    private void UpdateAlready()
    {
        int buy = PlayerPrefs.GetInt("buy_manager", 0);
        if (buy == 1)
        {
            Tween.ImageFillAmount(slider, 1, 0.5f);
            // Moves the marker to x equal to half the slider parent's width, in step with the
            // slider filling to 1.
            float xValue = slider.transform.parent.GetComponent<RectTransform>().sizeDelta.x / 2;
            point.DOLocalMoveX(xValue, 0.5f);
            this.buy.material = MatMgr.Instance.mats[0];
        }
    }
}
