/*
 * Drives the farming level's stage flow from the player's triggers and keeps progress in
 * PlayerPrefs. Start reads the saved "Field" stage and turns on the matching objective, field,
 * texture and minimap markers, so each scene load resumes at the stage the last one finished.
 * OnTriggerEnter reacts to pickup points by switching cameras and characters, or by hitching a
 * trailer to the player's vehicle through a ConfigurableJoint. OnTriggerStay grows ProgressBar
 * while the player stays on a field patch. At the cap it writes the next stage name, pays coins
 * once and hides the driving controls, and the Market zone pays and resets the cycle.
 */
using DG.Tweening;
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Objects_Handle : MonoBehaviour
{
    public GameObject[] FieldSkid, Fields,
        Particles, Rims, SprayParticles, Objectives, minimaps;
    public GameObject ProgressBar, TaskDone, Rolls, WinPanel, Pausebtn, timebar, cows,
         thirdperson, thirdperson2, camera1, camera2, camera3, Joystick, seedingMan, RiceSack;
    /// <summary>
    /// Set when a bar reaches the cap. Once it is true, no stay call grows the bar again, and
    /// nothing in this class sets it back to false.
    /// </summary>
    bool bar;
    /// <summary>
    /// taskCount is raised only by Field_1. coinadd counts completing stays across all stages and
    /// the Market, and coins are paid only on the stay that takes it from 0 to 1.
    /// </summary>
    int taskCount, coinadd;

    public Texture[] textures;
    public Renderer rend1, rend2;
    public float changeInterval = 0.33F;
    Animation anim;

    bool isRoll, IsAnim;

    public int[] _coinsToAdd; // the number of coins the player is rewarded for a task done
    [SerializeField]
    public Text _Text; //PlayerCash

    void Start()
    {
        // Needs an Animation component on this object holding the "Open", "Close" and "Cut" clips
        // used in OnTriggerStay.
        anim=GetComponent<Animation>();
        // taskCount starts at 0 on every load, so this branch always runs. "Obj" is set to "false"
        // when the first field is done and back to "true" at the market, which hides or shows the
        // first objective.
        if(taskCount>=0)
        {
            if(PlayerPrefs.GetString("Obj")=="false")
            {
                Objectives[0].SetActive(false);
            }
            else
            {
                Objectives[0].SetActive(true);
            }
       

        }

        // GetInt returns 0 when no cash has been stored yet.
        _Text.text = PlayerPrefs.GetInt("Cash").ToString();
        // Each branch matches a stage name written at a completion: Field_1 writes "Wheat",
        // Field_2 "Seed", Field_3 "BigSeed" and Cut "RollMake". The Market writes "false", which
        // matches no branch and leaves only the opening objective set above.
        if (PlayerPrefs.GetString("Field") == "Wheat")
        {
            Objectives[1].SetActive(true);
            Objectives[0].SetActive(false);
            rend1.material.mainTexture = textures[0];
            cows.GetComponent<bl_MiniMapItem>().enabled = false;
            cows.SetActive(false);
            // GameObject.Find only finds active objects, so SackRice must be active when the scene
            // loads.
            GameObject.Find("SackRice").GetComponent<bl_MiniMapItem>().enabled = true;
            Particles[0].SetActive(false);
            Particles[1].SetActive(true);
            Particles[2].SetActive(false);
            print("Wheat Field is Ready");
        }

        if (PlayerPrefs.GetString("Field") == "Seed")
        {
            print("Seed");
            Objectives[2].SetActive(true);
            Objectives[0].SetActive(false);
            cows.GetComponent<bl_MiniMapItem>().enabled = false;
            rend1.material.mainTexture = textures[1];
            // Restores the same Machine value that the Field_2 completion stored.
            PlayerPrefs.SetString("Machine", "Spray");
            Fields[2].SetActive(true);
            Fields[2].GetComponent<bl_MiniMapItem>().enabled = true;
            GameObject.Find("CowPulling (1)").GetComponent<bl_MiniMapItem>().enabled = false;
            Particles[0].SetActive(false);
            Particles[1].SetActive(false);
            Particles[2].SetActive(false);
            print("Seed Field is Ready");
        }

        if (PlayerPrefs.GetString("Field") == "BigSeed")
        {
            Objectives[3].SetActive(true);
            Objectives[0].SetActive(false);
            rend1.material.mainTexture = textures[2];
            PlayerPrefs.SetString("Machine", "Harvest");
            cows.GetComponent<bl_MiniMapItem>().enabled = false;
            Fields[3].SetActive(true);
            Fields[3].GetComponent<bl_MiniMapItem>().enabled = true;
            Particles[0].SetActive(false);
            Particles[1].SetActive(false);
            Particles[2].SetActive(false);
            print("harvest Field is Ready");
        }

        if (PlayerPrefs.GetString("Field") == "Harvest")
        {
            cows.GetComponent<bl_MiniMapItem>().enabled = false;
            rend1.material.mainTexture = textures[2];
            print("harvest Field is Ready");
        }
        if (PlayerPrefs.GetString("Field") == "RollMake")
        {
            Objectives[4].SetActive(true);
            Objectives[0].SetActive(false);
            rend1.material.mainTexture = textures[2];
            GameObject.Find("Roll Maker").GetComponent<bl_MiniMapItem>().enabled = true;
            GameObject.Find("CowPulling (1)").GetComponent<bl_MiniMapItem>().enabled = false;
            cows.GetComponent<bl_MiniMapItem>().enabled = false;
            Particles[0].SetActive(false);
            Particles[1].SetActive(false);
            Particles[2].SetActive(true);
            print("Roller Maker Ready");
        }

        if (PlayerPrefs.GetString("Field") == "Troly")
        {
            Objectives[5].SetActive(true);
            Objectives[0].SetActive(false);
            // Transform.Find also reaches inactive children, which is why the Roll child can be
            // switched on here.
            GameObject.Find("Troly").transform.Find("Roll").gameObject.SetActive(true);
            GameObject.Find("CowPulling (1)").GetComponent<bl_MiniMapItem>().enabled = false;
            GameObject.Find("Troly").GetComponent<bl_MiniMapItem>().enabled = true;
            Particles[0].SetActive(false);
            Particles[1].SetActive(false);
            Particles[2].SetActive(false);
            Particles[3].SetActive(true);
            // HarvesterFInal must be active at load for Find to reach it; it is then turned off
            // for this stage.
            GameObject.Find("HarvesterFInal").SetActive(false);
            
            print("Troly go to Market");
        }
    }

    void Update()
    {
        // The flag is reset to "false" at once, so each "Done" activates TaskDone only once.
        if (PlayerPrefs.GetString("Task") == "Done")
        {
            TaskDone.SetActive(true);
            PlayerPrefs.SetString("Task", "false");

        }
    }

    void OnTriggerEnter(Collider Obj)
    {

        // Swaps from the on-foot view to thirdperson2 and camera2, hides the cows, reveals
        // Fields[0] with its minimap marker and switches from minimap 0 to minimap 1.
        if (Obj.gameObject.tag == "Liner")
        {
            thirdperson2.SetActive(true);
            cows.SetActive(false);
            thirdperson.SetActive(false);
            camera1.SetActive(false);
            camera2.SetActive(true);
            cows.GetComponent<bl_MiniMapItem>().HideItem();
            Fields[0].SetActive(true);
            Fields[0].GetComponent<bl_MiniMapItem>().enabled = true;
            Particles[0].SetActive(false);
            minimaps[0].SetActive(false);
            minimaps[1].SetActive(true);
        }
        // The same swap for sowing: the seedingMan and camera3 take over, and only minimap 2 stays
        // on.
        if (Obj.gameObject.tag == "Seeder")
        {
            camera1.SetActive(false);
            thirdperson.SetActive(false);
            seedingMan.SetActive(true);
            camera3.SetActive(true);
            minimaps[2].SetActive(true);
            minimaps[0].SetActive(false);
            minimaps[1].SetActive(false);
            RiceSack.GetComponent<bl_MiniMapItem>().HideItem();
            Fields[1].SetActive(true);
            Fields[1].GetComponent<bl_MiniMapItem>().enabled = true;
            Particles[1].SetActive(false);

        }
        if (Obj.gameObject.tag == "RollMaker")
        {
            // Joins the Roll Maker to the player's vehicle body so that it is towed. This needs an
            // RCC_CarControllerV3 and an active "Roll Maker" in the scene.
            GameObject.Find("Roll Maker").GetComponent<ConfigurableJoint>().connectedBody = FindObjectOfType<RCC_CarControllerV3>().GetComponent<Rigidbody>();
            Particles[2].SetActive(false);
            cows.GetComponent<bl_MiniMapItem>().HideItem();
            RiceSack.GetComponent<bl_MiniMapItem>().HideItem();
            GameObject.Find("Roll Maker").GetComponent<bl_MiniMapItem>().HideItem();
            GameObject.Find("HarvesterFInal").GetComponent<bl_MiniMapItem>().enabled = true;
            print("Harvest Enabled");
        }
        if (Obj.gameObject.tag == "Troly")
        {
            // Hitches the trolley the same way, then reveals the Market. Transform.Find can reach
            // the inactive Market child under the active "Fields" object.
            GameObject.Find("Troly").GetComponent<ConfigurableJoint>().connectedBody = FindObjectOfType<RCC_CarControllerV3>().GetComponent<Rigidbody>();
            Particles[3].SetActive(false);
            GameObject.Find("Troly").GetComponent<bl_MiniMapItem>().Size = 0;
            GameObject.Find("Fields").transform.Find("Market").gameObject.SetActive(true);
            GameObject.Find("Fields").transform.Find("Market").gameObject.GetComponent<bl_MiniMapItem>().enabled = true;
        }
    }

    void OnTriggerStay(Collider Obj)
    {

        // Runs on each physics step the player stays in a Field_1 patch: skid trails and wheel
        // Animators run, and the bar grows.
        if (Obj.gameObject.tag == "Field_1")
        {
            FieldSkid[0].SetActive(true);
            FieldSkid[1].SetActive(true);
            FieldSkid[0].GetComponent<TrailRenderer>().enabled = true;
            FieldSkid[1].GetComponent<TrailRenderer>().enabled = true;
            Rims[0].GetComponent<Animator>().enabled = true;
            Rims[1].GetComponent<Animator>().enabled = true;
            Fields[0].GetComponent<bl_MiniMapItem>().Size = 0;

            if (!bar)
            {
                print("Bar Work 1"); //testing.
                // At 0.0001 per stay call, closing a gap of 0.1 on x takes 1,000 calls. Field_2,
                // Field_3 and Cut add 0.0002, 0.0003 and 0.002, so the same gap takes them 500,
                // 334 and 50 calls.
                ProgressBar.transform.localScale += new Vector3(0.0001f, 0, 0);
            }


            // The check still runs after bar is set, and x is held at the cap, so this block
            // repeats on every later stay. The coinadd == 1 test limits the pay-out to the first
            // time.
            if (ProgressBar.transform.localScale.x >= 0.990315f)
            {

                print("Bar End 1"); //testing.
                bar = true;
                // Clamps any overshoot from the last increment back to the cap and resets y and z
                // to 1.
                ProgressBar.transform.localScale = new Vector3(0.990315f, 1f, 1f);
                // With no textures the stage ends here: bar is set and clamped, but the next stage
                // is not saved and nothing is paid.
                if (textures.Length == 0)
                    return;
                rend1.material.mainTexture = textures[0];
                PlayerPrefs.SetString("Field", "Wheat");
                PlayerPrefs.SetString("Obj","false");
                taskCount++;
                FieldSkid[0].GetComponent<TrailRenderer>().enabled = false;
                FieldSkid[1].GetComponent<TrailRenderer>().enabled = false;
                FieldSkid[0].SetActive(false);
                FieldSkid[1].SetActive(false);
                Rims[0].GetComponent<Animator>().enabled = false;
                Rims[1].GetComponent<Animator>().enabled = false;
                coinadd++;
                TaskDone.SetActive(true);
                if (coinadd == 1) 
                {
                    // The index is Level minus one, with Level defaulting to 1. Level 1 pays
                    // _coinsToAdd[0] and Level 3 pays _coinsToAdd[2], so Level must lie between 1
                    // and _coinsToAdd.Length.
                    PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + _coinsToAdd[PlayerPrefs.GetInt("Level", 1) - 1]);

                }
                // The stick controls, pause button and time bar are hidden once the stage is
                // complete.
                GameObject.Find("MobileSingleStickControl").GetComponent<Canvas>().enabled = false;
                Pausebtn.SetActive(false);
                timebar.SetActive(false);
            }

            // The patch is removed 100 s after the first call; later calls don't put it off, so the
            // bar fills across the field's patches.
            Destroy(Obj.gameObject, 100);
        }

        if (Obj.gameObject.tag == "Field_2")
        {
            Rims[2].GetComponent<Animator>().enabled = true;
            Rims[3].GetComponent<Animator>().enabled = true;
            Rims[4].GetComponent<Animator>().enabled = true;
            Rims[5].GetComponent<Animator>().enabled = true;
            Rims[6].GetComponent<Animator>().enabled = true;
            Rims[7].GetComponent<Animator>().enabled = true;
            Rims[8].SetActive(true);

            Fields[1].GetComponent<bl_MiniMapItem>().Size = 0;
            if (!bar)
            {
                print("Bar Work 3");//testing.
                ProgressBar.transform.localScale += new Vector3(0.0002f, 0, 0);
                // Only patches stayed on while the bar is filling are scheduled for removal after
                // 100 s. The completing stay schedules its patch for 1 s instead.
                Destroy(Obj.gameObject, 100);

            }

            if (ProgressBar.transform.localScale.x >= 0.990315f)
            {

                print("Bar End 3");//testing.
                bar = true;
                ProgressBar.transform.localScale = new Vector3(0.990315f, 1f, 1f);
                PlayerPrefs.SetString("Field", "Seed");
                PlayerPrefs.SetString("Machine", "Spray");
                rend1.material.mainTexture = textures[0];
                TaskDone.SetActive(true);
                coinadd++;
                if (coinadd == 1)
                {
                    PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + _coinsToAdd[PlayerPrefs.GetInt("Level", 1) - 1]);

                }
                GameObject.Find("MobileSingleStickControl").GetComponent<Canvas>().enabled = false;
                Pausebtn.SetActive(false);
                timebar.SetActive(false);
                Destroy(Obj.gameObject, 1);
            }
        }
        if (Obj.gameObject.tag == "Field_3")
        {
            Fields[2].GetComponent<bl_MiniMapItem>().Size = 0;
            if (!bar)
            {
                print("Bar Work 3");//testing.
                ProgressBar.transform.localScale += new Vector3(0.0003f, 0, 0);
                foreach (GameObject spray in SprayParticles)
                {
                    spray.SetActive(true);
                }
                // IsAnim lets "Open" play once per spraying run, and lets the completion play
                // "Close" only if "Open" ran.
                if (!IsAnim)
                {
                    anim.Play("Open");
                    IsAnim = true;
                }
                Destroy(Obj.gameObject, 150);
            }

            if (ProgressBar.transform.localScale.x >= 0.990315f)
            {
                print("Bar End 4");//testing.
                bar = true;
                foreach (GameObject spray in SprayParticles)
                {
                    spray.SetActive(false);
                }
                if (IsAnim)
                {
                    anim.Play("Close");
                    IsAnim = false;
                }
                ProgressBar.transform.localScale = new Vector3(0.990315f, 1f, 1f);
                PlayerPrefs.SetString("Field", "BigSeed");
                PlayerPrefs.SetString("Machine", "Harvest");
                rend1.material.mainTexture = textures[1];
                TaskDone.SetActive(true);
                coinadd++;
                if (coinadd == 1)
                {
                    PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + _coinsToAdd[PlayerPrefs.GetInt("Level", 1) - 1]);

                }
                GameObject.Find("RCCCanvas").GetComponent<Canvas>().enabled = false;
                // Zeroes the vehicle's rigidbody velocity so it stops when the stage ends.
                FindObjectOfType<RCC_CarControllerV3>().GetComponent<Rigidbody>().velocity = Vector3.zero;
                Pausebtn.SetActive(false);
                timebar.SetActive(false);
                Destroy(Obj.gameObject, 1);
            }

            // Logged once, on the stay that completes the stage (the first coinadd).
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add(AppEventParameterName.Description, "Task Complete' User Done the task in Given Time");
          
            if (coinadd == 1)
                FB.LogAppEvent("fb_mobile_level_achieved", null, param);
            
        }

        if (Obj.gameObject.tag == "Cut")
        {
            // The marker is switched off on the first contact with a Cut patch.
            Fields[3].GetComponent<bl_MiniMapItem>().enabled = false;
            if (!bar)
            {
                print("Bar Work 4"); //testing.
                anim.Play("Cut");
                ProgressBar.transform.localScale += new Vector3(0.002f, 0, 0);
                // Cut patches are removed after 1 s, far sooner than field patches.
                Destroy(Obj.gameObject, 1);
            }
            if (ProgressBar.transform.localScale.x >= 0.990315f)
            {

                print("Bar End 4"); //testing.
                bar = true;
                anim.Stop("Cut");
                ProgressBar.transform.localScale = new Vector3(0.990315f, 1f, 1f);
                PlayerPrefs.SetString("Field", "RollMake");
                // Cleared again to "false" when the Market is reached.
                PlayerPrefs.SetString("FinalRoll", "true");

                PlayerPrefs.SetString("Machine", "false");
                rend1.material.mainTexture = textures[2];
                TaskDone.SetActive(true);
                coinadd++;
                if (coinadd == 1)
                {
                    PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + _coinsToAdd[PlayerPrefs.GetInt("Level", 1) - 1]);

                }
                GameObject.Find("RCCCanvas").GetComponent<Canvas>().enabled = false;
                FindObjectOfType<RCC_CarControllerV3>().GetComponent<Rigidbody>().velocity = Vector3.zero;
                Pausebtn.SetActive(false);
                timebar.SetActive(false);
            }

            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add(AppEventParameterName.Description, "Task Complete' User Done the task in Given Time");

            if (coinadd == 1)
                FB.LogAppEvent("fb_mobile_level_achieved", null, param);

        }
        if (Obj.gameObject.tag == "Market")
        {
            // The win panel and the interstitial request run on every stay in the Market; only the
            // pay-out and the reset are gated by coinadd.
            WinPanel.SetActive(true);
            AdmobManager.Instance.ShowAdMobInterstitial();
            PlayerPrefs.SetString("FinalRoll", "false");
            coinadd++;
            // coinadd is shared with the field stages. If a field stage already completed in this
            // scene load, coinadd reaches 2 or more here and this block is skipped.
            if (coinadd == 1)
            {
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + _coinsToAdd[PlayerPrefs.GetInt("Level", 1) - 1]);
                // With "false" and "true" stored, the next Start shows only the first objective.
                PlayerPrefs.SetString("Field", "false");
                PlayerPrefs.SetString("Obj", "true");
                FindObjectOfType<RCC_CarControllerV3>().GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
        }
    }
    void OnTriggerExit(Collider Obj)
    {
        if (Obj.gameObject.tag == "Field_1")
        {
        }
        

    }
}
