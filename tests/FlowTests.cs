/*
 * Plays the game end to end through the Play base's Do commands (clicks, taps, waits, selections),
 * then checks gold, diamonds, texts, open panels, saved PlayerPrefs and the calls the Adsforce
 * stub records. A purchase succeeds only when a test sets UnityPlayerActivity.paid, and a rewarded
 * ad always completes, because that is how the stubs answer. The expected numbers are derived from
 * the starting shop described at the class.
 */
using com.adsforce.sdk.unity;
using com.unity3d.player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Store, settings, language, big ship and drone, popups, tutorial, tasks, shop income.
public class FlowTests : Play
{
    // At the start shop 0 (level 0, staffed, supplied) earns 10 gold every 5 s; income 108/min; a big ship brings 10.
    const string Main = "UIRoot/uiMain/", Guide = "UIRoot/uiGuide";

    static void CloseGuide() => Do("click UIRoot Close " + Guide);

    [Fact]
    public void StorePaidPackGivesItsDiamondsAndReportsThePurchase()
    {
        // Makes the billing stub answer PaySuccess, so the purchase path runs to its end.
        UnityPlayerActivity.paid = true;
        Do("click UIRoot/uiMain BtnStore");
        Assert.Equal("$4.99", Text("UIRoot/uiShop/dollerText/1"));
        Do("click UIRoot/uiShop BtnBuy 1");
        // Pack 1 gives 403 diamonds from a start of 0.
        Assert.Equal(403, Diamonds);
        Assert.False(Open("UIRoot/uiLoading"));
        Assert.Equal("403", Text("UIRoot/uiGetMoney/number"));
        // The purchase is reported twice: once as a pack-specific event and once as a generic
        // in-app event.
        Assert.Contains("customerEventWithValue purchase_diamond403 1", UnityPlugin.calls);
        Assert.Contains("customerEventWithValue in_app_purchase 1", UnityPlugin.calls);
        Do("wait 2");
        Assert.Equal("403", Text(Main + "resources/1"));
    }

    [Fact]
    public void StoreUnpaidPurchaseClosesTheLoadingAndGivesNothing()
    {
        // With no paid flag the stub answers PayFailed, which must close the loading overlay
        // without giving a reward or a report.
        Do("click UIRoot/uiMain BtnStore", "click UIRoot/uiShop BtnBuy 0");
        Assert.False(Open("UIRoot/uiLoading"));
        Assert.False(Open("UIRoot/uiGetMoney"));
        Assert.Equal(0, Diamonds);
        Assert.DoesNotContain(UnityPlugin.calls, c => c.Contains("purchase"));
    }

    [Fact]
    public void SettingsMuteSoundAndMusicAndSwitchLanguage()
    {
        Do("click UIRoot/uiMain BtnSetting");
        // With no saved choice, the test culture gives English, entry 2; entry 0 is cn, as the
        // selection below shows.
        Assert.Equal(2, Scenes.Find("UIRoot/uiSetting/languageDropdown").GetComponent<Dropdown>().value);
        Do("click UIRoot/uiSetting BtnSound");
        Assert.True(MusicController.Instance.effectMusic.mute);
        Assert.False(MusicController.Instance.bgMusic.mute);
        // Each button toggles its own source: Music mutes the background, and a second Sound click
        // unmutes the effects.
        Do("click UIRoot/uiSetting BtnMusic", "click UIRoot/uiSetting BtnSound");
        Assert.True(MusicController.Instance.bgMusic.mute);
        Assert.False(MusicController.Instance.effectMusic.mute);
        Do("select UIRoot/uiSetting/languageDropdown 0", "click UIRoot/uiSetting BtnLanguage");
        Assert.Equal(Language_data.cn[4], Text("UIRoot/uiSetting/title"));
        Assert.Equal(Language_data.cn[40], Text(Main + "managerOpen"));
        // The per-minute income label is rebuilt in the new language: 108 stays and only the unit
        // changes.
        Assert.Equal("108/" + Language_data.cn[58], Text(Main + "sec"));
        Assert.Equal("cn", PlayerPrefs.GetString("Language"));
        Do("click UIRoot Close UIRoot/uiSetting", "click UIRoot/uiMain BtnStore");
        Assert.Equal(Language_data.cn[5], Text("UIRoot/uiShop/title"));
    }

    [Fact]
    public void LanguageFollowsTheSystemUntilAChoiceIsSaved()
    {
        Assert.Equal(Language_data.en[1], Text(Main + "title"));
        Restart("zh-CN");
        Assert.Equal(Language_data.cn[1], Text(Main + "title"));
        Assert.Equal("108/" + Language_data.cn[58], Text(Main + "sec"));
        // Saving English makes that choice win over the zh-CN system on the next start.
        Do("click UIRoot/uiMain BtnSetting", "select UIRoot/uiSetting/languageDropdown 2", "click UIRoot/uiSetting BtnLanguage");
        Restart("zh-CN");
        Assert.Equal(Language_data.en[1], Text(Main + "title"));
        Assert.Equal(Language_data.en[40], Text(Main + "managerOpen"));
    }

    [Fact]
    public void UnknownSavedLanguageFallsBackToTheSystem()
    {
        // A saved code the game doesn't know is ignored, so the zh-TW system picks ctn.
        PlayerPrefs.SetString("Language", "fr");
        Restart("zh-TW");
        Assert.Equal(Language_data.ctn[1], Text(Main + "title"));
    }

    [Fact]
    public void BigShipAdPaysPassengersAndStartsTheCooldown()
    {
        Do("click UIRoot/uiMain/bigShip BtnShip");
        Assert.Equal("10", Text("UIRoot/uiBigShipTip/reward"));
        long gold = Gold;
        Do("click UIRoot/uiBigShipTip BtnSure");
        // 10 passengers, all at shop 0, each pay its 10 gold: 100 in all.
        Assert.Equal(gold + 10 * 10, Gold);
        Assert.False(Open("UIRoot/uiBigShipTip"));
        Assert.False(Open(Main + "bigShip"));
        Assert.Contains("customerEventWithValue button_ads_ships 1", UnityPlugin.calls);
        // The ship button stays hidden for the 60 s cooldown: still gone at 59 s and back at 60.1
        // s.
        Do("wait 59");
        Assert.False(Open(Main + "bigShip"));
        Do("wait 1.1");
        Assert.True(Open(Main + "bigShip"));
        gold = Gold;
        // Cancelling pays nothing but still hides the ship.
        Do("click UIRoot/uiMain/bigShip BtnShip", "click UIRoot/uiBigShipTip BtnCancle");
        Assert.Equal(gold, Gold);
        Assert.False(Open("UIRoot/uiBigShipTip"));
        Assert.False(Open(Main + "bigShip"));
    }

    [Fact]
    public void DroneRewardPaysAShareOfIncomeAndFliesAgainAMinuteLater()
    {
        CloseGuide();
        Do("tap 0 400");
        // 162 is one and a half minutes of the 108/min income.
        Assert.Equal("162", Text("UIRoot/uiBigShipTip/watch"));
        long gold = Gold;
        Do("click UIRoot/uiBigShipTip BtnSure");
        Assert.Equal(gold + 162, Gold);
        Assert.Equal("162", Text("UIRoot/uiGetMoney/number"));
        // The drone stays away for a minute: a tap at 58.9 s opens nothing, and one at 60.1 s
        // does.
        Do("wait 58.9", "tap 0 400");
        Assert.False(Open("UIRoot/uiBigShipTip"));
        Do("wait 1.2", "tap 0 400");
        Assert.True(Open("UIRoot/uiBigShipTip"));
        gold = Gold;
        Do("click UIRoot/uiBigShipTip BtnCancle");
        // Cancelling the drone reward still pays 10 gold.
        Assert.Equal(gold + 10, Gold);
        Assert.False(Open("UIRoot/uiBigShipTip"));
    }

    [Fact]
    public void MoneyPopupTipsAndLoadingCloseThemselves()
    {
        CloseGuide();
        // The gold popup stays about 2 s: open at 1.9 s and closed by 2.1 s.
        Do("tap 0 400", "click UIRoot/uiBigShipTip BtnCancle", "wait 1.9");
        Assert.True(Open("UIRoot/uiGetMoney"));
        Do("wait 0.2");
        Assert.False(Open("UIRoot/uiGetMoney"));
        Do("tap 0 0", "click UIRoot/uiLevelUp BtnLevelUp");
        Assert.Equal(Language_data.en[69], Text("UIRoot/uiTip/text"));
        // The second click, 1.5 s after the first, shows the tip again, and it is still open 1.9 s
        // later, so the tip's timer counts from its latest showing.
        Do("wait 1.5", "click UIRoot/uiLevelUp BtnLevelUp", "wait 1.9");
        Assert.True(Open("UIRoot/uiTip"));
        Do("wait 0.2");
        Assert.False(Open("UIRoot/uiTip"));
        // Billing that never answers: the overlay gives up after 5 s.
        GameObject.Find("IAP").SetActive(false);
        Do("click UIRoot/uiMain BtnStore", "click UIRoot/uiShop BtnBuy 0", "wait 4.9");
        Assert.True(Open("UIRoot/uiLoading"));
        Do("wait 0.2");
        Assert.False(Open("UIRoot/uiLoading"));
    }

    [Fact]
    public void TutorialRunsGuidesToTheEndOnce()
    {
        // There are 36 guide steps in all, with a 20 s wait after the 31st; GuideIndex_35 marks
        // the last.
        for (int i = 0; i < 31; i++) Do("click UIRoot/uiGuide CloseAction");
        Do("wait 20");
        for (int i = 0; i < 5; i++) Do("click UIRoot/uiGuide CloseAction");
        Assert.False(Open(Guide));
        Assert.Contains("customerEventWithValue complete_tutorial 1", UnityPlugin.calls);
        Assert.Equal(1, PlayerPrefs.GetInt("GuideIndex_35"));
        GameData data = GameData.Instance;
        // Shop 0, base building 4 and shop 1 are the ids of the first three tasks in Task_data,
        // and TaskIndex 3 shows that all three were claimed.
        Assert.Equal(1, data.levels[0]);
        Assert.Equal(1, data.baseBuildingLevel[4]);
        Assert.Equal(0, data.levels[1]);
        Assert.Equal(1, data.workingStaffs[1]);
        Assert.Equal(3, PlayerPrefs.GetInt("TaskIndex"));
        Do("wait 2");
        // 30 diamonds is 10 + 10 + 10, the rewards of tasks 0 to 2.
        Assert.Equal("30", Text(Main + "resources/1"));
        Restart();
        Assert.False(Open(Guide));
    }

    [Fact]
    public void LevelingShopZeroCompletesTheFirstTaskAndPaysItsDiamonds()
    {
        CloseGuide();
        // Enough gold for shop 0's first level-up, which completes task 0 (type 6, id 0, need 1).
        Give(100);
        Do("tap 0 0", "click UIRoot/uiLevelUp BtnLevelUp");
        // Completing the task shows tip text 193 and puts warning sprite 1 on the task icon;
        // claiming the reward sets sprite 0 again.
        Assert.Equal(Language_data.en[193], Text("UIRoot/uiTip/text"));
        Image icon = Scenes.Find(Main + "taskIma/icon").GetComponent<Image>();
        Assert.Same(UIRoot.instance.uiTip.warnningSpr[1], icon.sprite);
        Do("click UIRoot CloseAll", "click UIRoot Open UIRoot/uiTask");
        Assert.Equal("1/1", Text("UIRoot/uiTask/progress"));
        // Claiming pays task 0's 10 diamonds and moves to task 1, with des 321 at 0/1.
        Do("click UIRoot/uiTask BtnGetReward");
        Assert.Equal(10, Diamonds);
        Assert.Equal(Language_data.en[321], Text("UIRoot/uiTask/des"));
        Assert.Equal("0/1", Text("UIRoot/uiTask/progress"));
        Assert.Same(UIRoot.instance.uiTip.warnningSpr[0], icon.sprite);
        Assert.Equal(1, PlayerPrefs.GetInt("TaskIndex"));
        Give(10000);
        // Task 1 is a level-up of base building 4: the upgrade in uiHouse completes it, and its
        // reward is claimed straight away.
        Do("click UIRoot CloseAll", "tap 400 200", "click UIRoot/uiHouse BtnLevelUp", "click UIRoot Open UIRoot/uiTask", "click UIRoot/uiTask BtnGetReward");
        Do("click UIRoot CloseAll", "tap 300 100", "click UIRoot/uiSureTip Sure", "click UIRoot Open UIRoot/uiTask");
        Assert.Equal(Language_data.en[322], Text("UIRoot/uiTask/des"));
        Assert.Equal("0/1", Text("UIRoot/uiTask/progress"));
    }

    [Fact]
    public void TaskRewardWaitsForTheTaskAndADoneTaskOutlastsARestart()
    {
        Do("click UIRoot Open UIRoot/uiTask", "click UIRoot/uiTask BtnGetReward");
        // A claim made before the need is met pays nothing and keeps index 0.
        Assert.Equal(0, Diamonds);
        Assert.Equal(0, PlayerPrefs.GetInt("TaskIndex"));
        Assert.Equal("0/1", Text("UIRoot/uiTask/progress"));
        CloseGuide();
        Give(100);
        Do("click UIRoot CloseAll", "tap 0 0", "click UIRoot/uiLevelUp BtnLevelUp");
        // The done state survives a restart: the tip shows again on start, and the reward can
        // still be claimed.
        Restart();
        Assert.Equal(Language_data.en[193], Text("UIRoot/uiTip/text"));
        Do("click UIRoot Open UIRoot/uiTask", "click UIRoot/uiTask BtnGetReward");
        Assert.Equal(10, Diamonds);
    }

    [Fact]
    public void ShopsEarnTheirTakingsOverTime()
    {
        CloseGuide();
        long gold = Gold;
        Do("wait 30");
        // 30 s at one payout of 10 every 5 s gives 6 payouts.
        Assert.Equal(gold + 6 * 10, Gold);
        Do("wait 2");
        Assert.Equal("60", Text(Main + "resources/0"));
    }

    [Fact]
    public void ShopWithoutStaffEarnsNothingAndGetsNoPassengers()
    {
        CloseGuide();
        Give(100 + 180);
        // 100 and 180 gold pay for two level-ups of shop 0; OpenNext then opens shop 1 with no
        // staff (-1).
        Do("tap 0 0", "click UIRoot/uiLevelUp BtnLevelUp", "click UIRoot/uiLevelUp BtnLevelUp", "click UIRoot/uiLevelUp/next OpenNext");
        Assert.Equal(0, GameData.Instance.levels[1]);
        Assert.Equal(-1, GameData.Instance.workingStaffs[1]);
        long gold = Gold;
        Do("wait 30");
        Assert.Equal(gold + 6 * 23, Gold); // shop 0 at level 2: 23 gold every 4.6 s
        gold = Gold;
        Do("click UIRoot CloseAll", "click UIRoot/uiMain/bigShip BtnShip", "click UIRoot/uiBigShipTip BtnSure");
        // Shop 1 gets no passengers, so all 10 big-ship passengers pay shop 0's 23 each.
        Assert.Equal(gold + 10 * 23, Gold);
    }
}
