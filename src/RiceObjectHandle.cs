/*
 * Runs the rice-field level as a chain of stages saved under the FieldRice key. Start reads the
 * saved stage and sets objectives, field texture, minimap markers and particles to match, while
 * the trigger callbacks move the player through the level. Entering tagged objects swaps cameras,
 * characters and minimap views or hitches a trailer to the car. Staying in a tagged field grows
 * ProgressBar each physics step until its x scale reaches 0.990315; that saves the next stage,
 * pays cash and shows TaskDone. The bar and coinadd flags are shared by every stage, so one scene
 * load pays for at most one stage.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

public class RiceObjectHandle : MonoBehaviour
{

    /// <summary>
    /// Two trail objects that are switched on while inside Field_1 and off again when that field
    /// completes.
    /// </summary>
    public GameObject[] FieldSkid;
    public GameObject[] Fields;
    public GameObject[] Particles;
    public GameObject[] minimaps;
    public GameObject[] Rims;
    public GameObject[] SprayParticles;
    /// <summary>
    /// Index 0 is the starting objective. Start shows index 1 to 5 for the saved stages Rice,
    /// SeedRice, BigSeedRice, RollMakeRice and TrolyRice, and hides index 0.
    /// </summary>
    public GameObject[] Objectives;

    /// <summary>
    /// Its x scale is the stage progress; 0.990315 counts as full and is also the value the scale
    /// is clamped to.
    /// </summary>
    public GameObject ProgressBar;
    public GameObject TaskDone;
    public GameObject Rolls;
    public GameObject WinPanel;
    public GameObject Pausebtn;
    public GameObject timebar;
    public GameObject cows;

    public GameObject thirdperson;
    public GameObject thirdperson2;
    public GameObject camera1;
    public GameObject camera2;
    public GameObject camera3;

    public GameObject seedingMan;
    public GameObject joystick;
    public GameObject Sackrice;
    public GameObject Harvester;
    public GameObject Rollmaker;
    public GameObject Troly;

    /// <summary>
    /// Set when any stage's bar fills and never cleared in this component, so afterwards no stay
    /// handler grows the bar.
    /// </summary>
    private bool bar;
    /// <summary>
    /// Raised only when Field_1 completes; Start reads it before any trigger can change it.
    /// </summary>
    private int taskCount = 0;

    /// <summary>
    /// Counts completing stay frames across all stages. Cash is added only when it becomes 1,
    /// because the full bar keeps passing the completion test on every later stay frame.
    /// </summary>
    private int coinadd;

    /// <summary>
    /// Applied to rend1: index 0 when Field_1 or Field_2 completes, 1 when Field_3 completes, 2
    /// when Cut completes. Start reapplies the one for the saved stage.
    /// </summary>
    public Texture[] textures;
    public Renderer rend1;
    public Renderer rend2;

    Animation anim;

    private bool isRoll;
    /// <summary>
    /// True between the Open and Close clips of the Field_3 stage, so each clip starts only once
    /// per pass.
    /// </summary>
    private bool IsAnim;

    public float changeInterval = 0.33f;
    /// <summary>
    /// Reward per level, indexed by the saved Level minus one. With no Level saved it reads 1,
    /// giving index 0; Level 3 uses element 2.
    /// </summary>
    public int[] _coinsToAdd;
    public UnityEngine.UI.Text _Text;

    private void Start()
    {
        // The sack's collider starts off, and only the Rice branch below turns it back on.
        GameObject.Find("SackRice").GetComponent<BoxCollider>().enabled = false;

        anim = GetComponent<Animation>();

        if (taskCount >= 0)
        {
            // A saved "false" hides the starting objective and any other saved value shows it; the
            // stage branches below may hide it again.
            if (PlayerPrefs.GetString("ObjRice") == "false")
            {
                Objectives[0].SetActive(false);

            }
            else
            {
                Objectives[0].SetActive(true);

            }


        }


        // Shows the saved cash total at load; later payouts in this component update PlayerPrefs
        // only, not this text.
        _Text.text = PlayerPrefs.GetInt("Cash").ToString();



        // The stage checks are separate ifs, but a saved string matches at most one of them.
        // GameObject.Find only sees active objects, so each named object must be active when Start
        // runs.
        if (PlayerPrefs.GetString("FieldRice") == "Rice")
        {
            Objectives[1].SetActive(true);
            Objectives[0].SetActive(false);

            rend1.material.mainTexture = textures[0];

            GameObject.Find("SackRice").GetComponent<bl_MiniMapItem>().enabled = true;
            GameObject.Find("SackRice").GetComponent<BoxCollider>().enabled = true;

            GameObject.Find("CowPulling (1)").GetComponent<bl_MiniMapItem>().enabled = false;
            GameObject.Find("CowPulling (1)").GetComponent<BoxCollider>().enabled = false;

            Particles[0].SetActive(false);
            Particles[1].SetActive(true);
            Particles[2].SetActive(false);

            print("Wheat Field is Ready");

        }

        // Seed stage: hides the cows, shows the Fields[2] target and presets MachineRice to
        // SprayCar.
        if (PlayerPrefs.GetString("FieldRice") == "SeedRice")
        {

            GameObject.Find("SackRice").GetComponent<bl_MiniMapItem>().enabled = false;
            Objectives[2].SetActive(true);
            Objectives[0].SetActive(false);

            cows.SetActive(false);

            rend1.material.mainTexture = textures[1];



            PlayerPrefs.SetString("MachineRice", "SprayCar");
            Fields[2].SetActive(true);
            Fields[2].GetComponent<bl_MiniMapItem>().enabled = true;

            Particles[0].SetActive(false);
            Particles[1].SetActive(false);
            Particles[2].SetActive(false);

            print("Seed Field is Ready");

        }

        // BigSeedRice stage shows the Fields[3] target and presets MachineRice to HarvestRice.
        if (PlayerPrefs.GetString("FieldRice") == "BigSeedRice")
        {
            Objectives[3].SetActive(true);
            Objectives[0].SetActive(false);

            rend1.material.mainTexture = textures[2];

            PlayerPrefs.SetString("MachineRice", "HarvestRice");

            GameObject.Find("SackRice").GetComponent<bl_MiniMapItem>().enabled = false;

            Fields[3].SetActive(true);
            Fields[3].GetComponent<bl_MiniMapItem>().enabled = true;

            Particles[0].SetActive(false);
            Particles[1].SetActive(false);
            Particles[2].SetActive(false);

            print("harvest Field is Ready");

        }

        // HarvestRice only reapplies the harvested texture and leaves objectives and markers as
        // set earlier in Start.
        if (PlayerPrefs.GetString("FieldRice") == "HarvestRice")
        {
            rend1.material.mainTexture = textures[2];

            print("harvest Field is Ready");

        }



        // Roll-making stage hides the mobile stick canvas and points the minimap at the Roll
        // Maker.
        if (PlayerPrefs.GetString("FieldRice") == "RollMakeRice")
        {
            Objectives[4].SetActive(true);
            Objectives[0].SetActive(false);

            GameObject.Find("MobileSingleStickControl").GetComponent<Canvas>().enabled = false;


            rend1.material.mainTexture = textures[2];

            GameObject.Find("Roll Maker").GetComponent<bl_MiniMapItem>().enabled = true;

            GameObject.Find("CowPulling (1)").GetComponent<bl_MiniMapItem>().enabled = false;

            Particles[0].SetActive(false);
            Particles[1].SetActive(false);
            Particles[2].SetActive(true);

            print("harvest Field is Cutted");

        }

        // TrolyRice stage: Troly replaces Harvester and Rollmaker, with its Roll child shown and
        // Particles[3] marking it.
        if (PlayerPrefs.GetString("FieldRice") == "TrolyRice")
        {
            Objectives[5].SetActive(true);
            Objectives[0].SetActive(false);

            GameObject.Find("MobileSingleStickControl").GetComponent<Canvas>().enabled = false;


            Troly.SetActive(true);
            Harvester.SetActive(false);
            Rollmaker.SetActive(false);




            GameObject.Find("Troly").GetComponent<bl_MiniMapItem>().enabled = true;

            GameObject.Find("CowPulling (1)").GetComponent<bl_MiniMapItem>().enabled = false;
            GameObject.Find("CowPulling (1)").GetComponent<BoxCollider>().enabled = false;

            GameObject.Find("Troly").transform.Find("Roll").gameObject.SetActive(true);

            Particles[0].SetActive(false);
            Particles[1].SetActive(false);
            Particles[2].SetActive(false);
            Particles[3].SetActive(true);

            print("Troly go to Market");

        }
    }

    void Update()
    {
        // Polls the saved flag each frame. Writing false right after showing TaskDone makes each
        // Done show the panel only once.
        if (PlayerPrefs.GetString("TaskRice") == "Done")
        {
            TaskDone.SetActive(true);
            PlayerPrefs.SetString("TaskRice", "false");
        }
    }

    /// <summary>
    /// Enter handlers switch views or hitch equipment; stage progress itself happens in
    /// OnTriggerStay.
    /// </summary>
    void OnTriggerEnter(Collider Obj)
    {

        // Swaps to the second third-person object and camera2, hides the cows and their marker,
        // shows the first field target and switches minimap 0 to minimap 1.
        if (Obj.gameObject.tag == "Liner")
        {
            thirdperson2.SetActive(true);
            cows.SetActive(false);
            thirdperson.SetActive(false);
            cows.GetComponent<bl_MiniMapItem>().HideItem();

            camera1.SetActive(false);
            camera2.SetActive(true);


            Fields[0].SetActive(true);
            Fields[0].GetComponent<bl_MiniMapItem>().enabled = true;
            Particles[0].SetActive(false);



            minimaps[0].SetActive(false);
            minimaps[1].SetActive(true);

        }

        // Hands control to seedingMan with camera3 and minimap 2, shows the second field target
        // and hides the sack marker.
        if (Obj.gameObject.tag == "Seeder")
        {

            camera1.SetActive(false);
            thirdperson.SetActive(false);
            seedingMan.SetActive(true);
            minimaps[2].SetActive(true);

            minimaps[0].SetActive(false);
            minimaps[1].SetActive(false);

            camera3.SetActive(true);


            Fields[1].SetActive(true);
            Fields[1].GetComponent<bl_MiniMapItem>().enabled = true;
            Particles[1].SetActive(false);


            Sackrice.GetComponent<bl_MiniMapItem>().HideItem();
        }





        if (Obj.gameObject.tag == "RollMaker")
        {
            // Hitches the Roll Maker by joining its joint to the Rigidbody of the first car
            // controller that FindObjectOfType returns.
            GameObject.Find("Roll Maker").GetComponent<ConfigurableJoint>().connectedBody = FindObjectOfType<RCC_CarControllerV3>().GetComponent<Rigidbody>();

            Particles[2].SetActive(false);



            // Size 0 shrinks the hitched Roll Maker's marker, and the HarvesterFInal marker
            // becomes the next target.
            GameObject.Find("Roll Maker").GetComponent<bl_MiniMapItem>().Size = 0f;

            GameObject.Find("HarvesterFInal").GetComponent<bl_MiniMapItem>().enabled = true;
        }

        if (Obj.gameObject.tag == "Troly")
        {
            GameObject.Find("Troly").GetComponent<ConfigurableJoint>().connectedBody = FindObjectOfType<RCC_CarControllerV3>().GetComponent<Rigidbody>();

            Particles[3].SetActive(false);



            GameObject.Find("Troly").GetComponent<bl_MiniMapItem>().Size = 0f;
            // Market is reached through transform.Find on Fields because, unlike GameObject.Find,
            // it also finds inactive children.
            GameObject.Find("Fields").transform.Find("Market").gameObject.SetActive(true);
            GameObject.Find("Fields").transform.Find("Market").gameObject.GetComponent<bl_MiniMapItem>().enabled = true;
        }


    }


    /// <summary>
    /// Called every physics step while inside a trigger, so each tagged block runs repeatedly, and
    /// the bar grows by a fixed step per call until it is full.
    /// </summary>
    void OnTriggerStay(Collider Obj)
    {

        if (Obj.gameObject.tag == "Field_1")
        {

            FieldSkid[0].SetActive(true);
            FieldSkid[1].SetActive(true);

            FieldSkid[0].GetComponent<TrailRenderer>().enabled = true;
            FieldSkid[1].GetComponent<TrailRenderer>().enabled = true;

            Rims[0].GetComponent<Animator>().enabled = true;
            Rims[1].GetComponent<Animator>().enabled = true;




            Fields[0].GetComponent<bl_MiniMapItem>().Size = 0f;



            if (!bar)
            {
                print("Bar Work 1");

                // From scale 0, steps of 0.0001 need about 9,904 calls to reach 0.990315, which is
                // about 198 s at the default 50 physics steps per second.
                ProgressBar.transform.localScale += new Vector3(0.0001f, 0f, 0f);

            }


            // The completion test sits outside the !bar check. With the scale clamped at 0.990315,
            // it passes on every later stay frame, which is why coinadd guards the payout.
            if (ProgressBar.transform.localScale.x >= 0.990315f)
            {
                print("Bar End 1");

                bar = true;

                ProgressBar.transform.localScale = new Vector3(0.990315f, 1f, 1f);

                // With no textures, the method returns here after setting bar, so the stage is not
                // saved.
                if (textures.Length == 0) { return; }
                rend1.material.mainTexture = textures[0];

                // Saving Rice and hiding the starting objective makes the next load open at the
                // Rice stage.
                PlayerPrefs.SetString("FieldRice", "Rice");

                PlayerPrefs.SetString("ObjRice", "false");
                taskCount++;

                FieldSkid[0].GetComponent<TrailRenderer>().enabled = false;
                FieldSkid[1].GetComponent<TrailRenderer>().enabled = false;

                FieldSkid[0].SetActive(false);
                FieldSkid[1].SetActive(false);

                Rims[0].GetComponent<Animator>().enabled = false;
                Rims[1].GetComponent<Animator>().enabled = false;


                coinadd++;
                if (coinadd == 1)
                {
                    // Example: Cash 500, Level 2 and _coinsToAdd[1] of 200 save 700.
                    PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + _coinsToAdd[PlayerPrefs.GetInt("Level", 1) - 1]);
                }
                TaskDone.SetActive(true);

                print("joystickkkk false");

                GameObject.Find("MobileSingleStickControl").GetComponent<Canvas>().enabled = false;
                Pausebtn.SetActive(false);
                timebar.SetActive(false);

            }
            // The field trigger is destroyed 100 seconds after the first stay frame; later calls
            // don't put it off.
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

            Fields[1].GetComponent<bl_MiniMapItem>().Size = 0f;

            if (!bar)
            {
                print("Bar Work 3");

                // Steps of 0.0002 take about 4,952 calls to fill from scale 0.
                ProgressBar.transform.localScale += new Vector3(0.0002f, 0f, 0f);

                Destroy(Obj.gameObject, 100);


            }

            if (ProgressBar.transform.localScale.x >= 0.990315f)
            {
                print("Bar End 3");

                bar = true;

                ProgressBar.transform.localScale = new Vector3(0.990315f, 1f, 1f);


                // The next load starts the SeedRice stage, with MachineRice preset to SprayCar.
                PlayerPrefs.SetString("FieldRice", "SeedRice");
                PlayerPrefs.SetString("MachineRice", "SprayCar");
                rend1.material.mainTexture = textures[0];


                coinadd++;
                if (coinadd == 1)
                {
                    PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + _coinsToAdd[PlayerPrefs.GetInt("Level", 1) - 1]);
                }
                TaskDone.SetActive(true);


                GameObject.Find("MobileSingleStickControl").GetComponent<Canvas>().enabled = false;
                print("joystickkkk false");

                Destroy(Obj.gameObject, 1);
                Pausebtn.SetActive(false);
                timebar.SetActive(false);

                AdmobManager.Instance.ShowAdMobInterstitial();


            }
        }


        //sprayerCar

        if (Obj.gameObject.tag == "Field_3")
        {
            // The sprayer field's marker is shrunk and disabled as soon as the car is inside.
            Fields[2].GetComponent<bl_MiniMapItem>().Size = 0f;
            Fields[2].GetComponent<bl_MiniMapItem>().enabled = false;


            if (!bar)
            {
                print("Bar Work 3");

                // Steps of 0.0003 take about 3,302 calls to fill from scale 0.
                ProgressBar.transform.localScale += new Vector3(0.0003f, 0f, 0f);

                // IsAnim makes Open start once instead of restarting on every physics step.
                if (!IsAnim)
                {
                    anim.Play("Open");
                    IsAnim = true;
                }

                // Spray particles are switched on at every growing step and switched off in the
                // completion block.
                foreach (GameObject particle in SprayParticles)
                {
                    particle.SetActive(true);
                }
                Destroy(Obj.gameObject, 150);
            }

            if (ProgressBar.transform.localScale.x >= 0.990315f)
            {
                print("Bar End 4");

                bar = true;

                foreach (GameObject particle in SprayParticles)
                {
                    particle.SetActive(false);
                }

                if (IsAnim)
                {
                    anim.Play("Close");
                    IsAnim = false;
                }



                ProgressBar.transform.localScale = new Vector3(0.990315f, 1f, 1f);

                PlayerPrefs.SetString("FieldRice", "BigSeedRice");
                PlayerPrefs.SetString("MachineRice", "HarvestRice");


                rend1.material.mainTexture = textures[1];

                TaskDone.SetActive(true);

                coinadd++;
                if (coinadd == 1)
                {
                    print("coin ad  " + coinadd);
                    PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + _coinsToAdd[PlayerPrefs.GetInt("Level", 1) - 1]);
                }

                Destroy(Obj.gameObject, 1);


                GameObject.Find("RCCCanvas").GetComponent<Canvas>().enabled = false;
                // Zeroing the car's velocity stops it in the completed field while the controls
                // canvas is hidden.
                FindObjectOfType<RCC_CarControllerV3>().GetComponent<Rigidbody>().velocity = Vector3.zero;

                Pausebtn.SetActive(false);
                timebar.SetActive(false);

            }

            // Logged once, on the stay that completes the stage (the first coinadd).
            Dictionary<string, object> Params = new Dictionary<string, object>();
            Params.Add("fb_description", "Task Complete' User Done the task in Given Time");
            if (coinadd == 1)
                FB.LogAppEvent("fb_mobile_level_achieved", null, Params);
        }





        if (Obj.gameObject.tag == "Cut")
        {

            Fields[3].GetComponent<bl_MiniMapItem>().enabled = false;

            if (!bar)
            {
                print("Bar Work 4");

                anim.Play("Cut");

                // Steps of 0.002 fill from 0 in about 496 calls, and the Cut clip is replayed on
                // each of those calls until the bar is full.
                ProgressBar.transform.localScale += new Vector3(0.002f, 0f, 0f);

                Destroy(Obj.gameObject, 1);
            }

            if (ProgressBar.transform.localScale.x >= 0.990315f)
            {
                print("Bar End 4");

                bar = true;

                anim.Stop("Cut");

                ProgressBar.transform.localScale = new Vector3(0.990315f, 1f, 1f);

                // Completion moves the saved stage to RollMakeRice, sets FinalRollRice and clears
                // MachineRice.
                PlayerPrefs.SetString("FieldRice", "RollMakeRice");
                PlayerPrefs.SetString("FinalRollRice", "true");
                PlayerPrefs.SetString("MachineRice", "false");


                rend1.material.mainTexture = textures[2];


                coinadd++;
                if (coinadd == 1)
                {
                    print("coin ad  " + coinadd);
                    PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + _coinsToAdd[PlayerPrefs.GetInt("Level", 1) - 1]);
                }

                TaskDone.SetActive(true);


                GameObject.Find("RCCCanvas").GetComponent<Canvas>().enabled = false;
                FindObjectOfType<RCC_CarControllerV3>().GetComponent<Rigidbody>().velocity = Vector3.zero;

                Pausebtn.SetActive(false);
                timebar.SetActive(false);

            }
            // The level event is logged only on the stay where coinadd first equals 1.
            Dictionary<string, object> Params = new Dictionary<string, object>();
            Params.Add("fb_description", "Task Complete' User Done the task in Given Time");
            if (coinadd == 1)
                FB.LogAppEvent("fb_mobile_level_achieved", null, Params);
        }


        // There is no progress bar here: the first stay frame shows WinPanel and pays, then resets
        // FieldRice and ObjRice so the next load begins again with the starting objective.
        if (Obj.gameObject.tag == "Market")
        {
            WinPanel.SetActive(true);
            PlayerPrefs.SetString("FinalRollRice", "false");

            coinadd++;
            // This is skipped entirely if another stage has already paid in this scene, since
            // coinadd is then past 1.
            if (coinadd == 1)
            {
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + _coinsToAdd[PlayerPrefs.GetInt("Level", 1) - 1]);

                PlayerPrefs.SetString("FieldRice", "false");
                PlayerPrefs.SetString("ObjRice", "true");

                AdmobManager.Instance.ShowAdMobInterstitial();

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
