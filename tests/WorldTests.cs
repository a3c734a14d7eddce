/*
 * Each test starts fresh with the tutorial marked seen, drives the world through tap, click and
 * wait commands, and checks panel text, money, PlayerPrefs and whether scene objects are active.
 * Screen taps reach world objects: 0 0 is shop 0, 100 100 shop 1's sign, 300 100 shop 3's area
 * sign, 0 200, 200 200 and 400 200 base buildings, and 0 400 the drone. Click repeats a panel
 * method, and CloseAll clears panels between steps so a tap reaches the world.
 */
using System;
using UnityEngine;
using Xunit;

// Main HUD, taps on the world, shop and base building panels, water and power, world markers.
// The tutorial is taken as seen before, so that its panel stays closed.
public class WorldTests : Play
{
    /// <summary>
    /// Panel paths; Tip is the pop-up text that refusals set.
    /// </summary>
    const string Shop = "UIRoot/uiLevelUp", House = "UIRoot/uiHouse", Tip = "UIRoot/uiTip/text";

    public WorldTests() : base(() => PlayerPrefs.SetInt("GuideIndex_0", 1)) { }

    /// <summary>
    /// Closes panels straight through UIRoot, with no frame afterwards.
    /// </summary>
    static void CloseAll() => UIRoot.instance.CloseAll();

    /// <summary>
    /// Sends one click command per repeat, each followed by a frame.
    /// </summary>
    static void Click(string panel, string method, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            Do("click " + panel + " " + method);
        }
    }

    [Fact]
    public void MainHudShowsMoneyIncomeManagerAndOpensPanels()
    {
        Give(1500, 900);
        Do("wait 2");
        // 1500 gold is shown as 1.5K.
        Assert.Equal("1.5K", Text("UIRoot/uiMain/resources/0"));
        Assert.Equal("900", Text("UIRoot/uiMain/resources/1"));
        // Income per minute: 108 at start, 168 after hiring the manager and one shop 0 level-up.
        Assert.Equal("108/min", Text("UIRoot/uiMain/sec"));
        Assert.Equal("Manager: not hired", Text("UIRoot/uiMain/managerOpen"));
        Click("UIRoot/uiMain", "BtnManager");
        Click("UIRoot/uiManager", "BtnBuy");
        Assert.Equal("Manager: hired", Text("UIRoot/uiMain/managerOpen"));
        CloseAll();
        Do("tap 0 0");
        Click(Shop, "BtnLevelUp");
        Assert.Equal("168/min", Text("UIRoot/uiMain/sec"));
        // Paired arrays of each HUD button and the panel it must open; the ship button sits under
        // bigShip.
        string[] buttons = { "Role", "Setting", "Store", "Lucky", "Manager", "Ship", "House" };
        string[] panels = { "uiRole", "uiSetting", "uiShop", "uiLucky", "uiManager", "uiBigShipTip", "uiHouse" };
        for (int i = 0; i < buttons.Length; i++)
        {
            // Clears panels first so only the one under test can be open.
            CloseAll();
            Click(buttons[i] == "Ship" ? "UIRoot/uiMain/bigShip" : "UIRoot/uiMain", "Btn" + buttons[i]);
            Assert.True(Open("UIRoot/" + panels[i]), panels[i]);
        }
    }

    [Fact]
    public void BigShipButtonHidesForSixtySecondsWithoutRestarting()
    {
        Click("UIRoot/uiMain/bigShip", "BtnShip");
        Assert.Equal("Big ship!", Text("UIRoot/uiBigShipTip/tittle"));
        // Cancelling the tip hides the ship button for 60 s.
        Click("UIRoot/uiBigShipTip", "BtnCancle");
        Do("wait 30");
        Assert.False(Open("UIRoot/uiMain/bigShip"));
        // Calling BigShip at 30 s must not restart the timer: still hidden at 59 s, clicking it
        // throws, shown again at 61 s.
        Click("UIRoot/uiMain", "BigShip");
        Do("wait 29");
        Assert.False(Open("UIRoot/uiMain/bigShip"));
        Assert.Throws<Exception>(() => Click("UIRoot/uiMain/bigShip", "BtnShip"));
        Do("wait 2");
        Assert.True(Open("UIRoot/uiMain/bigShip"));
    }

    [Fact]
    public void TapsOnShopHouseSignLockAndDroneOpenTheirPanels()
    {
        Do("tap 0 0");
        Assert.Equal("Snack Bar", Text(Shop + "/tittle"));
        CloseAll();
        Do("tap 200 200");
        Assert.True(Open(House));
        Assert.Equal("Dock", Text(House + "/tittle"));
        CloseAll();
        Do("tap 300 100");
        Assert.True(Open("UIRoot/uiSureTip"));
        Assert.Equal("New area", Text("UIRoot/uiSureTip/tittle"));
        CloseAll();
        Do("tap 100 100");
        Assert.Equal("Needs <color=red>Snack Bar</color> at level 3", Text(Tip));
        CloseAll();
        GameObject drone = Scenes.Find("Drone");
        // Tapping the drone hides it and opens the tip with its title; it is back within 61 s.
        Do("tap 0 400");
        Assert.False(drone.activeSelf);
        Assert.Equal("Drone delivery", Text("UIRoot/uiBigShipTip/tittle"));
        Do("wait 61");
        Assert.True(drone.activeSelf);
    }

    [Fact]
    public void DragsAndTapsUnderAnOpenPanelAreIgnored()
    {
        // A press at -24,-24 released at 24,24 is a drag, not a tap on shop 0.
        Host.SetMouse(-24, -24, true);
        Host.Frame();
        Host.SetMouse(24, 24, false);
        Do("wait 0.1");
        Assert.False(Open(Shop));
        Click("UIRoot/uiMain", "BtnSetting");
        // With the settings panel open, taps on shop 0, a building and the drone are ignored.
        Do("tap 0 0", "tap 0 200", "tap 0 400");
        Assert.False(Open(Shop));
        Assert.False(Open(House));
        Assert.False(Open("UIRoot/uiBigShipTip"));
    }

    [Fact]
    public void ShopPanelLevelsUpShowsSupplyAndStaffAndOpensTheNextShop()
    {
        Give(10000);
        Do("tap 0 0");
        Click(Shop, "BtnLevelUp");
        // The first shop 0 level-up costs 100 and the next shows 180; the panel shows the stored
        // level plus one.
        Assert.Equal(9900, Gold);
        Assert.Equal(1, PlayerPrefs.GetInt("levels_0"));
        Assert.Equal("2", Text(Shop + "/items/0/level"));
        Assert.Equal("180", Text(Shop + "/items/0/needMoney"));
        // Water and power read supplied over needed.
        Assert.Equal("2/2", Text(Shop + "/waterText"));
        Assert.Equal("3/3", Text(Shop + "/powerText"));
        Assert.Equal("Sailor", Text(Shop + "/node/1/roleName"));
        Assert.True(Open(Shop + "/node"));
        Assert.Equal("Unlocks at level 3", Text(Shop + "/next/nextNeed"));
        // OpenNext is refused until shop 0 shows level 3, which takes a second level-up.
        Click(Shop + "/next", "OpenNext");
        Assert.Equal("Level not reached", Text(Tip));
        Assert.Equal("0_", PlayerPrefs.GetString("openProgress"));
        Click(Shop, "BtnLevelUp");
        Click(Shop + "/next", "OpenNext");
        Assert.Equal("0_1_", PlayerPrefs.GetString("openProgress"));
        Assert.False(Open(Shop + "/next"));
        // Once shop 1 is open the next block hides, and clicking it throws with this message.
        Assert.Equal(Shop + "/next is not shown", Assert.Throws<Exception>(() => Click(Shop + "/next", "OpenNext")).Message);
        Click(Shop, "BtnRight");
        Assert.Equal("Coffee Shop", Text(Shop + "/tittle"));
        // Shop 1 has no staff yet, so the add slot shows and the name is hidden.
        Assert.True(Open(Shop + "/add"));
        Assert.False(Open(Shop + "/node/1/roleName"));
        Assert.Equal("2/2", Text(Shop + "/waterText"));
        Assert.Equal("2/2", Text(Shop + "/powerText"));
        // With two open shops, BtnRight from shop 1 wraps back to shop 0.
        Click(Shop, "BtnRight");
        Assert.Equal("Snack Bar", Text(Shop + "/tittle"));
        Click(Shop, "BtnLeft");
        Assert.Equal("Coffee Shop", Text(Shop + "/tittle"));
    }

    [Fact]
    public void HousePanelLevelsUpAndTurnsThroughTheBuildings()
    {
        Give(300);
        Do("tap 0 200");
        Assert.Equal("Ticket Office", Text(House + "/tittle"));
        // Level 1 serves 5 customers and each level adds 5; the first level-up costs 300, spending
        // all the gold.
        Assert.Equal("Customers: 5", Text(House + "/item/number"));
        Assert.Equal("Next level: +5 customers", Text(House + "/item/desc"));
        Assert.Equal("300", Text(House + "/item/needMoney"));
        Click(House, "BtnLevelUp");
        Assert.Equal(0, Gold);
        Assert.Equal(1, PlayerPrefs.GetInt("baseHouseLevel_0"));
        Assert.Equal("2", Text(House + "/item/level"));
        Assert.Equal("Customers: 10", Text(House + "/item/number"));
        // BtnLeft from this first building reaches Power Station, and two BtnRight steps from
        // there reach Shipyard.
        Click(House, "BtnLeft");
        Assert.Equal("Power Station", Text(House + "/tittle"));
        Click(House, "BtnRight", 2);
        Assert.Equal("Shipyard", Text(House + "/tittle"));
    }

    [Fact]
    public void NotEnoughGoldShowsTipAndChangesNothing()
    {
        // 99 is one short of shop 0's 100 level-up.
        Give(99);
        Do("tap 0 0");
        Click(Shop, "BtnLevelUp");
        Assert.Equal("Not enough!", Text(Tip));
        Assert.Equal("1", Text(Shop + "/items/0/level"));
        CloseAll();
        // Building 4's level-up is refused too; labels, gold and stored levels stay unchanged.
        Do("tap 400 200");
        Click(House, "BtnLevelUp");
        Assert.Equal("Not enough!", Text(Tip));
        Assert.Equal("1", Text(House + "/item/level"));
        Assert.Equal(99, Gold);
        Assert.Equal(0, PlayerPrefs.GetInt("levels_0"));
        Assert.Equal(0, PlayerPrefs.GetInt("baseHouseLevel_4"));
    }

    [Fact]
    public void ShopAndHouseLevelUpsStopAtTheirMaxLevels()
    {
        // Enough gold that no level-up fails for money.
        Give(100_000_000_000);
        Do("tap 0 0");
        // Nine level-ups bring shop 0 to its stored cap of 9; a tenth changes neither gold nor
        // level.
        Click(Shop, "BtnLevelUp", 9);
        long gold = Gold;
        Click(Shop, "BtnLevelUp");
        Assert.Equal(gold, Gold);
        Assert.Equal(9, PlayerPrefs.GetInt("levels_0"));
        Assert.Equal("Max", Text(Shop + "/items/0/needMoney"));
        // At max the shop's arrow marker is hidden.
        Assert.False(Open("LandMgr/arrowListShop/0"));
        CloseAll();
        Do("tap 0 200");
        // Stored level caps of buildings 0 to 4, visited in order with BtnRight.
        int[] caps = { 9, 12, 41, 41, 41 };
        for (int b = 0; b < caps.Length; b++)
        {
            Click(House, "BtnLevelUp", caps[b]);
            gold = Gold;
            Click(House, "BtnLevelUp");
            Assert.Equal(gold, Gold);
            Assert.Equal(caps[b], PlayerPrefs.GetInt("baseHouseLevel_" + b));
            Assert.Equal("Max", Text(House + "/item/needMoney"));
            Assert.False(Open("LandMgr/arrowListHouse/" + b));
            Click(House, "BtnRight");
        }
    }

    [Fact]
    public void WaterAndPowerGoToShopsInOrderAndTheShortShopEarnsLess()
    {
        // Shop 0 gets a staff and level 9, then shop 1 is opened and raised five times.
        Give(1_000_000);
        Do("tap 0 0");
        Click(Shop, "BtnSetRole");
        Click("UIRoot/uiRole", "BtnLuckyRole");
        Click("UIRoot/uiRole", "CloseUI");
        Click(Shop, "BtnLevelUp", 9);
        Click(Shop + "/next", "OpenNext");
        Click(Shop, "BtnRight");
        Click(Shop, "BtnLevelUp", 5);
        // Shop 1 gets all 4 water but only 3 of its 5 power while shop 0 is fully supplied with 6
        // and 7; only the power shortfall cuts income and shows the warning.
        Assert.Equal("4/4", Text(Shop + "/waterText"));
        Assert.Equal("3/5", Text(Shop + "/powerText"));
        Assert.Equal("Income -0%", Text(Shop + "/lessWater"));
        Assert.NotEqual("Income -0%", Text(Shop + "/lessPower"));
        Assert.True(Open(Shop + "/warningPower"));
        Click(Shop, "BtnLeft");
        Assert.Equal("6/6", Text(Shop + "/waterText"));
        Assert.Equal("7/7", Text(Shop + "/powerText"));
        // Shop 1's reduced income before building 4 is levelled.
        long shortIncome = GameData.Instance.GetConsume(1);
        CloseAll();
        Do("tap 400 200");
        Click(House, "BtnLevelUp");
        // Levelling building 4 raises shop 1's income.
        Assert.True(GameData.Instance.GetConsume(1) > shortIncome);
    }

    [Fact]
    public void WorldMarkersFollowMoneyAndLevels()
    {
        // Shop 3's area-sign animator and shop 1's lock object.
        Animator signAnim = Scenes.Find("LandMgr/woodsOpen/wood3/3").GetComponent<Animator>();
        GameObject lock1 = LandMgr.instance.lockObjList[1];
        // With no gold: no arrows, a still sign, shop 1 locked, and only some woods and trees
        // shown.
        Assert.False(Open("LandMgr/arrowListShop/0"));
        Assert.False(Open("LandMgr/arrowListHouse/3"));
        Assert.False(signAnim.enabled);
        Assert.True(lock1.activeSelf);
        Assert.False(Open("LandMgr/woodsOpen/wood1"));
        Assert.True(Open("LandMgr/woodsOpen/wood3"));
        Assert.False(Open("LandMgr/Trees/1"));
        Assert.True(Open("LandMgr/Trees/2"));
        Give(5000);
        // A short wait lets markers follow the new gold: shop 0 and building 3 get arrows and the
        // sign animates, while locked shop 1 gets no arrow.
        Do("wait 0.1");
        Assert.True(Open("LandMgr/arrowListShop/0"));
        Assert.False(Open("LandMgr/arrowListShop/1"));
        Assert.True(Open("LandMgr/arrowListHouse/3"));
        Assert.True(signAnim.enabled);
        Do("tap 0 0");
        // Two level-ups bring shop 0 to level 3, which clears shop 1's lock and shows wood1.
        Click(Shop, "BtnLevelUp", 2);
        Assert.False(lock1.activeSelf);
        Assert.True(Open("LandMgr/woodsOpen/wood1"));
    }
}
