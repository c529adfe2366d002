using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Adds or removes points; points are kept in the shared "HighScore" key that the level menu
/// spends.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public int currentScore = 0; //our current score
    public Text Score;
    public Text hScore;
    public Text target;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void addScore(int AddScoreValue)
    { //add score function that controls the score
        currentScore = currentScore + AddScoreValue;
        // Adds to the stored total too, so points carry across scenes and sessions, not only this
        // run.
        PlayerPrefs.SetInt("HighScore", PlayerPrefs.GetInt("HighScore") + AddScoreValue);

    }

    public void minusScore(int minus)
    {
        // No floor at zero, so removing more than the total leaves it negative.
        PlayerPrefs.SetInt("HighScore", PlayerPrefs.GetInt("HighScore") - minus);
    }
}
