/*
 * Diamond store. Init writes each pack's diamond count and price from StoreView_data. BtnBuy
 * starts a payment through IAP behind a loading overlay. The success callback credits the pack,
 * shows the gain popup and sends analytics events.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShop : UI
{
    public Text[] goldText;
    public Text[] dollerText;
    private int curPay;
    public override void Open()
    {
        base.Open();
        Init();
    }
    private void Init()
    {
        for (int i = 0; i < StoreView_data.money.Length; i++)
        {
            goldText[i].text = StoreView_data.bonusDiamond[i] + "";
            // "f2" fixes the price to two decimals; for example, 4.9 shows "$4.90".
            dollerText[i].text = "$" + StoreView_data.money[i].ToString("f2");
        }
    }
    public void BtnBuy(int index)
    {
        UIRoot.instance.uiLoading.OpenUI();

        // Kept so the payment callback knows which pack was bought; only one purchase at a time is
        // tracked.
        curPay = index;
        string productId = StoreView_data.productId[index];
        IAP.Instance.Pay(productId, BuySuccess, BuyFailed);
    }
    public void BuySuccess()
    {
        UIRoot.instance.uiLoading.CloseUI();

        GameData.Instance.GetMoney(MoneyType.Diamond, StoreView_data.bonusDiamond[curPay]);
        UIRoot.instance.uiGetMoney.Tip(1, StoreView_data.bonusDiamond[curPay]);

        // Indices 0 to 5 each send their own event, and every success also sends
        // "in_app_purchase".
        if (curPay == 0)
        {
            GameSetting.Send("purchase_diamond80");
        }
        else if (curPay == 1)
        {
            GameSetting.Send("purchase_diamond403");
        }
        else if (curPay == 2)
        {
            GameSetting.Send("purchase_diamond807");
        }
        else if (curPay == 3)
        {
            GameSetting.Send("purchase_diamond1535");
        }
        else if (curPay == 4)
        {
            GameSetting.Send("purchase_diamond3959");
        }
        else if (curPay == 5)
        {
            GameSetting.Send("purchase_diamond7676");
        }
        GameSetting.Send("in_app_purchase");
    }

    public void BuyFailed()
    {
        // A failure only hides the overlay; nothing is credited.
        UIRoot.instance.uiLoading.CloseUI();
    }
}
