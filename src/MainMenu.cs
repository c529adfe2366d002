/*
 * Controls the main menu: sets full volume and sysVolume on start, lets the player switch sound
 * off and on (saved as sysVolume), and moves to the VehicleSelection scene either after a
 * one-second Invoke or through an asynchronous load that drives a progress slider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public GameObject volume;
    public AudioSource audio;
    public GameObject loadingPanel;
    public GameObject splash;
    public Slider slide;
    AsyncOperation async;

    private void Awake()
    {
        AdsManager.instance.ShowBanner();
    }
    public void splashCall()
    {
       
        splash.SetActive(false);
    }
    void Start()
    {
        // Replaces any Inspector value with the AudioSource on this same object.
        audio = GetComponent<AudioSource>();

        Time.timeScale = 1;

        AudioListener.volume = 1.0f;
        // sysVolume 1 here is one of the two values that LevelSelection.Start checks before
        // restoring volume.
        PlayerPrefs.SetInt("sysVolume", 1);


    }

    // Update is called once per frame
    void Update()
    {

    }

    public void playLoading()
    {
        Time.timeScale = 1;
        loadingPanel.SetActive(true);
        
            Invoke("Play", 1f);

    }

    public void Play()
    {
        SceneManager.LoadScene("VehicleSelection");
    }

    public void VehicleSelection()
    {
        SceneManager.LoadScene("VehicleSelection");
    }
    public void VolumeOff()
    {
        // Child 0 of the volume object works as the sound-off indicator, shown here and hidden by
        // VolumeOn.
        volume.transform.GetChild(0).gameObject.SetActive(true);
        AudioListener.volume = 0;
        PlayerPrefs.SetInt("sysVolume", 0);
    }

    public void VolumeOn()
    {
        volume.transform.GetChild(0).gameObject.SetActive(false);

        AudioListener.volume = 1;
        PlayerPrefs.SetInt("sysVolume", 1);
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void More()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Placeholder+Developer");
    }

    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    public void loadingScreenExample()
    {
        StartCoroutine(loadingScreen());
    }

    /// <summary>
    /// Loads with activation turned off. Unity then holds progress at 0.9 until activation is
    /// allowed, so reaching 0.9 is the signal to fill the slider to 1 and let the scene switch. The
    /// slider is expected to span 0 to 1.
    /// </summary>
    IEnumerator loadingScreen()
    {
        loadingPanel.SetActive(true);
        async = SceneManager.LoadSceneAsync("VehicleSelection");
        async.allowSceneActivation = false;
        while (!async.isDone)
        {
            slide.value = async.progress;

            if (async.progress == 0.9f)
            {
                slide.value = 1f;
                async.allowSceneActivation = true;
            }
          
            yield return null;
        }

    }

}
