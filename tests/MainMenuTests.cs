/*
 * Tests drive the main-menu script: its opening, which restores sound, time scale and sysVolume
 * and asks for a banner; the splash and volume toggles; a one-second delayed load and a
 * slider-driven load of VehicleSelection; and the store links and exit. Each test opens Mainmenu
 * from a fresh prefs store.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
    static MainMenu Menu() => Play.Script<MainMenu>();

    [Fact]
    public void OpeningAsksForABannerAndTurnsSoundAndTimeOn()
    {
        // Sound, sysVolume and time scale start at 0 so that opening Mainmenu must turn each of
        // them back on.
        Play.Scene("Levels", ("sysVolume", 0));
        AudioListener.volume = 0;
        Time.timeScale = 0;

        Engine.LoadScene("Mainmenu");

        Assert.True(Play.Printed("[ad] banner"));
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, Play.Pref("sysVolume"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SplashCallHidesTheSplash()
    {
        Play.Scene("Mainmenu");
        Menu().splashCall();
        Assert.False(Play.Shown("splash"));
    }

    [Fact]
    public void VolumeOffAndOnMarkTheIconAndStoreTheChoice()
    {
        Play.Scene("Mainmenu");

        Menu().VolumeOff();
        // Child "0" of the volume icon marks the muted state.
        Assert.True(Play.Shown("volume/0"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, Play.Pref("sysVolume"));

        Menu().VolumeOn();
        Assert.False(Play.Shown("volume/0"));
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, Play.Pref("sysVolume"));
    }

    [Fact]
    public void PlayLoadingShowsTheLoadingPanelThenOpensVehicleSelectionAfterOneSecond()
    {
        Play.Scene("Mainmenu");

        Menu().playLoading();
        // At 0.9 seconds the panel is up and the scene unchanged; by 1.02 seconds VehicleSelection
        // has loaded.
        Engine.Run(0.9f);
        Assert.True(Play.Shown("loadingPanel"));
        Assert.Equal("Mainmenu", Engine.scene);

        Engine.Run(0.12f);
        Assert.Equal("VehicleSelection", Engine.scene);

        Engine.LoadScene("Mainmenu");
        Menu().VehicleSelection();
        Engine.Frame();
        Assert.Equal("VehicleSelection", Engine.scene);
    }

    [Fact]
    public void LoadingScreenSliderFollowsTheLoadAndFillsAtNinetyPercent()
    {
        Play.Scene("Mainmenu");
        var slider = Scenes.Find("slide").GetComponent<Slider>();

        Menu().loadingScreenExample();
        Engine.Run(0.1f);
        Assert.True(Play.Shown("loadingPanel"));
        // Partway through the load the slider shows a fraction between 0.3 and 0.5, and it reads 1
        // by the time the scene has switched.
        Assert.InRange(slider.value, 0.3f, 0.5f);

        Engine.Run(0.2f);
        Assert.Equal("VehicleSelection", Engine.scene);
        Assert.Equal(1f, slider.value);
    }

    [Fact]
    public void MoreAndRateUsOpenTheStorePages()
    {
        Play.Scene("Mainmenu");

        Menu().More();
        Menu().RateUs();

        Assert.True(Play.Printed("[open] https://play.google.com/store/apps/developer?id="));
        // The trailing newline checks that the app identifier is the last part of the printed
        // link.
        Assert.True(Play.Printed("[open] https://play.google.com/store/apps/details?id=" + Application.identifier + "\n"));
    }

    [Fact]
    public void ExitQuitsTheGame()
    {
        Play.Scene("Mainmenu");
        Menu().Exit();
        Assert.True(Engine.hasQuit);
    }
}
