/*
 * addScore and minusScore move the stored HighScore (100 + 50 - 30 = 120), while currentScore ends
 * at 50.
 */
using UnityEngine;
using Xunit;

public class ScoreTests
{
    [Fact]
    public void AddScoreAndMinusScoreChangeTheStoredBalance()
    {
        Play.Scene("GamePlay", ("HighScore", 100));
        var score = Play.Script<ScoreManager>();

        score.addScore(50);
        score.minusScore(30);

        Assert.Equal(50, score.currentScore);
        Assert.Equal(120, Play.Pref("HighScore"));
    }
}
