/*
 * Drives the main menu, loading screen and about panel through GameTest: each test loads a scene,
 * sends named method calls with Run, and checks scene objects, saved PlayerPrefs, global flags,
 * logged output and the calls recorded on the fake Activity. Activity.answers sets what the native
 * side returns, so a test's switches and queries must be set before Load.
 */
using GameGlobalInfo;
using I2.Loc;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void LoadingScreenLoadsGamePlay()
    {
        // The loading scene moves straight on to GamePlay, and the Player object must exist once
        // the level has changed.
        Load("Loading");
        Run("frames 1");
        Assert.Equal("GamePlay", Application.loadedLevelName);
        Assert.NotNull(Find("Player"));
    }

    [Fact]
    public void FirstLaunchChoosesChineseAndButtonsSetLanguage()
    {
        Load("MainMenu");
        Run("frames 1");
        // With no FirstIn key saved, GetInt falls back to 1, so the menu treats this as a first
        // launch and picks Chinese.
        Assert.Equal("Chinese", LocalizationManager.CurrentLanguage);
        // Reloading reads back what was actually stored, which shows the menu saved FirstIn as 0
        // rather than only holding it in memory.
        PlayerPrefs.Load();
        Assert.Equal(0, PlayerPrefs.GetInt("FirstIn", 1));

        Run("Language ChangeForEnglish");
        // Each language button saves its own code (English 0, Chinese 1) as well as switching the
        // live language. The default of -1 makes a missing save fail the check.
        Assert.Equal(0, PlayerPrefs.GetInt("Language", -1));
        Assert.Equal("English", LocalizationManager.CurrentLanguage);
        Run("Language ChangeForChinese");
        Assert.Equal(1, PlayerPrefs.GetInt("Language", -1));
        Assert.Equal("Chinese", LocalizationManager.CurrentLanguage);
    }

    [Fact]
    public void LaterLaunchKeepsLanguage()
    {
        // With FirstIn already 0, the first-launch branch is skipped and the language stays
        // English instead of being forced to Chinese.
        PlayerPrefs.SetInt("FirstIn", 0);
        Load("MainMenu");
        Run("frames 1");
        Assert.Equal("English", LocalizationManager.CurrentLanguage);
    }

    [Fact]
    public void SoundFollowsFlagAndButtonTogglesIt()
    {
        GlobalInfo.soundFlag = false;
        Load("MainMenu");
        UIButton sprite = Find("SoundButton").GetComponent<UIButton>();
        // The button sprite and the listener volume are set from soundFlag on load, so false gives
        // "sound off" and volume 0.
        Assert.Equal("sound off", sprite.normalSprite);
        Assert.Equal(0, AudioListener.volume);

        // Each press flips soundFlag and then sets the volume to 1 or 0 and the sprite to match.
        // Two presses bring the menu back to where it started.
        Run("MainMenu PressSound");
        Assert.True(GlobalInfo.soundFlag);
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("sound", sprite.normalSprite);
        Run("MainMenu PressSound");
        Assert.False(GlobalInfo.soundFlag);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("sound off", sprite.normalSprite);
    }

    [Fact]
    public void PanelsOpenAndClose()
    {
        Load("MainMenu");
        Run("MainMenu OpenSettingPanel", "MainMenu OpenAboutUsPanel");
        Assert.True(Find("SettingPanel").activeSelf);
        Assert.True(Find("AboutUsPanel").activeSelf);
        Run("MainMenu CloseSettingPanel", "MainMenu CloseAboutUsPanel");
        Assert.False(Find("SettingPanel").activeSelf);
        Assert.False(Find("AboutUsPanel").activeSelf);
    }

    [Fact]
    public void ExitDialogHidesMenuAndYesQuits()
    {
        Load("MainMenu");
        Run("MainMenu ShowExitWin");
        // The exit dialog replaces the main window rather than sitting on top of it, and PressNo
        // restores both windows.
        Assert.False(Find("MainWin").activeSelf);
        Assert.True(Find("ExitWin").activeSelf);
        Run("MainMenu PressNo");
        Assert.True(Find("MainWin").activeSelf);
        Assert.False(Find("ExitWin").activeSelf);
        Run("MainMenu PressYes");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void LinksOpenStoreAndSelectLevelLoads()
    {
        Load("MainMenu");
        Run("MainMenu PressMore", "MainMenu PressRate", "MainMenu LoadSelectLevel", "frames 1");
        // The links are checked through the logged "open URL" lines, since output collects
        // everything the scene writes.
        Assert.Contains("open URL https://play.google.com/store/apps/developer?id=Example+Studio", output.ToString());
        Assert.Contains("open URL https://play.google.com/store/apps/details?id=com.examplestudio.shark.deadly.marine.simulation", output.ToString());
        Assert.Equal("SelectLevel", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(false, 0, false)]
    [InlineData(true, 0, true)]
    [InlineData(true, 1, false)]
    public void SwitchesShowAboutButtonAndRatingPrompt(bool switchesOn, int fiveStar, bool promptShown)
    {
        if (switchesOn)
        {
            Activity.answers["CanShowSwich"] = true;
        }
        PlayerPrefs.SetInt("FiveStar", fiveStar);
        Load("MainMenu");
        // Both switches are queried on every load, kefu first, whatever the answers. Traced cases:
        // off gives no About button and no prompt; on with FiveStar 0 shows both; on with FiveStar
        // 1 hides the prompt, because a rating has already been saved.
        Assert.Equal(new[] { "CanShowSwich(kefu)", "CanShowSwich(showMarket)" }, Activity.calls);
        Assert.Equal(switchesOn, Find("AboutUsButton").activeSelf);
        Assert.Equal(promptShown, Find("FiveStar").activeSelf);
    }

    [Fact]
    public void RatingReachesActivityAndCallbackSavesFiveStar()
    {
        Activity.answers["CanShowSwich"] = true;
        Load("MainMenu");
        Run("MainMenu OpenAboutUsPanel", "AboutUsPanel GoToMarket");
        Assert.Contains("GotoMarket()", Activity.calls);

        // The native rating callback hides the prompt and saves FiveStar as 1. The Load that
        // follows shows the value was written to storage.
        Run("LorroFenSdkCallback GotoMarketCallback rated");
        Assert.False(Find("FiveStar").activeSelf);
        PlayerPrefs.Load();
        Assert.Equal(1, PlayerPrefs.GetInt("FiveStar"));
    }

    [Fact]
    public void AboutPanelShowsVersionAndOpensServices()
    {
        Application.version = "2.4.1";
        Load("MainMenu");
        Run("MainMenu OpenAboutUsPanel", "frames 1", "AboutUsPanel OnClick_qqButtonn", "AboutUsPanel OnClick_emailButton",
            "AboutUsPanel OnClick_phoneButton", "AboutUsPanel OnClick_lorroFenButton");
        // The version label is filled from Application.version once the panel is open. The odd
        // method names are passed exactly as the panel declares them.
        Assert.Equal("2.4.1", Find("VersionLabel").GetComponent<UILabel>().text);
        Assert.Contains("SkipQQ(1000000001)", Activity.calls);
        Assert.Contains("OpenEmail()", Activity.calls);
        Assert.Contains("CallPhone(000012345678)", Activity.calls);
        Assert.Contains("open URL " + LorroFenSdk.WE_CHAT_URL, output.ToString());
    }

    [Fact]
    public void BannerIsRequestedAtStart()
    {
        Load("MainMenu");
        Run("frames 1");
        // The banner is requested after the first frame, with these arguments.
        Assert.Contains("ShowBanner(80, main)", Activity.calls);
    }
}
