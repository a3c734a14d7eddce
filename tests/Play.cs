using System;
using System.Globalization;
using System.IO;
using com.adsforce.sdk.unity;
using com.unity3d.player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game anew, as the example does (Launch, then Main), with empty PlayerPrefs.
public abstract class Play
{
    /// <summary>
    /// Without `before`, the game starts on empty prefs.
    /// </summary>
    protected Play() : this(null) { }

    protected Play(Action before) => Begin(before);

    // Starts the game anew on empty prefs, or on those that `before` sets.
    protected static void Begin(Action before)
    {
        // Tests run one at a time because this state is static and survives between tests. The
        // host, the recorded plugin calls, the pending deep link and the paid flag are cleared
        // before anything starts.
        Host.Reset();
        UnityPlugin.calls.Clear();
        UnityPlugin.pendingDeepLink = null;
        UnityPlayerActivity.paid = false;
        // `before` runs after the reset and before the scenes start, so the prefs it writes are
        // the ones the game loads.
        before?.Invoke();
        Scenes.Start();
        // Every test begins 1.5 seconds into a running game.
        Do("wait 1.5");
    }

    // Quits and starts the game again on the saved prefs, as a second run of the example, in a system language.
    protected static void Restart(string culture = null)
    {
        CultureInfo ui = CultureInfo.CurrentUICulture;
        string file = Path.GetTempFileName();
        // Prefs are saved only after Quit, so the file holds them as they stand once the game has
        // quit.
        Host.Quit();
        Host.SavePrefs(file);
        // The culture is put back and the file deleted even if the new start throws, so the next
        // test runs in the old culture.
        try
        {
            if (culture != null) CultureInfo.CurrentUICulture = new CultureInfo(culture);
            Begin(() => Host.LoadPrefs(file));
        }
        finally
        {
            CultureInfo.CurrentUICulture = ui;
            File.Delete(file);
        }
    }

    // Runs commands as the example does: each one, then a frame.
    protected static void Do(params string[] lines)
    {
        // Each command is followed by one frame.
        foreach (string line in lines)
        {
            Program.Run(line);
            Host.Frame();
        }
    }

    protected static string Text(string path) => Scenes.Find(path).GetComponent<Text>().text;
    protected static bool Open(string path) => Scenes.Find(path).activeInHierarchy;
    protected static long Gold => GameData.Instance.GetMoneyNumber(MoneyType.Gold);
    protected static long Diamonds => GameData.Instance.GetMoneyNumber(MoneyType.Diamond);
    protected static void Give(long gold, long diamonds = 0)
    {
        GameData.Instance.GetMoney(MoneyType.Gold, gold);
        GameData.Instance.GetMoney(MoneyType.Diamond, diamonds);
    }

    // Closes the tutorial's first page, as a new player does.
    protected static void SkipGuide() => Do("click UIRoot/uiGuide CloseAction", "click UIRoot/uiGuide CloseAction", "click UIRoot/uiGuide CloseAction");
}
