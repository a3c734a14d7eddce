/*
 * Covers saving across restarts, money limits, the daily login, the analytics wrapper with its
 * JSON helpers, and small scene scripts. Each test starts from the fresh game the Play base
 * builds. Restart saves prefs to a file and starts again on them, so values read after it come
 * from storage alone. Analytics checks read UnityPlugin.calls, which the base clears, as the
 * record of what reached the plugin. They read pendingDeepLink as the link handed back to the
 * wrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Adsforce;
using AdsforceXXJSON;
using com.adsforce.sdk.unity;
using UnityEngine;
using Xunit;

public class ServiceTests : Play
{
    [Fact]
    public void SecondStartShowsSavedMoneyLevelsStaffAndOpenShops()
    {
        Give(5000, 30);
        // Levels shop 0 twice, recruits a staff, opens shop 1 and turns the panel to it, so the
        // first slot's name can be compared after the restart.
        Do("tap 0 0", "click UIRoot/uiLevelUp BtnLevelUp", "click UIRoot/uiLevelUp BtnLevelUp",
            "click UIRoot/uiLevelUp BtnSetRole", "click UIRoot/uiRole BtnLuckyRole", "click UIRoot/uiRole CloseUI",
            "click UIRoot/uiLevelUp/next OpenNext", "click UIRoot/uiLevelUp BtnRight");
        string staff = Text("UIRoot/uiLevelUp/node/1/roleName");
        Assert.NotEqual("", staff);
        Do("click UIRoot/uiMain BtnHouse", "click UIRoot/uiHouse BtnLevelUp");
        long gold = Gold;
        // Gold is read just before Restart and must match exactly even after the 2 s wait that
        // follows.
        Restart();
        Do("wait 2");
        Assert.Equal(gold, Gold);
        Assert.Equal(EasyCode.LongString(gold), Text("UIRoot/uiMain/resources/0"));
        Assert.Equal("30", Text("UIRoot/uiMain/resources/1"));
        Assert.True(Open("LandMgr/lands/1"));
        Assert.False(Open("LandMgr/lands/2"));
        Do("tap 100 0");
        // Panels show the stored level plus one: shop 1 stored at 0 shows 1, and shop 0 after two
        // level-ups shows 3.
        Assert.Equal("1", Text("UIRoot/uiLevelUp/items/0/level"));
        Assert.Equal(staff, Text("UIRoot/uiLevelUp/node/1/roleName"));
        Do("click UIRoot/uiLevelUp BtnLeft");
        Assert.Equal("3", Text("UIRoot/uiLevelUp/items/0/level"));
        Do("click UIRoot/uiLevelUp BtnSetRole");
        // Two staff against the base capacity of 24.
        Assert.Equal("(2/24)", Text("UIRoot/uiRole/progress"));
        Do("click UIRoot CloseAll", "click UIRoot/uiMain BtnHouse");
        Assert.Equal("2", Text("UIRoot/uiHouse/item/level"));
    }

    [Fact]
    public void GoldCappedAtMaxAndDiamondsBeyondIntSurviveASecondStart()
    {
        // Gold starts 5 below long.MaxValue, so the ship ad's reward would go past it; it must
        // stop at long.MaxValue. 3,000,000,000 diamonds exceed the int range and must come back
        // unchanged after Restart.
        Give(long.MaxValue - 5, 3_000_000_000);
        Do("click UIRoot/uiMain/bigShip BtnShip", "click UIRoot/uiBigShipTip BtnSure");
        Assert.Equal(long.MaxValue, Gold);
        Restart();
        Assert.Equal(long.MaxValue, Gold);
        Assert.Equal(3_000_000_000, Diamonds);
    }

    [Fact]
    public void ANewDayCountsALoginAndEndsTheVideoBonus()
    {
        // The first pass uses a long-past day and the second today's date, each with 3 login days
        // and 100 video watches preset.
        foreach (string day in new[] { "2000-01-01", DateTime.Now.ToString("yyyy-MM-dd") })
        {
            Begin(() =>
            {
                PlayerPrefs.SetString("LoginDay", day);
                PlayerPrefs.SetInt("LoginDays", 3);
                PlayerPrefs.SetInt("watchTimes", 100);
            });
            bool newDay = day == "2000-01-01";
            // A new day raises LoginDays from 3 to 4 and gives shop 0 speed 5; the same day keeps
            // 3 and gives 2.5.
            Assert.Equal(newDay ? 4 : 3, PlayerPrefs.GetInt("LoginDays"));
            Assert.Equal(newDay ? 5f : 2.5f, GameData.Instance.GetSpeed(0));
        }
    }

    [Fact]
    public void AnalyticsStartsWithTheGameAndReportsAWatchedShipAd()
    {
        // At start exactly two plugin calls must have been made: initialization with the
        // configured values, then enabling customer events.
        Assert.Equal(new[] { "initSdk AdsforceObject onDeepLinkCallback YOUR_ADSFORCE_APP_ID YOUR_ADSFORCE_PUBLIC_KEY https://adv-track.adsforce.io 32400", "enableCustomerEvent true" }, UnityPlugin.calls);
        Do("click UIRoot/uiMain/bigShip BtnShip", "click UIRoot/uiBigShipTip BtnSure");
        // Watching the ship ad ends with a button_ads_ships event of value 1.
        Assert.Equal("customerEventWithValue button_ads_ships 1", UnityPlugin.calls[^1]);
    }

    [Fact]
    public void AdsforceCallForwardsEventsPurchasesIdsDnsAndDeepLinks()
    {
        var call = new AdsforceCall();
        // Drops the start-up calls so the list holds only what this test sends.
        UnityPlugin.calls.Clear();
        call.customerEventWithMap("shop", new Dictionary<string, string> { { "id", "3" } });
        call.customerEventWithList("ships", new List<string> { "a", "b" });
        // A null last argument goes out as an empty field, which leaves a trailing space in the
        // recorded call.
        call.thirdZFReportWithProductPrice("0.99", "USD", "diamond80", null);
        call.googleZFReportWithProductPrice("4.99", "USD", "key", "sig", "data", null);
        call.setAndroidId("a1");
        call.setCustomerId("c1");
        call.enableLogger(true);
        call.enableDnsMode(true);
        // The isDnsModeEnable query also reaches the plugin, so it is the last entry.
        Assert.True(call.isDnsModeEnable());
        Assert.Equal(new[]
        {
            "customerEventWithMap shop { \"array\":[{\"k\":\"id\",\"v\":\"3\"}]}",
            "customerEventWithList ships { \"array\":[\"a\",\"b\"]}",
            "thirdZFReportWithProductPrice 0.99 USD diamond80 ",
            "googleZFReportWithProductPrice 4.99 USD key sig data ",
            "setAndroidId a1", "setCustomerId c1", "enableLogger true", "enableDnsMode true", "isDnsModeEnable"
        }, UnityPlugin.calls);
        AdsforceDeepLinkBean bean = null;
        // The link's params object must arrive on the bean as parameters, beside deepLink and
        // status.
        UnityPlugin.pendingDeepLink = "{\"deepLink\":\"harbour://shop\",\"params\":{\"id\":\"3\"},\"status\":1}";
        call.setDeepLink(b => bean = b);
        Assert.Equal("harbour://shop", bean.deepLink);
        Assert.Equal("3", bean.parameters["id"]);
        Assert.Equal(1, bean.status);
    }

    [Fact]
    public void AdsforceCallLogsBadArgumentsAndSendsNothing()
    {
        var call = new AdsforceCall();
        UnityPlugin.calls.Clear();
        // Console output is captured so the logged messages can be checked; the finally block
        // restores the original writer even if a call throws.
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            call.customerEventWithValue(null, "1");
            // A 257-character key is past the 256 limit.
            call.customerEventWithMap(new string('k', 257), null);
            call.customerEventWithList(null, null);
            call.thirdZFReportWithProductPrice("abc", "USD", "p", "t");
            call.googleZFReportWithProductPrice("1", "", "k", "s", "d", null);
            call.setAndroidId("");
            call.setCustomerId(null);
        }
        finally
        {
            Console.SetOut(console);
        }
        // Each bad call is rejected before reaching the plugin, so nothing is recorded.
        Assert.Empty(UnityPlugin.calls);
        string text = log.ToString();
        Assert.Contains("the key can't be null or empty.", text);
        Assert.Contains("the key's length must be lower than 256.", text);
        Assert.Contains("price ToDouble FormatException, price:abc", text);
        Assert.Contains("parameter currency is null or empty", text);
        Assert.Contains("androidid is null or empty", text);
        Assert.Contains("curstomerId can't be null or empty", text);
    }

    [Fact]
    public void MiniJsonExtensionsRoundTripAndRejectInvalidJson()
    {
        // Mixed values: a long, a string holding quotes, a bool and a nested list.
        var table = new Hashtable { { "gold", 1500L }, { "name", "Bar \"1\"" }, { "open", true }, { "shops", new ArrayList { 0, 1 } } };
        Hashtable back = table.toJson().hashtableFromJson();
        // Numbers come back as double whatever their original type, so 1500L returns as 1500.0 and
        // list ints as 0.0 and 1.0.
        Assert.Equal(1500.0, back["gold"]);
        Assert.Equal("Bar \"1\"", back["name"]);
        Assert.Equal(true, back["open"]);
        Assert.Equal(new ArrayList { 0.0, 1.0 }, back["shops"]);
        // Non-ASCII characters are written unescaped.
        Assert.Equal("{\"id\":\"3\",\"v\":\"é\"}", new Dictionary<string, string> { { "id", "3" }, { "v", "é" } }.toJson());
        Assert.Equal(new ArrayList { 1.0, "a", null, new ArrayList { 2.0 } }, "[1,\"a\",null,[2]]".arrayListFromJson());
        // Truncated JSON yields null, and so does asking for an object from an array.
        Assert.Null("{\"a\":".hashtableFromJson());
        Assert.Null("[1,".arrayListFromJson());
        Assert.Null("[1]".hashtableFromJson());
    }

    [Fact]
    public void ScaleParticlesScalesAtStartAndSimpleTweenBouncesEveryTwoSeconds()
    {
        var fx = new GameObject("fx");
        var child = new GameObject("ps");
        child.transform.SetParent(fx.transform);
        child.AddComponent<ParticleSystem>().startSize = 2;
        child.AddComponent<ParticleSystemRenderer>().velocityScale = 0.5f;
        // ScaleSize 2 must double the root's scale, the particle start size (2 to 4) and the
        // velocity scale (0.5 to 1) on the first frame.
        fx.AddComponent<ScaleParticles>().ScaleSize = 2;
        Do("wait 0");
        Assert.Equal(new Vector3(2, 2, 2), fx.transform.localScale);
        Assert.Equal(4, child.GetComponent<ParticleSystem>().startSize, 4);
        Assert.Equal(2, child.GetComponent<ParticleSystemRenderer>().lengthScale, 4);
        Assert.Equal(1, child.GetComponent<ParticleSystemRenderer>().velocityScale, 4);

        var buoy = new GameObject("buoy");
        buoy.AddComponent<SimpleTween>();
        // The tween keeps scale 1 until about 2 s, is enlarged at 2.1 s, back to 1 at 2.3 s and
        // enlarged again at 4.05 s, which pins a two-second cycle.
        Do("wait 1.9");
        Assert.Equal(Vector3.one, buoy.transform.localScale);
        Do("wait 0.2");
        Assert.True(buoy.transform.localScale.x > 1.05f);
        Do("wait 0.2");
        Assert.Equal(Vector3.one, buoy.transform.localScale);
        Do("wait 1.75");
        Assert.True(buoy.transform.localScale.x > 1.05f);
    }

    [Fact]
    public void GameDataKeepsVectorsShowsOpenShopsAndAddsCompleteTeams()
    {
        // Each vector is stored per component under the key plus an axis suffix, as cam_y shows.
        GameData.SetVector3("cam", new Vector3(1.5f, -2, 3));
        Assert.Equal(new Vector3(1.5f, -2, 3), GameData.GetVector3("cam"));
        Assert.Equal(-2f, PlayerPrefs.GetFloat("cam_y"));
        // A key never set reads as the zero vector.
        Assert.Equal(Vector3.zero, GameData.GetVector3("none"));

        // Land 5 is switched on by hand; LoadBuilding must hide it again because only shop 0 is
        // open.
        Scenes.Find("LandMgr/lands/5").SetActive(true);
        GameData.Instance.LoadBuilding();
        Assert.True(Open("LandMgr/lands/0"));
        Assert.False(Open("LandMgr/lands/5"));

        Assert.Equal(0f, GameData.Instance.rate);
        // Role 1 alone completes a team worth 5%, roles 2 and 3 add nothing, role 4 completes one
        // worth 8% for 13%, and removing role 1 leaves 8%.
        GameData.Instance.GetRole(1, true);
        Assert.Equal(0.05f, GameData.Instance.rate, 4);
        GameData.Instance.GetRole(2, true);
        GameData.Instance.GetRole(3, true);
        Assert.Equal(0.05f, GameData.Instance.rate, 4);
        GameData.Instance.GetRole(4, true);
        Assert.Equal(0.13f, GameData.Instance.rate, 4);
        Do("click UIRoot Open UIRoot/uiManual");
        // The manual panel shows the rate as a whole percentage.
        Assert.Equal("Team bonus: 13%", Text("UIRoot/uiManual/addtive"));
        GameData.Instance.RemoveRole(1);
        Assert.Equal(0.08f, GameData.Instance.rate, 4);
    }
}
