/*
 * Tests drive the race scene through Play.Race, which loads GamePlay with a Level and Env and runs
 * one frame. Ride teleports the player bike and runs a frame so the per-frame checks see the new
 * position, and Scenes.Enter fires a trigger contact. Several tests rely on respawning lasting
 * under 1.4 seconds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
    static GameObject Bike => Scenes.Find("PlayerCars/0");

    /// <summary>
    /// The position is set before the frame runs so that the frame's checks use it.
    /// </summary>
    static void Ride(float z)
    {
        Bike.transform.position = new Vector3(0, 0, z);
        Engine.Frame();
    }

    [Fact]
    public void RidingBackPastThreeUnitsWarnsAndRidingOnClearsIt()
    {
        Play.Race(1);

        // Going from 20 back to 16.9 is 3.1 units, which is past the three-unit limit, so the text
        // and the warning sound both appear.
        Ride(20);
        Ride(16.9f);
        Assert.Equal("Wrong Way!", Play.Text("wrongWay"));
        Assert.True(Play.Shown("sounds/2"));

        Ride(17);
        Assert.Equal("", Play.Text("wrongWay"));
        Assert.False(Play.Shown("sounds/2"));
    }

    [Fact]
    public void WrongWayNeedsMoreThanThreeUnitsAndNeverShowsWhileRespawning()
    {
        Play.Race(1);

        Ride(20);
        // A 2.9-unit drop, from 20 to 17.1, gives no warning.
        Ride(17.1f);
        Assert.Equal("", Play.Text("wrongWay"));

        Ride(30);
        // While the respawn runs, backward moves do not warn; after 1.4 seconds they do again.
        Engine.Press(KeyCode.R);
        Ride(-1);
        Ride(-5);
        Assert.Equal("", Play.Text("wrongWay"));
        Engine.Run(1.4f);
        Ride(-9);
        Assert.Equal("Wrong Way!", Play.Text("wrongWay"));
    }

    [Fact]
    public void RespawnPutsTheBikeBackAtItsStartThenAtItsCheckpoint()
    {
        Play.Race(1);
        var controller = Bike.GetComponent<playerController>();
        Ride(40);
        Engine.Press(KeyCode.R);
        // With no checkpoint reached, respawn returns the bike to its start at the origin.
        Assert.Equal(new Vector3(), Bike.transform.position);

        Ride(50);
        // A checkpoint is untagged and hidden on entry, so it counts once, and the next respawn
        // puts the bike at z 50, where it was entered.
        var checkpoint = Scenes.Enter(Bike, "checkpoint");
        Assert.Equal("Untagged", checkpoint.tag);
        Assert.False(checkpoint.activeSelf);
        // The crash handling, outside this project, saves a ragdoll and turns the particles on.
        var ragdoll = new GameObject("ragdoll");
        controller.ragDollSaved = ragdoll;
        Scenes.Find("PlayerCars/0/4").SetActive(true);
        // This lets the first respawn finish before the second one.
        Engine.Run(1.4f);
        Ride(80);

        Engine.Press(KeyCode.R);
        Assert.Equal(new Vector3(0, 0, 50), Bike.transform.position);
        // Respawn destroys the saved ragdoll and hides children 1, 3 and 4; after 1.4 seconds
        // child 1 and 3/7 are shown again and respawning is false.
        Assert.DoesNotContain(ragdoll, Engine.Objects);
        Assert.False(Play.Shown("PlayerCars/0/1") || Play.Shown("PlayerCars/0/3") || Play.Shown("PlayerCars/0/4"));
        Assert.True(controller.respawning);
        Engine.Run(1.4f);
        Assert.True(Play.Shown("PlayerCars/0/1") && Play.Shown("PlayerCars/0/3/7"));
        Assert.False(controller.respawning);
    }

    [Theory]
    [InlineData(1, 4, 5)]
    [InlineData(2, 3, 4)]
    [InlineData(3, 4, 5)]
    [InlineData(4, 7, 8)]
    [InlineData(5, 7, 8)]
    public void EachLetterRevealsTheNextOneAndTheNamedLetterSetsPick(int level, int picking, int letters)
    {
        Play.Race(level);
        var word = "words/" + (level - 1) + "/";

        for (int letter = 1; letter <= letters; letter++)
        {
            // pick is checked before each letter. For example, level 2 has picking 3, so pick
            // turns 1 when the third of four letters is entered.
            Assert.Equal(letter > picking, Play.Pref("pick") == 1);
            var trigger = Scenes.Enter(Bike, "word" + level);
            Assert.False(trigger.activeSelf);
            Assert.True(Play.Shown(word + letter));
            Assert.All(Enumerable.Range(letter + 1, 8 - letter), next => Assert.False(Play.Shown(word + next)));
        }
        Assert.Equal(1, Play.Pref("pick"));
        // The sound prints once for each letter.
        Assert.Equal(letters, Play.Output.ToString().Split("[sound] letter").Length - 1);
        // With every letter collected, the trigger that is entered stays active.
        Assert.True(Scenes.Enter(Bike, "word" + level).activeSelf);
    }

    [Fact]
    public void DustTriggersTurnTheParticlesOnAndOff()
    {
        Play.Race(1);
        Scenes.Enter(Bike, "dustRoad");
        Assert.True(Play.Shown("PlayerCars/0/4"));
        Scenes.Enter(Bike, "dustEnd");
        Assert.False(Play.Shown("PlayerCars/0/4"));
    }

    [Fact]
    public void TimeTrialFinishPaysTheRewardsAndUnlocksTheNextLevel()
    {
        Play.Race(1, prefs: new[] { ("HighScore", 10), ("Reward", 150), ("Reward2", 100) });
        // Four letters are enough to set pick on level 1, so the word reward is paid: 10 + 150 +
        // 100 = 260.
        foreach (var letter in Enumerable.Range(1, 4)) Scenes.Enter(Bike, "word1");

        Scenes.Enter(Bike, "finish");

        Assert.Equal(260, Play.Pref("HighScore"));
        Assert.Equal(1, Play.Pref("LevelLock2"));
        Assert.Equal("150", Play.Text("rewardText"));
        Assert.Equal("Word Collect Reward $ : 100", Play.Text("reward2Text"));
        Assert.True(Play.Shown("levelComplete") && Play.Shown("rewardPanel"));
        // The finish pauses the race, with volume and time scale both at 0.
        Assert.Equal(0, AudioListener.volume + Time.timeScale);
    }

    [Theory]
    [InlineData(0, 400)]
    [InlineData(1, 300)]
    [InlineData(2, 200)]
    [InlineData(3, 0)]
    public void CareerFinishShowsThePlaceAndPaysOnlyTheFirstThree(int ahead, int paid)
    {
        Play.Race(9, prefs: new[] { ("position1", 400), ("position2", 300), ("position3", 200) });
        // Each rival that finishes first pushes the player back one place. For example, ahead 2
        // gives Position 3 and pays position3, which is 200; ahead 3 pays nothing and leaves the
        // reward text empty.
        foreach (var rival in Enumerable.Range(0, ahead)) Scenes.Enter(Scenes.Find("opponents/" + rival), "finish");

        Scenes.Enter(Bike, "finish");

        Assert.Equal("Position  " + (ahead + 1), Play.Text("pos"));
        Assert.Equal(paid, Play.Pref("HighScore"));
        Assert.Equal(paid > 0 ? "REWARD  " + paid : "", Play.Text("posReward"));
        Assert.True(Play.Shown("levelComplete") && Play.Shown("positionPanel"));
        Assert.Equal(0, AudioListener.volume + Time.timeScale);
    }

    [Theory]
    [InlineData(6)]
    [InlineData(7)]
    [InlineData(8)]
    [InlineData(9)]
    [InlineData(10)]
    public void CareerFinishUnlocksTheNextLevelOnSixToNine(int level)
    {
        Play.Race(level);
        Scenes.Enter(Bike, "finish");
        // Only LevelLock7 to LevelLock10 are checked, so level 10 unlocks none of them.
        Assert.All(Enumerable.Range(7, 4), next => Assert.Equal(next == level + 1 ? 1 : 0, Play.Pref("LevelLock" + next)));
    }

    [Fact]
    public void RivalCountsOnceAndAPlayerTaggedOpponentControllerPays()
    {
        Play.Race(6, prefs: ("Reward", 150));
        var rival = Scenes.Find("opponents/0");
        // A second contact from the same rival leaves position at 1.
        Scenes.Enter(rival, "finish");
        Scenes.Enter(rival, "finish");
        Assert.Equal(1, Play.Pref("position"));

        PlayerPrefs.SetInt("Level", 1);
        // Tagged Player, the rival's finish takes the player path with Level 1, paying Reward 150
        // onto an empty balance and unlocking level 2.
        rival.tag = "Player";
        Scenes.Enter(rival, "finish");
        Assert.Equal(150, Play.Pref("HighScore"));
        Assert.Equal(1, Play.Pref("LevelLock2"));
        Assert.True(Play.Shown("rewardPanel"));
    }
}
