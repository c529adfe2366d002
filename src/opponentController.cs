/*
 * Handles what happens when a racer reaches the finish. When the player's copy enters a trigger
 * tagged "finish", it unlocks the next level in PlayerPrefs, pays rewards through the
 * ScoreManager, shows the completion panels and freezes time. When an opponent's copy enters it,
 * it only raises the shared "position" counter. The player's payout depends on the level. Levels 1
 * to 5 pay a fixed "Reward", while any other level pays according to the place implied by that
 * counter. The static pController is set in Start, so it refers to the instance whose Start ran
 * last.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;

public class opponentController : MonoBehaviour {

    public static opponentController pController;
    public GameObject character;
    public GameObject ragDoll;
    public GameObject PlayerCars;
    public GameObject bike;
    public GameObject levelComplete;
    public int index = 1;
	public GameObject positionPanel;
	public GameObject rewardPanel;
    public ScoreManager sm;   
    public GameObject[] words;
    public Text pos;
    public Text rewardText;
    public Text reward2Text;
    public Text posReward;
    public Text wrongWay;
    public int i ;
    public Transform directionObj;
    public Transform dirObj2;
    public float distanceFromStart;
    public Vector3 bikePosition;
    public Quaternion bikeRotation;
    public GameObject bikes;
    public bool respawning;
    void Start () {
        pController = this;
	}
	
	// Update is called once per frame
	void Update () {
        PlayerPrefs.SetInt ( "position" , PlayerPrefs.GetInt ( "position" ) );
	}
    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {
        }
    }


    void OnTriggerEnter(Collider other)
    {
		

        if (other.gameObject.tag == "finish")
        {
            // i counts finish-trigger entries for this object, whatever its tag.
            i = i + 1;
            if (gameObject.tag == "Player")
            {
                // Levels 1 to 5 unlock the key one above the current level, so Level 3 sets
                // LevelLock4.
                if (PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5)
                {
					if(PlayerPrefs.GetInt("Level") == 1){
					PlayerPrefs.SetInt("LevelLock2", 1);
					}
					else if(PlayerPrefs.GetInt("Level") == 2){
					PlayerPrefs.SetInt("LevelLock3", 1);
					}
					else if(PlayerPrefs.GetInt("Level") == 3){
					PlayerPrefs.SetInt("LevelLock4", 1);
					}
					else if(PlayerPrefs.GetInt("Level") == 4){
					PlayerPrefs.SetInt("LevelLock5", 1);
					}
					else if(PlayerPrefs.GetInt("Level") == 5){
					PlayerPrefs.SetInt("LevelLock6", 1);
					}
					levelComplete.SetActive(true);
                    AudioListener.volume = 0f;
                    PlayerPrefs.SetInt("volPause", 1);
                    // The amount comes from the "Reward" PlayerPrefs value, and the panel text
                    // shows that same amount.
                    sm.addScore(PlayerPrefs.GetInt("Reward"));
                    rewardText.text = string.Empty + PlayerPrefs.GetInt("Reward").ToString();
					rewardPanel.SetActive(true);
                    // A timeScale of 0 stops physics and time-scaled updates, and together with
                    // the muted listener and "volPause" it holds the game while the panels are up.
                    Time.timeScale = 0f;
                    // A "pick" value of 1 adds a second payout stored under "Reward2".
                    if (PlayerPrefs.GetInt("pick") == 1)
                    {
                        sm.addScore(PlayerPrefs.GetInt("Reward2"));
                        reward2Text.text = "Word Collect Reward $ : " + PlayerPrefs.GetInt("Reward2").ToString();
                    }

                }
                else
                {
                    // Each opponent that finished earlier has already raised "position", so adding
                    // one gives the player's place. For example, two opponents ahead leave 2, and
                    // the player becomes 3 and is paid "position3".
                    PlayerPrefs.SetInt("position", PlayerPrefs.GetInt("position") + 1);
                    pos.text = "Position  " + PlayerPrefs.GetInt("position").ToString();
					// Only levels 6 to 9 unlock another level here, and any other level value
					// unlocks nothing.
					if(PlayerPrefs.GetInt("Level")==6){
					PlayerPrefs.SetInt("LevelLock7",1);
					}
					else if(PlayerPrefs.GetInt("Level")==7){
					PlayerPrefs.SetInt("LevelLock8",1);
					}
					else if(PlayerPrefs.GetInt("Level")==8){
					PlayerPrefs.SetInt("LevelLock9",1);
					}
					else if(PlayerPrefs.GetInt("Level")==9){
					PlayerPrefs.SetInt("LevelLock10",1);
					}
					
                    // A place past 3 pays nothing and leaves the posReward text as it was.
                    if (PlayerPrefs.GetInt("position") == 1)
                    {
                        sm.addScore(PlayerPrefs.GetInt("position1"));
                        posReward.text = "REWARD  " + PlayerPrefs.GetInt("position1").ToString();
                    }
                    else if (PlayerPrefs.GetInt("position") == 2)
                    {
                        sm.addScore(PlayerPrefs.GetInt("position2"));
                        posReward.text = "REWARD  " + PlayerPrefs.GetInt("position2").ToString();
                    }
                    else if (PlayerPrefs.GetInt("position") == 3)
                    {
                        sm.addScore(PlayerPrefs.GetInt("position3"));
                        posReward.text = "REWARD  " + PlayerPrefs.GetInt("position3").ToString();
                    }
                    levelComplete.SetActive(true);
					
					positionPanel.SetActive(true);
                    AudioListener.volume = 0f;
                    PlayerPrefs.SetInt("volPause", 1);
                    Time.timeScale = 0f;
                }
            }
            else if (gameObject.tag == "opponent")
            {
                PlayerPrefs.SetInt("position", PlayerPrefs.GetInt("position") + 1);
                // Once retagged, this object matches neither branch on later finish triggers, so
                // each opponent counts toward "position" only once.
                gameObject.tag = "Untagged";
            }
        }
    }
}
