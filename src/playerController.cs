/*
 * Runs the player's race logic: it flags wrong-way riding by how far the racer is from a reference
 * point, respawns the selected bike at a saved pose when R is pressed, and reacts to trigger
 * zones. Race progress lives in PlayerPrefs: finishing unlocks the next level, both player and
 * opponents add to "position" as they finish, and rewards go through the ScoreManager. Letter
 * pickups fill in a shown word and set a "pick" flag that pays a bonus at the finish, and
 * checkpoints move the respawn pose forward. The respawn coroutine holds the respawning flag, so
 * wrong-way checks and repeat respawns wait until the blink ends.
 */
using System.Collections;
using System.Collections.Generic;
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;

public class playerController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it holds whichever instance ran Start last.
    /// </summary>
    public static playerController pController;
    public GameObject character, ragDoll, PlayerCars, bike, levelComplete, positionPanel, rewardPanel;
    public ScoreManager sm;
    public GameObject[] words;
    public Text pos, rewardText, reward2Text, posReward, wrongWay;

    /// <summary>
    /// index is the next letter child to reveal and is shared by all word tags. It starts at 1, so
    /// child 0 of a word is never turned on by pickups. i counts entries into finish triggers.
    /// </summary>
    public int index = 1, i;
    public Transform directionObj, dirObj2;
    /// <summary>
    /// Largest distance from directionObj seen since the last reset. The wrong-way check compares
    /// against it.
    /// </summary>
    public float distanceFromStart = 0f;
    /// <summary>
    /// Respawn pose. It is taken from the selected bike in Start and replaced at each checkpoint.
    /// </summary>
    public Vector3 bikePosition;
    public Quaternion bikeRotation;
    public GameObject bikes;
    public bool respawning;
    public GameObject ragDollSaved;
    
    // Start is called before the first frame update
    void Start()
    {
        pController = this;
        // Environment 2 uses the second reference point. This has to happen before the baseline
        // distance below is measured.
        if(PlayerPrefs.GetInt("Env") == 2)
        {
            directionObj = dirObj2;
        }
        distanceFromStart = Vector3.Distance(directionObj.transform.position,gameObject.transform.position);
        // The selected bike is the child of bikes at the SelectedCar index, and its starting pose
        // becomes the first respawn point.
        bikePosition = new Vector3(bikes.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.position.x, bikes.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.position.y, bikes.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.position.z);
        bikeRotation = Quaternion.Euler(bikes.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.eulerAngles.x, bikes.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.eulerAngles.y, bikes.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.eulerAngles.z);
    }

    // Update is called once per frame
    void Update()
    {
        PlayerPrefs.SetInt("position", PlayerPrefs.GetInt("position"));

        float distance = Vector3.Distance(directionObj.transform.position, gameObject.transform.position);
        // Moving away from the reference raises the baseline and clears both the warning and sound
        // 2.
        if(distanceFromStart < distance)
        {
            distanceFromStart = distance;
            wrongWay.text = string.Empty;
            GPlayManager.gpManager.sounds[2].SetActive(false);
        }            
        else if(distanceFromStart > distance + 3f && respawning == false)
        {
            // This fires once the racer is more than 3 units closer than the baseline, e.g. a
            // baseline of 50 and a distance of 46.5. The baseline then drops to 46.5, so riding
            // back out past it clears the warning on the next frame.
            wrongWay.text = "Wrong Way!";
            distanceFromStart = distance;
            GPlayManager.gpManager.sounds[2].SetActive(true);
        }            
        
        // Any saved ragdoll is destroyed before the bike returns to the last saved pose. A held
        // key respawns once; it takes effect again only after the blink ends.
        if (CF2Input.GetKey(KeyCode.R) && respawning == false)
        {
            bikes.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.GetChild(3).gameObject.transform.GetChild(7).gameObject.SetActive(true); //shadow
            if (ragDollSaved != null)
            {
                ragDollSaved.SetActive(false);
                Destroy(ragDollSaved);
            }                
            // The bike jumps straight to the pose saved in Start or at the latest checkpoint.
            bikes.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.position = bikePosition;
            bikes.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.rotation = bikeRotation;
            bikes.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.GetChild(4).gameObject.SetActive(false); //water drop system
            // StartCoroutine runs blinkBike up to its first yield at once, so respawning is
            // already true before the next Update's key check.
            StartCoroutine(blinkBike());
        }
    }

    IEnumerator blinkBike()
    {
        respawning = true;
        // A negative baseline is below any measured distance. The next Update therefore takes the
        // first branch, which clears any warning and re-bases on the respawn spot.
        distanceFromStart = -0.0001f;
        // Children 1 and 3 are hidden and shown twice, at 0.1 s steps, to make the bike blink.
        bikes.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.GetChild(1).gameObject.SetActive(false); //bike2
        bikes.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.GetChild(3).gameObject.SetActive(false); //rag dall bike

        yield return new WaitForSeconds(0.1f);
        bikes.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.GetChild(1).gameObject.SetActive(true); //bike2
        bikes.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.GetChild(3).gameObject.SetActive(true); //rag dall bike

        yield return new WaitForSeconds(0.1f);
        bikes.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.GetChild(1).gameObject.SetActive(false); //bike2
        bikes.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.GetChild(3).gameObject.SetActive(false); //rag dall bike
        yield return new WaitForSeconds(0.1f);
        bikes.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.GetChild(1).gameObject.SetActive(true); //bike2
        bikes.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.GetChild(3).gameObject.SetActive(true); //rag dall bike

        // WaitForSeconds uses scaled time, so these waits stall while Time.timeScale is 0. The
        // extra second keeps wrong-way checks and respawns off after the blink.
        yield return new WaitForSeconds(1f);
        respawning = false;
    }

    void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag == "Player")
        {
        }
    }
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "finish")
		{
            // Counts every entry into a finish trigger, whatever this object's tag is.
            i++;
			if(gameObject.tag == "Player")
			{
                // Untagging means the reward branch runs only once, even if the finish is entered
                // again.
                gameObject.tag = "Untagged";
                // Levels 1 to 5 pay a fixed reward. Every other level pays by finishing place.
                if (PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5)
                {
                    if(PlayerPrefs.GetInt("Level") == 1)
                    {
                        PlayerPrefs.SetInt("LevelLock2", 1);
                    }
                    else if (PlayerPrefs.GetInt("Level") == 2)
                    {
                        PlayerPrefs.SetInt("LevelLock3", 1);
                    }
                    else if (PlayerPrefs.GetInt("Level") == 3)
                    {
                        PlayerPrefs.SetInt("LevelLock4", 1);
                    }
                    else if (PlayerPrefs.GetInt("Level") == 4)
                    {
                        PlayerPrefs.SetInt("LevelLock5", 1);
                    }
                    else if (PlayerPrefs.GetInt("Level") == 5)
                    {
                        PlayerPrefs.SetInt("LevelLock6", 1);
                    }
                    // Shows the panel, mutes audio and freezes time. volPause records the mute in
                    // PlayerPrefs.
                    levelComplete.SetActive(true);
                    AudioListener.volume = 0f;
                    PlayerPrefs.SetInt("volPause", 1);
                    sm.addScore(PlayerPrefs.GetInt("Reward"));
                    rewardText.text = "" + PlayerPrefs.GetInt("Reward").ToString();
                    rewardPanel.SetActive(true);
                    Time.timeScale = 0f;
                    // pick is set by the letter pickups below, and its bonus is added on top of
                    // Reward.
                    if (PlayerPrefs.GetInt("pick") == 1)
                    {
                        sm.addScore(PlayerPrefs.GetInt("Reward2"));
                        reward2Text.text = "Word Collect Reward $ : " + PlayerPrefs.GetInt("Reward2").ToString();
                    }
                }
                else
                {
                    // Opponents that finished first have already raised position, so this
                    // increment gives the player's place. For example, from 0, two opponents make
                    // it 2 and the player's entry makes it 3.
                    PlayerPrefs.SetInt("position", PlayerPrefs.GetInt("position") + 1);
                    pos.text = "Position  " + PlayerPrefs.GetInt("position").ToString();
                    if (PlayerPrefs.GetInt("Level") == 6)
                    {
                        PlayerPrefs.SetInt("LevelLock7", 1);
                    }
                    else if (PlayerPrefs.GetInt("Level") == 7)
                    {
                        PlayerPrefs.SetInt("LevelLock8", 1);
                    }
                    else if (PlayerPrefs.GetInt("Level") == 8)
                    {
                        PlayerPrefs.SetInt("LevelLock9", 1);
                    }
                    else if (PlayerPrefs.GetInt("Level") == 9)
                    {
                        PlayerPrefs.SetInt("LevelLock10", 1);
                    }
                    // Only places 1 to 3 read a reward (position1 to position3). A later place
                    // adds no score and leaves posReward unchanged.
                    if (PlayerPrefs.GetInt("position") == 1) { sm.addScore(PlayerPrefs.GetInt("position1")); posReward.text = "REWARD  "  + PlayerPrefs.GetInt("position1").ToString(); }
                    else if (PlayerPrefs.GetInt("position") == 2) { sm.addScore(PlayerPrefs.GetInt("position2")); posReward.text = "REWARD  " + PlayerPrefs.GetInt("position2").ToString(); }
                    else if (PlayerPrefs.GetInt("position") == 3) { sm.addScore(PlayerPrefs.GetInt("position3")); posReward.text = "REWARD  " + PlayerPrefs.GetInt("position3").ToString(); }
                    
                    levelComplete.SetActive(true);
                    positionPanel.SetActive(true);
                    AudioListener.volume = 0f;
                    PlayerPrefs.SetInt("volPause", 1);
                    Time.timeScale = 0f;
                }                                   
			}
			else if(gameObject.tag == "opponent")
			{
                // Each opponent adds one to position only once, because it is untagged right
                // after.
                PlayerPrefs.SetInt("position", PlayerPrefs.GetInt("position") + 1);
                gameObject.tag = "Untagged";
            }
		}
        else if (other.gameObject.tag == "word1")
        {
            // Each pickup reveals child index of words[0] and advances the shared index. With a
            // limit of 6, children 1 to 5 are shown, and pick is set on the pickup that reveals
            // child 4. Past the limit the pickup stays active, but the sound still plays.
            if (index < 6)
            {
                other.gameObject.SetActive(false);
                words[0].transform.GetChild(index).gameObject.SetActive(true);
                if (index == 4)
                {
                    PlayerPrefs.SetInt("pick", 1);
                }
                index++;
            }
            GPlayManager.gpManager.audioSource.PlayOneShot(GPlayManager.gpManager.clips[3]);
        }
        else if (other.gameObject.tag == "word2")
        {
            // Same scheme with a limit of 5: children 1 to 4, with pick set at child 3.
            if (index < 5)
            {
                other.gameObject.SetActive(false);
                words[1].transform.GetChild(index).gameObject.SetActive(true);
                if (index == 3)
                {
                    PlayerPrefs.SetInt("pick", 1);
                }
                index++;
            }
            GPlayManager.gpManager.audioSource.PlayOneShot(GPlayManager.gpManager.clips[3]);
        }
        else if (other.gameObject.tag == "word3")
        {
            if (index < 6)
            {
                Debug.Log("word3");
                other.gameObject.SetActive(false);
                words[2].transform.GetChild(index).gameObject.SetActive(true);
                if (index == 4)
                {
                    PlayerPrefs.SetInt("pick", 1);
                }
                index++;
            }
            GPlayManager.gpManager.audioSource.PlayOneShot(GPlayManager.gpManager.clips[3]);
        }
        else if (other.gameObject.tag == "word4")
        {
            // A limit of 9 reveals children 1 to 8, with pick set at child 7. word5 below uses the
            // same numbers.
            if (index < 9)
            {
                other.gameObject.SetActive(false);
                words[3].transform.GetChild(index).gameObject.SetActive(true);
                if (index == 7)
                {
                    PlayerPrefs.SetInt("pick", 1);
                }
                index++;
            }
            GPlayManager.gpManager.audioSource.PlayOneShot(GPlayManager.gpManager.clips[3]);
        }
        else if (other.gameObject.tag == "word5")
        {
            if (index < 9)
            {
                other.gameObject.SetActive(false);
                words[4].transform.GetChild(index).gameObject.SetActive(true);
                if (index == 7)
                {
                    PlayerPrefs.SetInt("pick", 1);
                }
                index++;
            }
            GPlayManager.gpManager.audioSource.PlayOneShot(GPlayManager.gpManager.clips[3]);
        }
        else if (other.gameObject.tag == "dustRoad")
        {
            // Child 4 of this object is on between a dustRoad trigger and a dustEnd trigger.
            gameObject.transform.GetChild(4).gameObject.SetActive(true);
        }
        else if (other.gameObject.tag == "dustEnd")
        {
            gameObject.transform.GetChild(4).gameObject.SetActive(false);
        }
        else if (other.gameObject.tag == "checkpoint")
        {
            // Untagging and hiding the checkpoint means it saves the pose only once.
            other.gameObject.tag = "Untagged";
            other.gameObject.SetActive(false);
            // The checkpoint's own pose becomes the respawn pose used by the R key.
            bikePosition = new Vector3(other.gameObject.transform.position.x, other.gameObject.transform.position.y, other.gameObject.transform.position.z);
            bikeRotation = Quaternion.Euler(other.gameObject.transform.eulerAngles.x, other.gameObject.transform.eulerAngles.y, other.gameObject.transform.eulerAngles.z);
            
        }
    }
}
