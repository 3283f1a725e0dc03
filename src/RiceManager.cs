/*
 * Sets up the rice level's vehicle, minimap and HUD from saved PlayerPrefs and runs its countdown.
 * Start picks which Vehicles and MiniMap entries are active from "MachineRice" and
 * "FinalRollRice". Update counts down only while istime is true; DisableObject and IsResume set
 * it, IsPause clears it, and at zero the fail panel shows once. The other public methods reload
 * the current scene or the first one.
 */
using UnityEngine.UI;
using UnityEngine;

public class RiceManager : MonoBehaviour
{
    public GameObject[] Vehicles, Btns, RollingVehicles, MiniMap, Objectives;
    public GameObject PausePanel, fail, Fields, PauseBtn, Rcccanvas, MobileStick, cows;
    /// <summary>
    /// Counts frames since the countdown reached zero.
    /// </summary>
    int timeUpFrames;
    /// <summary>
    /// In seconds. Reloading the scene restores the Inspector value.
    /// </summary>
    public float time_1 = 180f;
    public Text TimeText;
    public bool istime;
    void Start()
    {

        if (PlayerPrefs.GetString("MachineRice") == "SprayCar")
        {
            print("Spray Car");
            Vehicles[2].SetActive(true);
            Vehicles[0].SetActive(false);
            Vehicles[1].SetActive(false);
            Vehicles[3].SetActive(false);
            Rcccanvas.SetActive(true);
            GameObject.Find("MobileSingleStickControl").GetComponent<Canvas>().enabled = false;
            MiniMap[2].SetActive(true);
            MiniMap[0].SetActive(false);
            MiniMap[1].SetActive(false);
            MiniMap[3].SetActive(false);
        }
        if (PlayerPrefs.GetString("MachineRice") == "HarvestRice")
        {
            Vehicles[3].SetActive(true);
            Vehicles[0].SetActive(false);
            Vehicles[1].SetActive(false);
            Vehicles[2].SetActive(false);
            Rcccanvas.SetActive(true);
            GameObject.Find("MobileSingleStickControl").GetComponent<Canvas>().enabled = false;
            MiniMap[3].SetActive(true);
            MiniMap[0].SetActive(false);
            MiniMap[1].SetActive(false);
            MiniMap[2].SetActive(false);
            cows.SetActive(false);
        }

        // Runs after the machine branches, so "true" leaves only Vehicles[0] on, whatever
        // MachineRice held. MiniMap entries switched on above stay on.
        if (PlayerPrefs.GetString("FinalRollRice") == "true")
        {
            print("Rolling");
            Vehicles[3].SetActive(false);
            Vehicles[1].SetActive(false);
            Vehicles[2].SetActive(false);
            Vehicles[0].SetActive(true);
            MiniMap[0].SetActive(true);
            MiniMap[4].SetActive(true);
            RollingVehicles[0].SetActive(true);
        }

    }

    void Update()
    {
        if (istime)
        {

            // Stops at zero, so the time shown after it runs out is "00 : 00".
            time_1 = Mathf.Max(time_1 - Time.deltaTime, 0);
            // With time_1 = 125.7, minutes is 2 and seconds is FloorToInt(5.7) = 5, shown as "02 :
            // 05 ".
            int minutes = Mathf.FloorToInt(time_1 / 60);
            int seconds = Mathf.FloorToInt(time_1 - minutes * 60);

            TimeText.text = string.Format("{0:00} : {1:00} ", minutes, seconds);
            // Stays true on every frame once time runs out. The counter timeUpFrames makes the fail
            // panel and ad show only once.
            if (time_1 <= 0)
            {
                timeUpFrames++;
                print("fail");
                if (timeUpFrames == 1)
                {
                    print("fail");
                    fail.SetActive(true);
                    AdmobManager.Instance.ShowAdMobInterstitial();
                }
            }
        }

    }
    
    public void DisableObject()
    {
        // GameObject.Find sees only active objects, so this tests whether a vehicle that Start
        // enabled is present. If one is, the vehicle UI replaces the stick and the walking
        // controller is turned off.
        if (GameObject.Find("Spray Van") || GameObject.Find("Harvester") || GameObject.Find("Tractor_1"))
        {
            GameObject.Find("RCCCanvas").GetComponent<Canvas>().enabled = true;
            MobileStick.SetActive(false);
            cows.GetComponent<bl_MiniMapItem>().HideItem();
            GameObject.Find("ThirdPersonController").SetActive(false);
            istime = true;
            foreach (GameObject obj in Objectives)
            {
                obj.SetActive(false);
            }
            PauseBtn.SetActive(true);
        }
        else
        {
            istime = true;
            foreach (GameObject obj in Objectives)
            {
                obj.SetActive(false);
            }
            PauseBtn.SetActive(true);
        }
    }
    /// <summary>
    /// TaskComp, Restart and CompleteRestart all reload the current scene, which resets time_1 and
    /// timeUpFrames and reruns Start.
    /// </summary>
    public void TaskComp()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
    public void IsPause()
    {
        // Only the countdown stops, since Time.timeScale is not changed here. Fields stays hidden
        // until IsResume.
        istime = false;
        PausePanel.SetActive(true);
        Fields.SetActive(false);
        AdmobManager.Instance.ShowAdMobInterstitial();
    }
    public void IsResume()
    {
        istime = true;
        PausePanel.SetActive(false);
        Fields.SetActive(true);
    }
    public void Home()
    {
        AdmobManager.Instance.ShowAdMobInterstitial();
        // Loads build index 0 right after requesting the interstitial.
        Application.LoadLevel(0);
    }
    public void Restart()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
    public void CompleteRestart()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
}
