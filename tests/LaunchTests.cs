/*
 * Checks a fresh start: the launch object is gone, the main HUD and tutorial show, gold reads 0,
 * only shop 0 sits at level 0 and the saved open list is "0_".
 */
using UnityEngine;
using Xunit;

public class LaunchTests : Play
{
    [Fact]
    public void LauchLoadsMainWithTheFirstShopOpenAndStaffed()
    {
        Assert.Null(GameObject.Find("Lauch"));
        Assert.True(Open("UIRoot/uiMain"));
        Assert.Equal("0", Text("UIRoot/uiMain/resources/0"));
        Assert.Equal(0, GameData.Instance.levels[0]);
        Assert.Equal(-1, GameData.Instance.levels[1]);
        Assert.Equal("0_", PlayerPrefs.GetString("openProgress"));
        Assert.Equal(0, PlayerPrefs.GetInt("workingStaffs_0"));
        Assert.True(Open("UIRoot/uiGuide"));
    }
}
