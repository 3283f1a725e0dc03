/*
 * Keeps game audio on or off across sessions through the saved vol key, where 0 means on and 1
 * means off, and shows child 0 or child 1 as the icon for the current state.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{

    void Start()
    {
        // With no value saved the key reads 0, so sound starts on.
        if (PlayerPrefs.GetInt("vol") == 0)
        {
            AudioListener.volume = 1;
            // Start activates only one child; the other keeps its state from the scene.
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            AudioListener.volume = 0;
            transform.GetChild(1).gameObject.SetActive(true);
        }
    }

    public void OnButton()
    {
        PlayerPrefs.SetInt("vol", 0);
        AudioListener.volume = 1;
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(false);
    }



    public void OffButton()
    {
        PlayerPrefs.SetInt("vol", 1);
        AudioListener.volume = 0;
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(true);
    }

}
