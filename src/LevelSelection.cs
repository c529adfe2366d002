/*
 * Runs the level selection screen and hands the chosen level's settings to the gameplay scene
 * through PlayerPrefs keys. A mode button calls mode, which sets the TimeMode or CareerMode flag,
 * and Update reads that flag every frame to show level buttons 0–4 or 5–9 and to show or hide each
 * button's lock overlay from its LevelLock key. Picking a level writes Level, Target, Reward and
 * related keys, then either loads GamePlay after a delayed Invoke or, for career levels, opens the
 * environment panel whose choice loads it. Lock and Buy pass the price and level index through
 * PlayerPrefs to spend the HighScore balance on unlocking a level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{

    //Coins
    public int coinsNo;
    public Text coins;
    /// <summary>
    /// Price unit per index step; because Lock multiplies it by the index, a level's unlock price
    /// grows in step with its position.
    /// </summary>
    public int NoCoins;
    public Text CoinsShow;
    public Text CoinsTotal;
    /// <summary>
    /// Purchase dialog that Lock opens and Buy closes once the price has been paid.
    /// </summary>
    public GameObject unlockPanel;
    /// <summary>
    /// Level list panel, opened by mode, CareerMode and ToPanel2 and closed by backToModeSelection.
    /// </summary>
    public GameObject LevelPanel;

    /// <summary>
    /// Environment picker that career levels 6–10 open instead of loading the scene themselves.
    /// </summary>
    public GameObject envPanel;
    public GameObject modePanel;

    //High Score
    public Text highScore;

    /// <summary>
    /// Level buttons, read at indices 0 to 9: 0–4 for time trial, 5–9 for career. Child 1 of each
    /// button is its lock overlay, hidden once the level is unlocked.
    /// </summary>
    public GameObject[] Levels; 

    /// <summary>
    /// Last index passed to Lock; it is also saved under "index" so that Buy can read it back.
    /// </summary>
    public int index;


    //Loading Screen
    public GameObject loading;

    //Total money
    public Text totalMoney;

    /// <summary>
    /// Requests the banner in Awake, before Start, so it is asked for as soon as the scene object
    /// exists; this needs AdsManager.instance to be set by then.
    /// </summary>
    private void Awake()
    {
        AdsManager.instance.ShowBanner();
    }
    void Start()
    {
        //VOLUME TO 1
        if (PlayerPrefs.GetInt("volPause") == 1 && PlayerPrefs.GetInt("sysVolume") == 1)
        {
            
            // Volume is restored only when both volPause and sysVolume are 1; clearing volPause
            // afterwards means this happens once rather than on every later Start.
            AudioListener.volume = 1;
            PlayerPrefs.SetInt("volPause", 0);
        }
        

        // Both mode flags are cleared so that Update shows no level group until mode picks one.
        PlayerPrefs.SetInt("TimeMode", 0);
        PlayerPrefs.SetInt("CareerMode", 0);

        // LevelLock6 is set on every Start, so the first career level (Levels[5]) is always
        // unlocked.
        PlayerPrefs.SetInt("LevelLock6", 1);

        // Restores normal time in case an earlier scene left the game paused.
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        // HighScore works as the spendable coin balance (Buy subtracts from it), so the high score
        // and total money texts show the same number, refreshed every frame.
        highScore.text = string.Empty + PlayerPrefs.GetInt("HighScore").ToString();
       
        //THIS IS TOTAL MONEY DISPLAY
        totalMoney.text = string.Empty + PlayerPrefs.GetInt("HighScore").ToString();
         

        PlayerPrefs.SetInt("HighScore", PlayerPrefs.GetInt("HighScore"));

        //TIME TRIAL MODE

        if (PlayerPrefs.GetInt("TimeMode") == 1)
        {
            // In time trial all five buttons are activated; the checks below only toggle each
            // button's lock overlay. Levels[0] has no lock check, so level 1 is always open.
            Levels[0].gameObject.SetActive(true);
            Levels[1].gameObject.SetActive(true);
            Levels[2].gameObject.SetActive(true);
            Levels[3].gameObject.SetActive(true);
            Levels[4].gameObject.SetActive(true);


            // LevelLockN controls Levels[N-1]. Only a stored 1 hides the overlay: a missing key
            // reads as 0, so a level that was never bought shows as locked.
            if (PlayerPrefs.GetInt("LevelLock2") == 1)
            {
                Levels[1].gameObject.SetActive(true);
                Levels[1].transform.GetChild(1).gameObject.SetActive(false);

            }
            else
            {
                Levels[1].transform.GetChild(1).gameObject.SetActive(true);

            }

            if (PlayerPrefs.GetInt("LevelLock3") == 1)
            {
                Levels[2].gameObject.SetActive(true);
                Levels[2].transform.GetChild(1).gameObject.SetActive(false);

            }

            else
            {
                Levels[2].transform.GetChild(1).gameObject.SetActive(true);

            }


            if (PlayerPrefs.GetInt("LevelLock4") == 1)
            {
                Levels[3].gameObject.SetActive(true);
                Levels[3].transform.GetChild(1).gameObject.SetActive(false);

            }

            else
            {
                Levels[3].transform.GetChild(1).gameObject.SetActive(true);

            }


            if (PlayerPrefs.GetInt("LevelLock5") == 1)
            {
                Levels[4].gameObject.SetActive(true);
                Levels[4].transform.GetChild(1).gameObject.SetActive(false);

            }
            else
            {
                Levels[4].transform.GetChild(1).gameObject.SetActive(true);

            }

        }

        else if (PlayerPrefs.GetInt("CareerMode") == 1)
        {
            // Career mode uses the same pattern for Levels[5..9] with keys LevelLock6 to
            // LevelLock10. Because Start sets LevelLock6, the overlay on Levels[5] is always
            // hidden.
            Levels[5].gameObject.SetActive(true);
            Levels[6].gameObject.SetActive(true);
            Levels[7].gameObject.SetActive(true);
            Levels[8].gameObject.SetActive(true);
            Levels[9].gameObject.SetActive(true);

            if (PlayerPrefs.GetInt("LevelLock6") == 1)
            {
                Levels[5].gameObject.SetActive(true);
                Levels[5].transform.GetChild(1).gameObject.SetActive(false);

            }
            else
            {
                Levels[5].transform.GetChild(1).gameObject.SetActive(true);

            }

            if (PlayerPrefs.GetInt("LevelLock7") == 1)
            {
                Levels[6].gameObject.SetActive(true);
                Levels[6].transform.GetChild(1).gameObject.SetActive(false);

            }

            else
            {
                Levels[6].transform.GetChild(1).gameObject.SetActive(true);

            }


            if (PlayerPrefs.GetInt("LevelLock8") == 1)
            {
                Levels[7].gameObject.SetActive(true);
                Levels[7].transform.GetChild(1).gameObject.SetActive(false);

            }

            else
            {
                Levels[7].transform.GetChild(1).gameObject.SetActive(true);

            }


            if (PlayerPrefs.GetInt("LevelLock9") == 1)
            {
                Levels[8].gameObject.SetActive(true);
                Levels[8].transform.GetChild(1).gameObject.SetActive(false);

            }
            else
            {
                Levels[8].transform.GetChild(1).gameObject.SetActive(true);

            }


            if (PlayerPrefs.GetInt("LevelLock10") == 1)
            {
                Levels[9].gameObject.SetActive(true);
                Levels[9].transform.GetChild(1).gameObject.SetActive(false);

            }
            else
            {
                Levels[9].transform.GetChild(1).gameObject.SetActive(true);

            }

        }
    }

    public void Mode()
    {
    }

    /// <summary>
    /// Shows the loading overlay, then calls FreeRoam by name after 2 seconds. Invoke matches the
    /// method name as a string, and the delay counts scaled time, which Start keeps at 1.
    /// </summary>
    public void FreeRoamPlay()
    {
        loading.SetActive(true);
        
            Invoke("FreeRoam", 2f);


        
    }

    /// <summary>
    /// Writes FreeMode 1 and Level 0 before loading PracticeRCC so the values are stored when the
    /// new scene starts. LoadScene takes effect on the next frame, so the timeScale line below
    /// still runs.
    /// </summary>
    public void FreeRoam()
    {
        PlayerPrefs.SetInt("FreeMode", 1);
        PlayerPrefs.SetInt("Level", 0);

        SceneManager.LoadScene("PracticeRCC");
        Time.timeScale = 1;
    }

    /// <summary>
    /// Sets no mode flag itself; after 2 seconds CareerMode hides the overlay, opens the level
    /// panel and clears FreeMode.
    /// </summary>
    public void CareerModeLoad()
    {
      
        Time.timeScale = 1;
        loading.SetActive(true);
        Invoke("CareerMode", 2f);

       
    }
    public void CareerMode()
    {

        Time.timeScale = 1;
        loading.SetActive(false);
        LevelPanel.SetActive(true);
        highScore.text = string.Empty + PlayerPrefs.GetInt("HighScore").ToString();
        PlayerPrefs.SetInt("FreeMode", 0);

    }

    /// <summary>
    /// Level1play to Level5play each show the loading overlay and invoke their matching Level
    /// method by name after 2 seconds.
    /// </summary>
    public void Level1play()
    {
        loading.SetActive(true);
        Invoke("Level1", 2f);
    }

    public void Level2play()
    {
        
        loading.SetActive(true);

        Invoke("Level2", 2f);
    }

    public void Level3play()
    {
        loading.SetActive(true);

        Invoke("Level3", 2f);
    }

    public void Level4play()
    {

        loading.SetActive(true);

        Invoke("Level4", 2f);
    }

    public void Level5play()
    {
        loading.SetActive(true);
        Invoke("Level5", 2f);
    }

    /// <summary>
    /// Level6play to Level10play call their level method at once with no overlay, because those
    /// methods only open the environment panel; the scene loads later from environment.
    /// </summary>
    public void Level6play()
    {
        Level6();
    }
   
    public void Level7play()
    {
       
        Level7();
    }

    public void Level8play()
    {
        Level8();
    }

    public void Level9play()
    {
        Level9();
    }

    public void Level10play()
    {
        Level10();
    }

    /// <summary>
    /// Levels 1–5 each store Level, Target, Reward, Reward2 and Env 1, then load GamePlay. For
    /// example, Level3 stores Target 300, Reward 300 and Reward2 100.
    /// </summary>
    public void Level1()
    {
        PlayerPrefs.SetInt("Level", 1);
        PlayerPrefs.SetInt("Target", 200);
        PlayerPrefs.SetInt("Reward", 150);
        PlayerPrefs.SetInt("Reward2", 100);
        PlayerPrefs.SetInt("Env", 1);
        
        SceneManager.LoadScene("GamePlay");
        Time.timeScale = 1;
    }

    public void Level2()
    {
        PlayerPrefs.SetInt("Level", 2);
        PlayerPrefs.SetInt("Target", 250);
        PlayerPrefs.SetInt("Reward", 200);
        PlayerPrefs.SetInt("Reward2", 100);
        PlayerPrefs.SetInt("Env", 1);
        SceneManager.LoadScene("GamePlay");
        Time.timeScale = 1;
    }

    public void Level3()
    {
        PlayerPrefs.SetInt("Level", 3);
        PlayerPrefs.SetInt("Target", 300);
        PlayerPrefs.SetInt("Reward", 300);
        PlayerPrefs.SetInt("Reward2", 100);
        PlayerPrefs.SetInt("Env", 1);
        SceneManager.LoadScene("GamePlay");
        Time.timeScale = 1;
    }

    public void Level4()
    {
        PlayerPrefs.SetInt("Level", 4);
        PlayerPrefs.SetInt("Target", 400);
        PlayerPrefs.SetInt("Reward", 400);
        PlayerPrefs.SetInt("Reward2", 100);
        PlayerPrefs.SetInt("Env", 1);
        SceneManager.LoadScene("GamePlay");
        Time.timeScale = 1;
    }

    public void Level5()
    {
        PlayerPrefs.SetInt("Level", 5);
        PlayerPrefs.SetInt("Target", 500);
        PlayerPrefs.SetInt("Reward", 500);
        PlayerPrefs.SetInt("Reward2", 100);
        PlayerPrefs.SetInt("Env", 1);
        SceneManager.LoadScene("GamePlay");
        Time.timeScale = 1;
    }

    /// <summary>
    /// Levels 6–10 store position1 to position3 instead of Reward2 and leave Env unset; environment
    /// sets Env and loads the scene. For example, Level8 stores 400, 300 and 200 for the three
    /// positions.
    /// </summary>
    public void Level6()
    {
        PlayerPrefs.SetInt("Level", 6);
        PlayerPrefs.SetInt("Target", 600);
        PlayerPrefs.SetInt("Reward", 400);
        PlayerPrefs.SetInt("position1", 300);
        PlayerPrefs.SetInt("position2", 200);
        PlayerPrefs.SetInt("position3", 100);
        envPanel.SetActive(true);

        Time.timeScale = 1;
    }

    public void Level7()
    {
        PlayerPrefs.SetInt("Level", 7);
        PlayerPrefs.SetInt("Target", 700);
        PlayerPrefs.SetInt("Reward", 500);
        PlayerPrefs.SetInt("position1", 300);
        PlayerPrefs.SetInt("position2", 200);
        PlayerPrefs.SetInt("position3", 100);
        envPanel.SetActive(true);
      
        Time.timeScale = 1;
    }

    public void Level8()
    {
        PlayerPrefs.SetInt("Level", 8);
        PlayerPrefs.SetInt("Target", 800);
        PlayerPrefs.SetInt("Reward", 800);
        PlayerPrefs.SetInt("position1", 400);
        PlayerPrefs.SetInt("position2", 300);
        PlayerPrefs.SetInt("position3", 200);
        envPanel.SetActive(true);

        Time.timeScale = 1;
    }

    public void Level9()
    {
        PlayerPrefs.SetInt("Level", 9);
        PlayerPrefs.SetInt("Target", 900);
        PlayerPrefs.SetInt("Reward", 800);
        PlayerPrefs.SetInt("position1", 400);
        PlayerPrefs.SetInt("position2", 300);
        PlayerPrefs.SetInt("position3", 200);
        envPanel.SetActive(true);
      
        Time.timeScale = 1;
    }

    public void Level10()
    {
        PlayerPrefs.SetInt("Level", 10);
        
        PlayerPrefs.SetInt("Target", 900);
        PlayerPrefs.SetInt("Reward", 800);
        PlayerPrefs.SetInt("position1", 600);
        PlayerPrefs.SetInt("position2", 500);
        PlayerPrefs.SetInt("position3", 400);
        envPanel.SetActive(true);
       
        Time.timeScale = 1;
    }

    /// <summary>
    /// Example: with NoCoins 100 and i 4, the price is 400. It is shown next to the current
    /// HighScore balance, and both price and index are saved so that Buy, called from the panel,
    /// can read them.
    /// </summary>
    public void Lock(int i)
    {
        index = i;
        coinsNo = NoCoins * index;
        CoinsShow.text = string.Empty + coinsNo.ToString();
        CoinsTotal.text = string.Empty + PlayerPrefs.GetInt("HighScore").ToString();
        unlockPanel.SetActive(true);
        PlayerPrefs.SetInt("coins", coinsNo);
        PlayerPrefs.SetInt("index", index);
    }

    /// <summary>
    /// A j of 1 or 2 stores that Env; any other value keeps whatever Env was stored before. Either
    /// way, GamePlay loads after a 1-second Invoke.
    /// </summary>
    public void environment(int j)
    {
        if (j == 1)
        {
            PlayerPrefs.SetInt("Env", 1);
            
        }
        else if (j == 2)
        {
            PlayerPrefs.SetInt("Env", 2);
           

        }

        loading.SetActive(true);
        Invoke("gamePlay", 1f);
    }

    /// <summary>
    /// A k of 1 picks time trial and 2 picks career; other values do nothing. Neither branch clears
    /// the other flag; if both were 1, Update's else-if would favour TimeMode. Start and
    /// backToModeSelection clear both flags.
    /// </summary>
    public void mode(int k)
    {
        if (k == 1)
        {
            PlayerPrefs.SetInt("TimeMode", 1);
            LevelPanel.SetActive(true);
        }
        else if (k == 2)
        {
            PlayerPrefs.SetInt("CareerMode", 1);
            LevelPanel.SetActive(true);
        }

    }

    public void gamePlay()
    {
       
        SceneManager.LoadScene("GamePlay");
        Time.timeScale = 1;
    }

    /// <summary>
    /// Allows buying when the price is at most the balance, so equal amounts pass. Example: with
    /// HighScore 1000 and coins 400, the balance becomes 600. If the price is higher, nothing
    /// changes and the panel stays open.
    /// </summary>
    public void Buy()
    {
        if (PlayerPrefs.GetInt("coins") <= PlayerPrefs.GetInt("HighScore"))
        {
            unlockPanel.SetActive(false);

            PlayerPrefs.SetInt("HighScore", PlayerPrefs.GetInt("HighScore") - PlayerPrefs.GetInt("coins"));
            // The overlay is hidden at once, then the chain below saves LevelLock(index+1): index
            // 3 sets LevelLock4, matching Levels[3] in Update. Index 0 or any value above 9 saves
            // no key.
            Levels[PlayerPrefs.GetInt("index")].transform.GetChild(1).gameObject.SetActive(false);

            if(PlayerPrefs.GetInt("index") == 1)
            {

                PlayerPrefs.SetInt("LevelLock2", 1);
            }

            else if(PlayerPrefs.GetInt("index") ==2)
            {
                PlayerPrefs.SetInt("LevelLock3", 1);

            }

            else if (PlayerPrefs.GetInt("index") == 3)
            {
                PlayerPrefs.SetInt("LevelLock4", 1);

            }

            else if (PlayerPrefs.GetInt("index") == 4)
            {
                PlayerPrefs.SetInt("LevelLock5", 1);

            }

            else if (PlayerPrefs.GetInt("index") == 5)
            {
                PlayerPrefs.SetInt("LevelLock6", 1);

            }

                

            else if (PlayerPrefs.GetInt("index") == 6)
            {
                PlayerPrefs.SetInt("LevelLock7", 1);

            }


            else if (PlayerPrefs.GetInt("index") == 7)
            {
                PlayerPrefs.SetInt("LevelLock8", 1);

            }


            else if (PlayerPrefs.GetInt("index") == 8)
            {
                PlayerPrefs.SetInt("LevelLock9", 1);

            }

            else if (PlayerPrefs.GetInt("index") == 9)
            {
                PlayerPrefs.SetInt("LevelLock10", 1);

            }

        }

       

    }

    public void backToPanel()
    {
    }

    public void ToPanel2()
    {
        // Reopens the level list without changing the mode flags.
        LevelPanel.SetActive(true);
    }

    public void ToVehicleSelection()
    {
        // Asks for the ad and then loads the scene straight away, without waiting for the ad to
        // finish.
        AdsManager.instance.ShowUnityAd();

        SceneManager.LoadScene("VehicleSelection");
    }

    public void vehicleSelect()
    {
        PlayerPrefs.SetInt("HighScore", PlayerPrefs.GetInt("HighScore"));
        SceneManager.LoadScene("VehicleSelection");
    }

    /// <summary>
    /// Clears both mode flags and deactivates all ten buttons, because Update only ever activates
    /// them; without this, the previous mode's buttons would stay visible after a new mode is
    /// chosen.
    /// </summary>
    public void backToModeSelection()
    {
        LevelPanel.SetActive(false);
        modePanel.SetActive(true);
        PlayerPrefs.SetInt("TimeMode", 0);
        PlayerPrefs.SetInt("CareerMode", 0);

        Levels[0].gameObject.SetActive(false);
        Levels[1].gameObject.SetActive(false);
        Levels[2].gameObject.SetActive(false);
        Levels[3].gameObject.SetActive(false);
        Levels[4].gameObject.SetActive(false);

        Levels[5].gameObject.SetActive(false);
        Levels[6].gameObject.SetActive(false);
        Levels[7].gameObject.SetActive(false);
        Levels[8].gameObject.SetActive(false);
        Levels[9].gameObject.SetActive(false);
    }
}
