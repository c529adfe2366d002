/*
 * Tests drive the level-selection menu: each one builds a scene from a fresh PlayerPrefs store,
 * calls menu methods directly or sends them by name, advances frames or time, then checks shown
 * objects, prefs, texts and printed lines. Several tests compare elapsed time against the menu's
 * loading delays, so the times passed to Engine.Run sit just below and just above each delay.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelSelectionTests
{
    /// <summary>
    /// Looks the script up again on every call, so after a LoadScene the test reaches the new
    /// scene's instance.
    /// </summary>
    static LevelSelection Menu() => Play.Script<LevelSelection>();

    /// <summary>
    /// Child "1" of a slot is its lock cover. Slots count from zero, so slot 3 is level 4, whose
    /// key is LevelLock4.
    /// </summary>
    static bool Covered(int slot) => Play.Shown("Levels/" + slot + "/1");

    [Fact]
    public void OpeningBringsPausedSoundBackClearsTheModesAndShowsTheBalance()
    {
        // Starting in GamePlay means the LoadScene below runs the menu's opening code. volPause 1
        // with sysVolume 1 is the paused-sound case that the opening should undo.
        Play.Scene("GamePlay", ("volPause", 1), ("sysVolume", 1), ("TimeMode", 1), ("CareerMode", 1), ("HighScore", 70));
        AudioListener.volume = 0;

        Engine.LoadScene("Levels");
        Engine.Frame();

        Assert.True(Play.Printed("[ad] banner"));
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(0, Play.Pref("volPause"));
        Assert.Equal(0, Play.Pref("TimeMode") + Play.Pref("CareerMode"));
        // Opening the menu sets LevelLock6 itself, so the first career slot is never covered in
        // the lock tests.
        Assert.Equal(1, Play.Pref("LevelLock6"));
        Assert.Equal("70", Play.Text("highScore"));

        // The balance text picks up a HighScore changed after opening once a frame has run.
        PlayerPrefs.SetInt("HighScore", 90);
        Engine.Frame();
        Assert.Equal("90", Play.Text("totalMoney"));

        // With sysVolume 0 the opening leaves volume at 0, so the restore depends on sysVolume
        // being 1.
        PlayerPrefs.SetInt("sysVolume", 0);
        PlayerPrefs.SetInt("volPause", 1);
        AudioListener.volume = 0;
        Engine.LoadScene("Levels");
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void ModesOpenTheirLevelSetsAndGoingBackHidesBoth()
    {
        Play.Scene("Levels");

        // Mode 1 shows slots 0-4 and hides 5-9; mode 2 shows the reverse.
        Menu().mode(1);
        Engine.Frame();
        Assert.True(Play.Shown("LevelPanel"));
        Assert.All(Enumerable.Range(0, 5), slot => Assert.True(Play.Shown("Levels/" + slot)));
        Assert.All(Enumerable.Range(5, 5), slot => Assert.False(Play.Shown("Levels/" + slot)));

        Menu().backToModeSelection();
        Assert.False(Play.Shown("LevelPanel"));
        Assert.True(Play.Shown("modePanel"));
        Assert.Equal(0, Play.Pref("TimeMode"));
        Assert.All(Enumerable.Range(0, 10), slot => Assert.False(Play.Shown("Levels/" + slot)));

        Menu().mode(2);
        Engine.Frame();
        Assert.Equal(1, Play.Pref("CareerMode"));
        Assert.All(Enumerable.Range(5, 5), slot => Assert.True(Play.Shown("Levels/" + slot)));
        Assert.False(Play.Shown("Levels/0"));

        Menu().backToModeSelection();
        Menu().ToPanel2();
        Assert.True(Play.Shown("LevelPanel"));

        Menu().backToModeSelection();
        // FreeMode is set here so the test can show that CareerModeLoad clears it.
        PlayerPrefs.SetInt("FreeMode", 1);
        Menu().CareerModeLoad();
        Assert.True(Play.Shown("loading"));
        // 2.02 seconds is just past the two-second loading delay.
        Engine.Run(2.02f);
        Assert.True(Play.Shown("LevelPanel"));
        Assert.False(Play.Shown("loading"));
        Assert.Equal(0, Play.Pref("FreeMode"));
    }

    [Theory]
    [InlineData(1, 1)]
    [InlineData(1, 2)]
    [InlineData(1, 3)]
    [InlineData(1, 4)]
    [InlineData(2, 6)]
    [InlineData(2, 7)]
    [InlineData(2, 8)]
    [InlineData(2, 9)]
    public void EachLockCoverFollowsItsOwnLevelLockKey(int mode, int slot)
    {
        // Keys count from 1 while slots count from 0, so slot 6 unlocks through LevelLock7.
        Play.Scene("Levels", ("LevelLock" + (slot + 1), 1));

        Menu().mode(mode);
        Engine.Frame();

        var set = mode == 1 ? Enumerable.Range(1, 4) : Enumerable.Range(5, 5);
        // Expected cover for each slot: uncovered if it is the unlocked slot or slot 5. For
        // example, mode 2 with slot 7 leaves slots 5 and 7 open and covers 6, 8 and 9.
        Assert.All(set, other => Assert.Equal(other != slot && other != 5, Covered(other)));
    }

    [Theory]
    [InlineData(1, 200, 150)]
    [InlineData(2, 250, 200)]
    [InlineData(3, 300, 300)]
    [InlineData(4, 400, 400)]
    [InlineData(5, 500, 500)]
    public void TimeTrialLevelsSaveTheirSettingsThenLoadTheRace(int level, int target, int reward)
    {
        Play.Scene("Levels", ("Env", 2));

        // Sends the message by name, for example "Level3play".
        Engine.Send(Menu(), "Level" + level + "play");
        Assert.True(Play.Shown("loading"));
        // At 1.9 seconds the menu is still open; after 2.02 seconds in total the race has loaded.
        Engine.Run(1.9f);
        Assert.Equal("Levels", Engine.scene);
        Engine.Run(0.12f);

        Assert.Equal("GamePlay", Engine.scene);
        // Env started at 2, so the expected Env of 1 shows that every time-trial level writes Env
        // 1. Reward2 is 100 for each level.
        Assert.Equal(new[] { level, target, reward, 100, 1 }, new[] { "Level", "Target", "Reward", "Reward2", "Env" }.Select(Play.Pref));
    }

    [Theory]
    [InlineData(6, 600, 400, 300, 200, 100, 1)]
    [InlineData(7, 700, 500, 300, 200, 100, 2)]
    [InlineData(8, 800, 800, 400, 300, 200, 1)]
    [InlineData(9, 900, 800, 400, 300, 200, 2)]
    [InlineData(10, 900, 800, 600, 500, 400, 1)]
    public void CareerLevelsSaveTheirSettingsAndTheChosenEnvironment(int level, int target, int reward, int first, int second, int third, int env)
    {
        // 3 - env starts Env at the other value, so the check after environment() proves that the
        // call writes it.
        Play.Scene("Levels", ("Env", 3 - env));

        Engine.Send(Menu(), "Level" + level + "play");
        Assert.True(Play.Shown("envPanel"));
        Assert.Equal(new[] { level, target, reward, first, second, third }, new[] { "Level", "Target", "Reward", "position1", "position2", "position3" }.Select(Play.Pref));

        Menu().environment(env);
        Assert.Equal(env, Play.Pref("Env"));
        // After the environment is picked, the race loads after about one second: still in Levels
        // at 0.9 seconds, in GamePlay by 1.02 seconds.
        Engine.Run(0.9f);
        Assert.Equal("Levels", Engine.scene);
        Engine.Run(0.12f);
        Assert.Equal("GamePlay", Engine.scene);
    }

    [Fact]
    public void LockShowsThePriceAndBuyUnlocksOnlyWhenTheBalanceCoversIt()
    {
        Play.Scene("Levels", ("HighScore", 250));
        Menu().mode(1);
        Engine.Frame();

        // Slot 3 is priced at 300, which is above the 250 balance.
        Menu().Lock(3);
        Assert.True(Play.Shown("unlockPanel"));
        Assert.Equal("300", Play.Text("CoinsShow"));
        Assert.Equal("250", Play.Text("CoinsTotal"));

        // 250 is below 300, so Buy changes nothing and the panel stays open.
        Menu().Buy();
        Engine.Frame();
        Assert.Equal(250, Play.Pref("HighScore"));
        Assert.Equal(0, Play.Pref("LevelLock4"));
        Assert.True(Play.Shown("unlockPanel"));
        Assert.True(Covered(3));

        // A balance exactly equal to the price is enough: 300 - 300 leaves 0, LevelLock4 is set
        // and the cover hides.
        PlayerPrefs.SetInt("HighScore", 300);
        Menu().Buy();
        Engine.Frame();
        Assert.Equal(0, Play.Pref("HighScore"));
        Assert.Equal(1, Play.Pref("LevelLock4"));
        Assert.False(Play.Shown("unlockPanel"));
        Assert.False(Covered(3));
    }

    [Fact]
    public void FreeRoamPlayOpensPracticeAfterTwoSeconds()
    {
        // Level starts at 3 so the test can show that free roam resets it to 0.
        Play.Scene("Levels", ("Level", 3));

        Menu().FreeRoamPlay();
        Assert.True(Play.Shown("loading"));
        Engine.Run(2.02f);

        Assert.Equal("PracticeRCC", Engine.scene);
        Assert.Equal(1, Play.Pref("FreeMode"));
        Assert.Equal(0, Play.Pref("Level"));
    }

    [Fact]
    public void VehicleSelectionButtonsOpenVehicleSelection()
    {
        Play.Scene("Levels");
        Menu().ToVehicleSelection();
        Engine.Frame();
        // ToVehicleSelection asks for a video ad; vehicleSelect, below, only switches scene.
        Assert.True(Play.Printed("[ad] unity video"));
        Assert.Equal("VehicleSelection", Engine.scene);

        Engine.LoadScene("Levels");
        Menu().vehicleSelect();
        Engine.Frame();
        Assert.Equal("VehicleSelection", Engine.scene);
    }
}
