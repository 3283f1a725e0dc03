/*
 * UI button handlers that save control states as PlayerPrefs floats: race 1 forward, -1 reverse, 0
 * released; brake 1 or 0; cam set to 1.
 */
using UnityEngine;

public class ControlSetting : MonoBehaviour
{

    void Start()
    {

    }


    public void Race_D()
    {

        PlayerPrefs.SetFloat("race", 1);
    }

    public void Race_U()
    {

        PlayerPrefs.SetFloat("race", 0);
    }

    public void Reverse_D()
    {

        PlayerPrefs.SetFloat("race", -1);
    }

    public void Reverse_U()
    {

        PlayerPrefs.SetFloat("race", 0);
    }

    public void HB_D()
    {

        PlayerPrefs.SetFloat("brake", 1);
    }

    public void HB_U()
    {

        PlayerPrefs.SetFloat("brake", 0);
    }

    public void cam()
    {
        PlayerPrefs.SetFloat("cam", 1);

    }
}
