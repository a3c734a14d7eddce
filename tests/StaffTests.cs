/*
 * Exercises the staff panel, area and shop unlocking, the lucky wheel, offline earnings, the
 * manager, diamond skills and team combos. Tests drive the game through click, tap and wait
 * commands and read results from panel text, money and PlayerPrefs. Random.InitState seeds Unity's
 * generator before recruits and spins so the drawn staff and prizes repeat each run. ComeBack
 * restarts the game on prefs that put the last quit a given number of seconds back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Random = UnityEngine.Random;

public class StaffTests : Play
{
    /// <summary>
    /// Panel path prefixes; each ends in a slash so a child name can be appended.
    /// </summary>
    const string Role = "UIRoot/uiRole/", Sure = "UIRoot/uiSureTip/", Off = "UIRoot/uiOffline/", Epic = "UIRoot/uiEpic/grid/", Manual = "UIRoot/uiManual/";

    /// <summary>
    /// Text of the pop-up that refusals put up.
    /// </summary>
    static string Tip => Text("UIRoot/uiTip/text");

    /// <summary>
    /// Reads the Button component's enabled flag, which can be off while the object is still shown.
    /// </summary>
    static bool Enabled(string path) => Scenes.Find(path).GetComponent<Button>().enabled;

    /// <summary>
    /// Closes the tutorial page, taps shop 0 and opens its staff panel, so later recruits are made
    /// for shop 0.
    /// </summary>
    static void StaffOfShop0()
    {
        SkipGuide();
        Do("tap 0 0", "click UIRoot/uiLevelUp BtnSetRole");
    }

    // A player back after `seconds` away, past the tutorial's first page.
    static void ComeBack(double seconds, int manager = 0) => Begin(() =>
    {
        // Stores the quit time as UTC ticks that many seconds back; 3600 means one hour away.
        PlayerPrefs.SetString("OfflineTime", DateTime.UtcNow.AddSeconds(-seconds).Ticks.ToString());
        PlayerPrefs.SetInt("GuideIndex_0", 1);
        // 1 marks a hired manager, which lifts the offline cap from 2 to 10 hours.
        PlayerPrefs.SetInt("buy_manager", manager);
    });

    [Fact]
    public void StaffPanelRecruitsForGoldAssignsToTheShopItWasOpenedForAndFiresInDeleteMode()
    {
        // Seed 0 makes the first recruit a Porter.
        Random.InitState(0);
        Give(5100);
        SkipGuide();
        // Buys shop 3's area for 5000, leaving 100, then opens shop 3's panel and its staff panel.
        Do("tap 300 100", "click UIRoot/uiSureTip Sure", "tap 300 0", "click UIRoot/uiLevelUp BtnSetRole");
        Assert.False(Open(Role + "curWorking"));
        Assert.Equal("50", Text(Role + "recruit"));
        Do("click UIRoot/uiRole BtnLuckyRole");
        // 5100 - 5000 for the area - 50 for the recruit leaves 50.
        Assert.Equal(50, Gold);
        Assert.Equal("Porter", Text(Role + "grid/0/iconName"));
        Assert.Equal("Assign", Text(Role + "grid/0/change"));
        Do("click UIRoot/uiRole BtnRecruit UIRoot/uiRole/grid/0");
        // Assigning puts the recruit in shop 3, the shop the panel was opened from, and leaves
        // shop 0's record at 0.
        Assert.Equal("Working at Fish Market", Text(Role + "curWorking/des"));
        Assert.Equal(1, PlayerPrefs.GetInt("workingStaffs_3"));
        Assert.Equal(0, PlayerPrefs.GetInt("workingStaffs_0"));
        // After BtnDelete the grid buttons read Fire, and a click opens the sell panel instead of
        // assigning.
        Do("click UIRoot/uiRole BtnLuckyRole", "click UIRoot/uiRole BtnDelete", "click UIRoot/uiRole BtnRecruit UIRoot/uiRole/grid/0");
        Assert.Equal("Fire", Text(Role + "grid/0/change"));
        Assert.True(Open("UIRoot/uiSellStaff"));
        Assert.Equal("Porter", Text("UIRoot/uiSellStaff/item/iconName"));
    }

    [Fact]
    public void RecruitingWithoutGoldOrRoomAndFiringTheWorkingStaffAreRefused()
    {
        // 49 is one short of the 50 recruit price.
        Give(49);
        StaffOfShop0();
        Do("click UIRoot/uiRole BtnLuckyRole");
        Assert.Equal("Not enough!", Tip);
        Assert.Equal(49, Gold);
        Give(10000);
        // Shop 0 already has one staff, so 23 recruits fill all 24 places.
        for (int i = 0; i < 23; i++)
        {
            Do("click UIRoot/uiRole BtnLuckyRole");
        }
        long gold = Gold;
        Do("click UIRoot/uiRole BtnLuckyRole");
        Assert.Equal("Staff capacity is full", Tip);
        // A refused recruit costs nothing.
        Assert.Equal(gold, Gold);
        Assert.Equal("(24/24)", Text(Role + "progress"));
        // Assigns the first grid staff to shop 0, then switches to delete mode.
        Do("click UIRoot/uiRole BtnRecruit UIRoot/uiRole/grid/0", "click UIRoot/uiRole BtnDelete");
        // In delete mode the working slot is refused and no sell panel opens.
        Do("click UIRoot/uiRole BtnRecruit UIRoot/uiRole/curWorking");
        Assert.Equal("A working staff member can't be fired", Tip);
        Assert.False(Open("UIRoot/uiSellStaff"));
    }

    [Fact]
    public void SellingStaffPaysHalfOrTheFullPriceAfterAnAdAndKeepsTheWorkerInPlace()
    {
        // Seed 0 again makes the recruit a Porter.
        Random.InitState(0);
        Give(100);
        StaffOfShop0();
        Do("click UIRoot/uiRole BtnLuckyRole", "click UIRoot/uiRole BtnRecruit UIRoot/uiRole/grid/0");
        // Assigns the recruit, then picks it in delete mode; the sell panel offers 50.
        Do("click UIRoot/uiRole BtnDelete", "click UIRoot/uiRole BtnRecruit UIRoot/uiRole/grid/0");
        Assert.Equal("50", Text("UIRoot/uiSellStaff/sellGold"));
        Do("click UIRoot/uiSellStaff SellHalf");
        // Selling at half pays 25 of the 50 shown: 100 - 50 + 25 = 75.
        Assert.Equal(75, Gold);
        Assert.False(Open("UIRoot/uiSellStaff"));
        // The sold staff still shows in shop 0's working slot, and the shop's record is unchanged.
        Assert.Equal("Porter", Text(Role + "curWorking/iconName"));
        Assert.Equal(0, PlayerPrefs.GetInt("workingStaffs_0"));
        Do("click UIRoot/uiRole BtnLuckyRole");
        string income = Text(Role + "grid/0/gold");
        Do("click UIRoot/uiRole BtnRecruit UIRoot/uiRole/grid/0");
        // The sell panel shows the same income as the grid entry it was opened from.
        Assert.Equal(income, Text("UIRoot/uiSellStaff/item/gold"));
        Assert.Equal("75", Text("UIRoot/uiSellStaff/sellGold"));
        Do("click UIRoot/uiSellStaff Sell");
        // Sell pays the full 75 shown: 75 - 50 for the recruit + 75 = 100.
        Assert.Equal(100, Gold);
        Assert.Equal(1, PlayerPrefs.GetInt("roleNumber"));
    }

    [Fact]
    public void AreaSignOfShop3CostsGoldAndShop1OpensFreeOnceShop0HasTheLevel()
    {
        // 5280 covers the 5000 area, shown as 5K, and the two shop 0 level-ups at 100 and 180.
        Give(5280);
        SkipGuide();
        Do("tap 300 100");
        Assert.Equal("New area", Text(Sure + "tittle"));
        Assert.Equal("5K", Text(Sure + "btnMoney/price"));
        Do("click UIRoot/uiSureTip Sure");
        Assert.False(Open("UIRoot/uiSureTip"));
        Assert.Equal(280, Gold);
        // Opened shop ids are saved as an underscore-terminated list.
        Assert.Equal("0_3_", PlayerPrefs.GetString("openProgress"));
        Do("tap 0 0", "click UIRoot/uiLevelUp BtnLevelUp", "click UIRoot/uiLevelUp BtnLevelUp", "click UIRoot Close UIRoot/uiLevelUp");
        Do("wait 2", "tap 100 100");
        Assert.Equal("Coffee Shop", Text(Sure + "tittle"));
        // Once shop 0 shows level 3, shop 1's sign offers the free button, enabled.
        Assert.True(Open(Sure + "btnNoMoney") && Enabled(Sure + "btnNoMoney"));
        Do("click UIRoot/uiSureTip Sure");
        Assert.Equal(0, GameData.Instance.levels[1]);
        // Shop 1 is listed before 3 though it was opened later.
        Assert.Equal("0_1_3_", PlayerPrefs.GetString("openProgress"));
    }

    [Fact]
    public void AreasStayClosedWithoutGoldOrTheLevel()
    {
        // 4999 is one below the 5000 area price, so the gold button is disabled, yet clicking Sure
        // still brings the refusal tip.
        Give(4999);
        SkipGuide();
        Do("tap 300 100");
        Assert.False(Enabled(Sure + "btnMoney"));
        Do("click UIRoot/uiSureTip Sure");
        Assert.Equal("Not enough!", Tip);
        Assert.Equal(4999, Gold);
        Do("click UIRoot Close UIRoot/uiSureTip", "wait 2", "tap 100 100");
        // Shop 1's sign is refused while shop 0 is below level 3, and so is OpenNext in shop 0's
        // panel; the open list stays "0_".
        Assert.Equal("Needs <color=red>Snack Bar</color> at level 3", Tip);
        Do("wait 2", "tap 0 0", "click UIRoot/uiLevelUp/next OpenNext");
        Assert.Equal("Level not reached", Tip);
        Assert.Equal("0_", PlayerPrefs.GetString("openProgress"));
    }

    [Fact]
    public void LuckyWheelSpinsAfterAnAdAndPaysDiamondsOrGoldAfterThreeSeconds()
    {
        // Seed 1 fixes where the wheel stops: diamonds on the first spin, 540 gold on the second.
        Random.InitState(1);
        SkipGuide();
        Do("click UIRoot/uiMain BtnLucky");
        Assert.Equal("540", Text("UIRoot/uiLucky/rewardsText/0"));
        // Spins, then tries to close the panel; at 2.5 s the panel is still open, the spin button
        // hidden and the wheel past a full turn, with no prize yet.
        Do("click UIRoot/uiLucky BtnLucky", "click UIRoot/uiLucky UIClose", "wait 2.5");
        Assert.True(Open("UIRoot/uiLucky"));
        Assert.False(Open("UIRoot/uiLucky/btnLucky"));
        Assert.True(Scenes.Find("UIRoot/uiLucky/turn").transform.localEulerAngles.z < -360, "the wheel turns several times");
        Assert.Equal(0, Diamonds);
        Do("wait 0.6");
        // The 5-diamond prize arrives between 2.5 s and 3.1 s.
        Assert.Equal(5, Diamonds);
        Assert.True(Open("UIRoot/uiLucky/btnLucky"));
        long gold = Gold;
        Do("click UIRoot/uiLucky BtnLucky", "wait 3.1");
        Assert.Equal("540", Text("UIRoot/uiGetMoney/number"));
        // The range allows for gold beyond the 540 prize coming in during the 3.1 s wait.
        Assert.InRange(Gold - gold, 540, 560);
    }

    [Fact]
    public void OfflineEarningsOpenAtStartAndPayOnceTwiceAfterAnAdOrThriceFor20Diamonds()
    {
        // One hour away earns 324 gold, shown before any click.
        ComeBack(3600);
        Assert.True(Open("UIRoot/uiOffline"));
        Assert.Equal("324", Text(Off + "offlineGold"));
        Assert.Equal("Max offline time: 2h", Text(Off + "maxTime"));
        // Closing pays the base amount once.
        Do("click UIRoot/uiOffline UIClose");
        Assert.False(Open("UIRoot/uiOffline"));
        Assert.Equal(324, Gold);
        ComeBack(3600);
        // Watching the ad pays double: 2 × 324 = 648.
        Do("click UIRoot/uiOffline BtnWatch");
        Assert.Equal(648, Gold);
        ComeBack(3600);
        // BtnGet pays triple, 3 × 324 = 972, and takes 20 of the 25 diamonds.
        Give(0, 25);
        Do("click UIRoot/uiOffline BtnGet");
        Assert.Equal(972, Gold);
        Assert.Equal(5, Diamonds);
    }

    [Fact]
    public void OfflineUnder180sShowsNothingAndTimeIsCappedAt2HoursOr10WithTheManager()
    {
        // 170 s is below the 180 s threshold, so no offline panel opens.
        ComeBack(170);
        Assert.False(Open("UIRoot/uiOffline"));
        // 100 hours is cut to 2 hours: 2 × 324 = 648.
        ComeBack(100 * 3600);
        Assert.Equal("648", Text(Off + "offlineGold"));
        // With the manager the cap is 10 hours: 10 × 324 = 3240, shown as 3.24K.
        ComeBack(100 * 3600, 1);
        Assert.Equal("3.24K", Text(Off + "offlineGold"));
        Assert.Equal("Max offline time: 10h", Text(Off + "maxTime"));
        // Without the 20 diamonds the triple payout is refused; the panel stays and nothing is
        // paid.
        Do("click UIRoot/uiOffline BtnGet");
        Assert.Equal("Not enough!", Tip);
        Assert.True(Open("UIRoot/uiOffline"));
        Assert.Equal(0, Gold);
    }

    [Fact]
    public void ManagerCosts888DiamondsAndIsSaved()
    {
        // Exactly the 888 diamonds the manager costs.
        Give(0, 888);
        SkipGuide();
        Assert.Equal("Manager: not hired", Text("UIRoot/uiMain/managerOpen"));
        // Buying spends all 888, changes the HUD label and saves buy_manager as 1.
        Do("click UIRoot/uiMain BtnManager", "click UIRoot/uiManager BtnBuy");
        Assert.Equal(0, Diamonds);
        Assert.Equal("Manager: hired", Text("UIRoot/uiMain/managerOpen"));
        Assert.Equal(1, PlayerPrefs.GetInt("buy_manager"));
    }

    [Fact]
    public void ManagerIsRefusedWithoutDiamondsAndBoughtOnlyOnce()
    {
        // 887 is one diamond short.
        Give(0, 887);
        SkipGuide();
        Do("click UIRoot/uiMain BtnManager", "click UIRoot/uiManager BtnBuy");
        Assert.Equal("Not enough!", Tip);
        Assert.Equal(887, Diamonds);
        Assert.Equal(0, PlayerPrefs.GetInt("buy_manager"));
        Give(0, 889);
        // With 887 + 889 = 1776, two clicks leave 888: the second purchase takes nothing.
        Do("click UIRoot/uiManager BtnBuy", "click UIRoot/uiManager BtnBuy");
        Assert.Equal(888, Diamonds);
    }

    [Fact]
    public void DiamondSkillRaisesItsLevelForDiamondsAndStaffCapacity()
    {
        // Level 1 costs 20, leaving 10 of the 30.
        Give(0, 30);
        SkipGuide();
        Do("click UIRoot Open UIRoot/uiEpic");
        Assert.Equal("20", Text(Epic + "1/diamond"));
        Do("click UIRoot/uiEpic/grid/1/btn BtnGet UIRoot/uiEpic/grid/1");
        Assert.Equal(10, Diamonds);
        Assert.Equal("1", Text(Epic + "1/level"));
        Assert.Equal(1, PlayerPrefs.GetInt("diamondLevel_1"));
        Do("click UIRoot Close UIRoot/uiEpic", "click UIRoot/uiMain BtnRole");
        // Skill 1 at level 1 raises staff capacity from 24 to 30.
        Assert.Equal("(1/30)", Text(Role + "progress"));
    }

    [Fact]
    public void DiamondSkillStopsAtMaxLevelAndNeedsEnoughDiamonds()
    {
        // 620 diamonds buy exactly the five levels of skill 1, leaving none for skill 0.
        Give(0, 620);
        SkipGuide();
        Do("click UIRoot Open UIRoot/uiEpic");
        for (int i = 0; i < 5; i++)
        {
            Do("click UIRoot/uiEpic/grid/1/btn BtnGet UIRoot/uiEpic/grid/1");
        }
        Assert.Equal("Max", Text(Epic + "1/diamond"));
        Assert.False(Enabled(Epic + "1/btn"));
        // At max the button is disabled, and clicking it makes the click command throw.
        Assert.Throws<Exception>(() => Do("click UIRoot/uiEpic/grid/1/btn BtnGet UIRoot/uiEpic/grid/1"));
        // Skill 0 is refused at 0 diamonds and stays at level 0.
        Do("click UIRoot/uiEpic/grid/0/btn BtnGet UIRoot/uiEpic/grid/0");
        Assert.Equal("Not enough!", Tip);
        Assert.Equal("0", Text(Epic + "0/level"));
        Assert.Equal(0, Diamonds);
    }

    [Fact]
    public void TeamManualShowsCombosAndRecruitingAComboRaisesTheBonusAndIncome()
    {
        // Seed 0 makes the recruit a Porter, the member team 0 lists.
        Random.InitState(0);
        Give(650);
        SkipGuide();
        Do("tap 0 0", "click UIRoot/uiLevelUp BtnLevelUp", "click UIRoot/uiLevelUp BtnLevelUp", "click UIRoot/uiLevelUp BtnLevelUp");
        Do("click UIRoot Close UIRoot/uiLevelUp", "click UIRoot Open UIRoot/uiManual");
        Assert.Equal("Team bonus: 0%", Text(Manual + "addtive"));
        // Before recruiting the total is 0%, while team 0 offers 5% with a Porter in slot 1 and no
        // slot 2.
        Assert.Equal("Team bonus: 5%", Text(Manual + "grid/0/addtive"));
        Assert.Equal("Porter", Text(Manual + "grid/0/iconNode/1/1"));
        Assert.False(Open(Manual + "grid/0/iconNode/2"));
        // Shop 0's income before the combo, kept for comparison.
        long income = GameData.Instance.GetConsume(0);
        Do("click UIRoot Close UIRoot/uiManual", "click UIRoot/uiMain BtnRole", "click UIRoot/uiRole BtnLuckyRole");
        Do("click UIRoot Close UIRoot/uiRole", "click UIRoot Open UIRoot/uiManual");
        Assert.Equal("Team bonus: 5%", Text(Manual + "addtive"));
        Assert.Equal(0.05f, GameData.Instance.rate, 3);
        // Recruiting the Porter completes team 0, so the rate becomes 0.05 and shop 0's income
        // rises.
        Assert.True(GameData.Instance.GetConsume(0) > income);
    }
}
