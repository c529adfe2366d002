/*
 * Checks GPlayManager in its race scene: each test starts a race with Play.Race, calls the
 * returned manager's button methods directly, then reads back objects found with Scenes.Find,
 * along with texts, prefs and printed lines. Time passes only through Engine.Run and Engine.Frame,
 * at 0.02 s of scaled time a frame, so every wait is an exact count of frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GPlayManagerTests
{
    /// <summary>
    /// Reads a rival's mover speed by its path, e.g. "opponents/0"; a path with no object throws.
    /// </summary>
    static float Speed(string rival) => Scenes.Find(rival).GetComponent<SWS.splineMove>().speed;

    [Fact]
    public void TimeTrialSetUpShowsTheChosenBikeAndTheLevelWord()
    {
        var manager = Play.Race(3, 2, ("SelectedCar", 2), ("pick", 1), ("position", 2));

        Assert.True(Play.Shown("PlayerCars/2"));
        Assert.False(Play.Shown("PlayerCars/0"));
        // Same checks identity: the camera follows bike 2's own Transform.
        Assert.Same(Scenes.Find("PlayerCars/2").transform, manager.carsCam.cameraTarget);
        Assert.True(Play.Shown("words/2/0"));
        Assert.Equal(150, manager.timeValue);
        Assert.Equal(1, Play.Pref("Env"));
        Assert.Equal(0, Play.Pref("pick") + Play.Pref("position"));
    }

    [Theory]
    [InlineData(6, 1, 2, 150)]
    [InlineData(7, 2, 2, 180)]
    [InlineData(8, 1, 3, 150)]
    [InlineData(9, 2, 4, 180)]
    [InlineData(10, 1, 4, 150)]
    public void CareerSetUpPlacesTheRivalsOnTheChosenTrack(int level, int env, int rivals, float seconds)
    {
        var manager = Play.Race(level, env, ("SelectedCar", 1));
        var group = env == 1 ? "opponents/" : "opponents2/";
        var starts = env == 1 ? manager.positionO1 : manager.positionO2;

        Assert.Equal(seconds, manager.timeValue);
        // Of the track's four rival slots, only the first rivals are shown; level 8 on track 1
        // shows opponents/0 to 2 and hides opponents/3.
        Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(i < rivals, Play.Shown(group + i)));
        // Scenes puts these starts at (3i+3, 0, 0) on track 1 and at (500, 0, 3i+3) on track 2.
        Assert.All(Enumerable.Range(0, rivals), i => Assert.Equal(starts[i].transform.position, Scenes.Find(group + i).transform.position));
        // Track 1 starts the bike at the origin, track 2 at positiontrack2, which Scenes puts at
        // (500, 0, 0).
        var start = env == 1 ? new Vector3() : manager.positiontrack2.transform.position;
        Assert.Equal(start, Scenes.Find("PlayerCars/1").transform.position);
    }

    [Fact]
    public void GameCountsDownThenRunsTheRaceAndSpeedsTheRivalsUp()
    {
        var manager = Play.Race(9);
        // Go holds a label until stopText clears it, 2 s after the countdown's end.
        Scenes.Find("Go").GetComponent<UnityEngine.UI.Text>().text = "GO";

        manager.Game();
        Assert.True(Play.Shown("cam2"));
        Assert.False(Play.Shown("cam") || Play.Shown("skip"));
        // 0.52 s is 26 frames.
        Engine.Run(0.52f);
        Assert.Equal("3", Play.Text("ToGo"));
        Assert.True(Play.Printed("[sound] beep"));
        Engine.Run(2f);
        Assert.Equal("1", Play.Text("ToGo"));
        Engine.Run(1f);
        Assert.Equal("GO !", Play.Text("ToGo"));
        Assert.True(Play.Printed("[sound] go"));
        Engine.Run(0.1f);
        Assert.True(Play.Shown("controlls"));
        Assert.False(Play.Shown("girl/0") || Play.Shown("girl/1"));

        // Counting from Game, 9.52 s have run by now (26 + 100 + 50 + 5 + 295 frames); the two
        // later runs reach 19.52 s and 29.52 s.
        Engine.Run(5.9f);
        Assert.Equal(25, Speed("opponents/0"));
        Assert.Equal(25, Speed("opponents2/3"));
        Assert.Equal("", Play.Text("Go"));
        Engine.Run(10f);
        Assert.Equal(33, Speed("opponents/3"));
        Engine.Run(10f);
        Assert.Equal(50, Speed("opponents2/0"));
    }

    [Fact]
    public void RaceClockCountsDownAndOpensTheFailedPanelAtItsEnd()
    {
        var manager = Play.Race(1);
        manager.Game();
        Engine.Run(4.4f);
        // 4.4 s is 220 frames.
        Assert.Equal("02:29", Play.Text("timer"));

        Engine.Run(148f);
        Assert.Equal("00:01", Play.Text("timer"));
        Assert.False(Play.Shown("failedPanel"));
        // 148 s was 7400 frames; these 60 more run the clock out.
        Engine.Run(1.2f);
        Assert.True(Play.Shown("failedPanel"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PauseAndBackStopTheRaceAndResumeBringsItBack()
    {
        var manager = Play.Race(1, prefs: ("sysVolume", 1));

        manager.Pause();
        Assert.True(Play.Shown("pausePanel"));
        // The sum is zero, which means both volume and timeScale are zero, as long as neither is
        // negative.
        Assert.Equal(0, AudioListener.volume + Time.timeScale);
        manager.Resume();
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, Time.timeScale);

        manager.Back();
        Assert.True(Play.Shown("backPanel"));
        Assert.Equal(0, Time.timeScale);
        manager.NoBack();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ResumeKeepsSoundOffWhenItWasSwitchedOffInTheMenu()
    {
        var manager = Play.Race(1, prefs: ("sysVolume", 0));

        manager.Pause();
        manager.Resume();

        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData("Restart", "Levels", "")]
    [InlineData("Next", "Levels", "[ad] interstitial")]
    [InlineData("Levels", "Levels", "[ad] interstitial")]
    [InlineData("Home", "Mainmenu", "[ad] interstitial")]
    [InlineData("Back1", "VehicleSelection", "")]
    public void WaysOutOfTheRaceOpenTheirSceneWithTimeRunning(string button, string scene, string ad)
    {
        var manager = Play.Race(1);
        manager.Pause();

        Engine.Send(manager, button);
        // Send calls the button by name, but the scene changes only in this frame, because
        // SceneManager.LoadScene just queues the name for the end of the next Frame.
        Engine.Frame();

        Assert.Equal(scene, Engine.scene);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Play.Printed(ad));
    }

    [Fact]
    public void QuitGameQuitsAndNosLogs()
    {
        var manager = Play.Race(1);
        manager.Nos();
        manager.QuitGame();
        // The "[log] " prefix is what Debug.Log adds in this engine.
        Assert.True(Play.Printed("[log] abccccccc"));
        Assert.True(Engine.hasQuit);
    }

    [Fact]
    public void RaceLevelMenuShowsPricesAndPurchaseTakesThePriceOff()
    {
        var manager = Play.Race(1, prefs: ("HighScore", 1200));

        manager.CareerMode();
        Assert.True(Play.Shown("CareerPanel"));
        Assert.Equal("Total Score: 1200", Play.Text("tScore2"));

        manager.Level4();
        Assert.True(Play.Shown("lockPanel"));
        Assert.Equal("1500", Play.Text("coinsNeed"));
        // The 1500 price is more than the 1200 score, so nothing unlocks and the score stays.
        manager.purchase();
        Assert.False(manager.checkUnlock);
        Assert.Equal(1200, Play.Pref("HighScore"));

        manager.Level3();
        Assert.Equal("1000", Play.Text("coinsNeed"));
        // The 1000 price fits: 1200 - 1000 leaves 200.
        manager.purchase();
        Assert.True(manager.checkUnlock);
        Assert.Equal(200, Play.Pref("HighScore"));

        manager.Level2();
        Assert.Equal(150, manager.timeValue);
    }

    [Fact]
    public void LevelOneAndFreeRoamSetTheRaceUp()
    {
        var manager = Play.Race(1);
        // Both values are spoiled first, so that Level1 is seen to set them back to 150 and 1.
        manager.timeValue = 3;
        Time.timeScale = 0;

        manager.Level1();
        Assert.Equal(150, manager.timeValue);
        Assert.Equal(1, Time.timeScale);

        manager.FreeRoam();
        Assert.True(manager.free);
    }
}
