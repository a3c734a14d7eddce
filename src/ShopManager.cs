/*
 * Runs the income timers of shops that are open and staffed. UpdateOpenNewShop builds the list
 * from GameData and, on its first call, sizes one timer per workingStaffs slot. Update adds each
 * frame's time to every listed shop's timer, and each time GetSpeed seconds have passed it passes
 * GetConsume as gold to GetMoney.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopManager : MonoBehaviour
{
    public static ShopManager Instance;
    private List<int> shops = new List<int>();
    private float[] elapsed;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        UpdateOpenNewShop();
    }

    private void Update()
    {
        for (int i = 0; i < shops.Count; i++)
        {
            int id = shops[i];
            elapsed[id] += Time.deltaTime;
            float speed = GameData.Instance.GetSpeed(id);
            if (elapsed[id] < speed)
            {
                continue;
            }
            // Subtracting keeps the overshoot: with speed 2 and 2.5 seconds elapsed, the shop pays
            // once and keeps 0.5. There is at most one payment per frame.
            elapsed[id] -= speed;
            long consume = GameData.Instance.GetConsume(id);
            if (consume > 0)
            {
                GameData.Instance.GetMoney(MoneyType.Gold, consume);
            }
        }
    }

    public void UpdateOpenNewShop()
    {
        List<int> trading = TradingShops();
        if (elapsed == null)
        {
            elapsed = new float[GameData.Instance.workingStaffs.Length];
        }
        for (int i = 0; i < trading.Count; i++)
        {
            if (!shops.Contains(trading[i]))
            {
                // Only shops that are newly trading restart at 0; shops already running keep their
                // time.
                elapsed[trading[i]] = 0;
            }
        }
        shops = trading;
    }

    public static List<int> TradingShops()
    {
        List<int> trading = new List<int>();
        foreach (int id in GameData.Instance.openProgress)
        {
            if (GameData.Instance.workingStaffs[id] != -1)
            {
                trading.Add(id);
            }
        }
        return trading;
    }
}
