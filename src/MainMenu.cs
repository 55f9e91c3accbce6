/*
 * Main menu: applies the saved volume on start, plays the menu music, and loads the game scene or
 * quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    [SerializeField] private AudioSource _musicSource;

    [SerializeField] private Slider slider;

    [SerializeField] private GameObject play;
    [SerializeField] private GameObject options;
    [SerializeField] private GameObject credits;
   
    void Start()
    {
        // On the first run a default volume of 0.5 is stored.
        if (!PlayerPrefs.HasKey("soundVolume"))
        {
            PlayerPrefs.SetFloat("soundVolume", .5f);
        }

        slider.value = PlayerPrefs.GetFloat("soundVolume");
        // Listener volume is the square of the slider value, so 0.5 gives 0.25.
        AudioListener.volume = slider.value * slider.value;

        _musicSource.Play();

    }

    public void Play()
    {
        SceneManager.LoadScene("SampleScene");
        // LoadScene finishes on a later frame, so this stop still runs.
        _musicSource.Stop();

    }


    public void Exit()
    {
        Debug.Log("Quit!");
        _musicSource.Stop();
        Application.Quit();

    }
}
