/*
 * Turns one ship into gold: a big ship's passenger count comes from the level table by base house
 * 2's level, a normal ship's from GetShips, and the passengers are split over the trading shops,
 * each buyer paying that shop's consume.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShipControler : MonoBehaviour
{
    public static ShipControler Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void GenerateShip(bool big)
    {
        int passengers = big
            ? LevelUp_data.bigship[GameData.Instance.GetBaseHouseLevel(2)]
            : (int)GameData.Instance.GetShips();
        List<int> shops = ShopManager.TradingShops();
        if (shops.Count == 0)
        {
            return;
        }
        long total = 0;
        for (int i = 0; i < shops.Count; i++)
        {
            // Even split with the remainder going to the first shops: 10 passengers over 3 shops
            // gives 4, 3 and 3 buyers.
            int buyers = passengers / shops.Count + (i < passengers % shops.Count ? 1 : 0);
            total += GameData.Instance.GetConsume(shops[i]) * buyers;
        }
        if (total > 0)
        {
            GameData.Instance.GetMoney(MoneyType.Gold, total);
        }
    }
}
