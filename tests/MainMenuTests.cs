/*
 * Exercises the main menu scene as a player would. Each test loads MainMenu through Menu, then
 * calls MainMenuScript's button and toggle handlers directly. It checks the panels, PlayerPrefs,
 * QualitySettings and the interstitial count that Play reads from console output. Play's
 * constructor clears PlayerPrefs and the static LevelPanelOn flag, so a test sees defaults unless
 * it writes prefs or the flag before calling Menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : Play
{
    /// <summary>
    /// Prefs and LevelPanelOn have to be set before this call, because the restored state is
    /// already in place when it returns.
    /// </summary>
    MainMenuScript Menu()
    {
        Load("MainMenu");
        return Find<MainMenuScript>();
    }

    [Fact]
    public void MenuStartUp()
    {
        MainMenuScript menu = Menu();

        // With no saved prefs the menu starts at volume 0.5, with Arrows controls and automatic
        // gearbox, and at quality level 3, which the Good toggle stands for.
        Assert.Equal(0.5f, menu.Music.value);
        Assert.Equal("Arrows", PlayerPrefs.GetString("Controls"));
        Assert.True(menu.Arrow_Toggle.isOn && menu.Automatic_Toggle.isOn && menu.Good_Toogle.isOn);
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Assert.True(menu.MainMenuPanel.activeSelf);
        Assert.False(menu.LevelPanel.activeSelf);
        // The interstitial is requested by hand here, so a count of one shows that loading the
        // menu itself showed none.
        Find<GoogleMobileAdsScript>().ShowInterstitial();
        Assert.Equal(1, Shown(Interstitial));
    }

    [Theory]
    [InlineData("Tilt", "Manual", "Fastest", 0)]
    [InlineData("Steering", "Automatic", "Fast", 1)]
    [InlineData("Arrows", "Manual", "Beautiful", 4)]
    [InlineData("Tilt", "Manual", "Fantastic", 5)]
    [InlineData("Steering", "Manual", "Unknown", 3)]
    public void MenuStartUpRestoresSavedChoices(string controls, string gearbox, string quality, int level)
    {
        PlayerPrefs.SetFloat("Volume", 0.2f);
        PlayerPrefs.SetString("Controls", controls);
        PlayerPrefs.SetString("Gearbox", gearbox);
        PlayerPrefs.SetString("Quality", quality);
        MainMenuScript.LevelPanelOn = true;
        MainMenuScript menu = Menu();

        Assert.Equal(0.2f, menu.Music.value);
        Assert.Equal(controls, PlayerPrefs.GetString("Controls"));
        Assert.True((controls == "Tilt" ? menu.Tilt_Toggle : controls == "Steering" ? menu.Steering_Toggle : menu.Arrow_Toggle).isOn);
        Assert.True((gearbox == "Manual" ? menu.manual_Toggle : menu.Automatic_Toggle).isOn);
        // The index follows the quality level, so slot 2 is null: no toggle stands for level 2 and
        // no row expects it. The "Unknown" row expects level 3, the same as the default.
        Toggle[] qualities = { menu.Fasest_Toogle, menu.Fast_Toogle, null, menu.Good_Toogle, menu.Beautiful_Toogle, menu.Fantastic_Toogle };
        Assert.True(qualities[level].isOn);
        Assert.Equal(level, QualitySettings.GetQualityLevel());
        Assert.True(menu.LevelPanel.activeSelf);
        Assert.False(menu.MainMenuPanel.activeSelf);
    }

    [Fact]
    public void MenuNavigation()
    {
        MainMenuScript menu = Menu();

        menu.Play();
        Assert.True(menu.LevelPanel.activeSelf);
        Assert.False(menu.MainMenuPanel.activeSelf);
        menu.Back();
        Assert.False(menu.LevelPanel.activeSelf);
        Assert.True(menu.MainMenuPanel.activeSelf);
        // By this point Play and Back together have shown exactly one interstitial.
        Assert.Equal(1, Shown(Interstitial));
        menu.Settings();
        Assert.True(menu.SettingPanel.activeSelf);
        Assert.False(menu.MainMenuPanel.activeSelf);
        menu.MusicMain.volume = 0.3f;
        menu.CloseSettingPanel();
        Assert.False(menu.SettingPanel.activeSelf);
        Assert.True(menu.MainMenuPanel.activeSelf);
        // Closing settings stores the audio source's volume, here 0.3, under "Volume", and the
        // settings round trip raises the interstitial count to two.
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("Volume"));
        Assert.Equal(2, Shown(Interstitial));
        menu.Quit();
        // Quit is detected by the "Application.Quit" text it leaves in the captured output.
        Assert.Contains("Application.Quit", Printed);
    }

    [Fact]
    public void MusicVolume()
    {
        MainMenuScript menu = Menu();

        menu.Music.value = 0.25f;
        // The slider value is not copied at once; the audio source picks up 0.25 only after frames
        // have run.
        Frames(0.1f);
        Assert.Equal(0.25f, menu.MusicMain.volume);
    }

    [Fact]
    public void SettingsChoices()
    {
        MainMenuScript menu = Menu();

        menu.Steering(true);
        Assert.Equal("Steering", PlayerPrefs.GetString("Controls"));
        menu.TiltA(true);
        // A handler called with false writes nothing, so the Tilt choice from the line before is
        // kept.
        menu.Arrows(false);
        Assert.Equal("Tilt", PlayerPrefs.GetString("Controls"));
        menu.Arrows(true);
        Assert.Equal("Arrows", PlayerPrefs.GetString("Controls"));
        menu.ManualGear(true);
        menu.AutomaticGear(false);
        Assert.Equal("Manual", PlayerPrefs.GetString("Gearbox"));
        menu.AutomaticGear(true);
        Assert.Equal("Automatic", PlayerPrefs.GetString("Gearbox"));
        var qualities = new (System.Action<bool> choose, string name, int level)[]
        {
            (menu.fastet, "Fastest", 0), (menu.Fast, "Fast", 1), (menu.Good, "Good", 3), (menu.Beautiful, "Beautiful", 4), (menu.Fantastic, "Fantastic", 5),
        };
        foreach (var (choose, name, level) in qualities)
        {
            choose(true);
            Assert.Equal(name, PlayerPrefs.GetString("Quality"));
            Assert.Equal(level, QualitySettings.GetQualityLevel());
        }
        // Switching every quality toggle off changes nothing, which leaves Fantastic, level 5,
        // from the last choice in the loop.
        foreach (var (choose, _, _) in qualities) choose(false);
        Assert.Equal("Fantastic", PlayerPrefs.GetString("Quality"));
        Assert.Equal(5, QualitySettings.GetQualityLevel());
    }

    [Theory]
    [InlineData(null, 1)]
    [InlineData(3, 3)]
    public void LevelSelect(int? completed, int unlocked)
    {
        // With no saved key only level 1 is open; a saved 3 opens levels 1 through 3.
        if (completed != null) PlayerPrefs.SetInt("jeepLevelCompleted", completed.Value);
        MainMenuScript menu = Menu();

        menu.Play();
        Frames(0.2f);
        foreach (LevelIconController icon in All<LevelIconController>(menu.LevelPanel))
        {
            // An open icon has its Button enabled and its first child hidden, and a locked icon
            // has the reverse.
            Assert.Equal(icon.level <= unlocked, icon.GetComponent<Button>().enabled);
            Assert.Equal(icon.level > unlocked, icon.transform.GetChild(0).gameObject.activeSelf);
        }
    }

    [Fact]
    public void StartALevel()
    {
        MainMenuScript menu = Menu();
        menu.Play();

        // Starting level 3 saves it as "Level", swaps the level panel for the loading panel and
        // shows one interstitial.
        menu.StartLevelNo(3);
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Assert.False(menu.LevelPanel.activeSelf);
        Assert.True(menu.loadingPanel.activeSelf);
        Assert.Equal(1, Shown(Interstitial));
        Find<GoogleMobileAdsScript>().ShowInterstitial();
        Assert.Equal(2, Shown(Interstitial));
    }

    [Fact]
    public void Loading()
    {
        MainMenuScript menu = Menu();
        menu.StartLevelNo(1);
        Slider bar = Find<loadingGamePlay>().loadSlider;

        // The timeline after StartLevelNo runs as follows. At 1 s the load slider is at 0.5, and
        // by 1.3 s a second interstitial has shown. At 1.8 s the menu is still active, and by 2.1
        // s City_Scene has replaced it with no further interstitial.
        Frames(1);
        Assert.Equal(0.5f, bar.value, 3);
        Assert.Equal(1, Shown(Interstitial));
        Frames(0.3f);
        Assert.Equal(2, Shown(Interstitial));
        Frames(0.5f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Frames(0.3f);
        Assert.Equal("City_Scene", SceneManager.GetActiveScene().name);
        Assert.Equal(2, Shown(Interstitial));
    }
}
