/*
 * Loads the menu scene from a fresh install and checks its panels, level locks, the one-use level
 * selection flag, level buttons, the garage scrollbar, the exit panel and the link buttons. It
 * works by pressing typed commands and reading what is printed. Locked reads a level button's
 * first child, which is active while that level is locked.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    static bool Locked(int level) => Find(level.ToString()).transform.GetChild(0).gameObject.activeSelf;

    [Fact]
    public void FreshInstallOpensOnMainMenuWithLevelOneOpen()
    {
        Load(0);
        Assert.True(Find("MainMenuPanel").activeSelf);
        Assert.False(Find("LevelSelectionPanel").activeSelf);
        Assert.False(Locked(1));
        Assert.True(Locked(2));
        Assert.Equal(0f, Find("Scrollbar").GetComponent<Scrollbar>().value);
    }

    [Fact]
    public void OpenLevelsFollowTotalLevelsCappedAtTen()
    {
        // totallevels sets how many levels are open: 3 opens levels 1 to 3 and leaves 4 locked. A
        // value of 14 is written back as 10 and opens level 10.
        PlayerPrefs.SetInt("totallevels", 3);
        Load(0);
        Assert.Equal(new[] { false, false, false, true }, new[] { 1, 2, 3, 4 }.Select(Locked));

        PlayerPrefs.SetInt("totallevels", 14);
        Load(0);
        Assert.Equal(10, PlayerPrefs.GetInt("totallevels"));
        Assert.False(Locked(10));
    }

    [Fact]
    public void LevelSelectionFlagIsUsedOnce()
    {
        // The flag opens level selection in place of the main menu and is reset to 0, so the next
        // load shows the main menu.
        PlayerPrefs.SetInt("levelselection", 1);
        Load(0);
        Assert.True(Find("LevelSelectionPanel").activeSelf);
        Assert.False(Find("MainMenuPanel").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("levelselection"));

        Load(0);
        Assert.True(Find("MainMenuPanel").activeSelf);
    }

    [Fact]
    public void PlayShowsLevelSelectionWithSoundAndAd()
    {
        Load(0);
        var output = Run("click play");
        Assert.True(Find("LevelSelectionPanel").activeSelf);
        Assert.False(Find("MainMenuPanel").activeSelf);
        Assert.True(SoundManager.instance.generalButtonAudioSource.isPlaying);
        Assert.Contains("ad: admob", output);
    }

    [Fact]
    public void LevelButtonStoresItsNumberAndOtherNamesLeaveIt()
    {
        Load(0);
        // A button named by a number stores that number as the level, and a non-numeric name such
        // as Lock leaves the stored 7.
        Run("click play", "click currentLevelNo 7");
        Assert.Equal(7, PlayerPrefs.GetInt("levelno"));
        Run("click currentLevelNo Lock");
        Assert.Equal(7, PlayerPrefs.GetInt("levelno"));
    }

    [Fact]
    public void NextWithNothingChosenLoadsLevelOne()
    {
        Load(0);
        // Next with no level chosen stores 1, shows an ad and swaps to the gameplay scene. That
        // load removes the menu objects and shows level 1's fire truck.
        var output = Run("click play", "click Next");
        Assert.Equal(1, PlayerPrefs.GetInt("levelno"));
        Assert.Contains("ad: unity", output);
        Assert.IsType<GamePlayUI>(Scenes.screen);
        Assert.Null(Find("MainMenuPanel"));
        Assert.True(Find("FireTruck").activeSelf);
    }

    [Fact]
    public void BackReturnsToMainMenu()
    {
        Load(0);
        Run("click play", "click backLevelSelection");
        Assert.True(Find("MainMenuPanel").activeSelf);
        Assert.False(Find("LevelSelectionPanel").activeSelf);
    }

    [Fact]
    public void GarageStepsThroughItsStopsBothWaysAndSelectsTheVehicleShown()
    {
        Load(0);
        Run("click goToItems");
        Assert.True(Find("GaragePanel").activeSelf);
        var bar = Find("Scrollbar").GetComponent<Scrollbar>();
        // Each step moves the scrollbar by 0.5, and Scrollbar clamps at 0 and 1. Three nexts give
        // 0.5, 1, 1, and three previous give 0.5, 0, 0. Each select logs twice the value: 1, 2, 2,
        // 1, 0, 0.
        var stops = new[] { "nextItem", "nextItem", "nextItem", "previousItem", "previousItem", "previousItem" }
            .Select(click => { Run("click " + click, "click selectItem"); return bar.value; });
        Assert.Equal(new[] { 0.5f, 1f, 1f, 0.5f, 0f, 0f }, stops.ToArray());
        // Run with no lines only returns everything printed so far.
        var selected = Regex.Matches(Run(), "Selected vehicle number is: (\\d)").Select(m => m.Groups[1].Value);
        Assert.Equal("122100", string.Concat(selected));

        Run("click backItemSelection");
        Assert.True(Find("MainMenuPanel").activeSelf);
        Assert.False(Find("GaragePanel").activeSelf);
    }

    [Fact]
    public void BackKeyOpensExitPanelWithOneAdThenNoClosesAndYesQuits()
    {
        Load(0);
        // Two Escape presses leave the exit panel open and show a single adcolony ad.
        var output = Run("key Escape", "key Escape");
        Assert.True(Find("ExitPanel").activeSelf);
        Assert.Single(Regex.Matches(output, "ad: adcolony"));

        Run("click no");
        Assert.False(Find("ExitPanel").activeSelf);

        bool quit = false;
        System.Action onQuit = () => quit = true;
        // Yes is seen through Application.quitting. The handler is removed afterwards, so later
        // tests don't see it.
        Application.quitting += onQuit;
        Run("key Escape", "click yes");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void LinkButtonsOpenStorePages()
    {
        Load(0);
        var buttons = typeof(MainMenuManager).GetMethods().Select(m => m.Name)
            .Where(n => n.StartsWith("promotion") || n.StartsWith("OnAd")).Append("rateUS").Append("moreAps").ToArray();
        var output = Run(buttons.Select(b => "click " + b).ToArray());
        Assert.Equal(16, buttons.Length);
        Assert.Equal(16, Regex.Matches(output, "open https://play.google.com/store/apps/.*id=com\\.example").Count);
    }

    [Fact]
    public void RestoreAndRemoveAdsLogWithButtonSound()
    {
        Load(0);
        var output = Run("click restore", "click removeAds");
        Assert.Contains("restore", output);
        Assert.Contains("removeAds", output);
        Assert.True(SoundManager.instance.generalButtonAudioSource.isPlaying);
    }
}
