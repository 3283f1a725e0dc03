/*
 * Runs a single timed farm-task scene. On Awake it reads the "Machine" and "FinalRoll" PlayerPrefs
 * strings to choose which Vehicles and MiniMap objects are active. Once DisableObject sets istime,
 * Update counts time_1 down and shows it as minutes and seconds. When the clock reaches zero, the
 * fail panel, an AdMob interstitial and a Facebook app event fire once. TaskComp, Restart and Home
 * leave by reloading the scene or loading scene 0, while IsPause and IsResume swap the pause panel
 * with Fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Facebook.Unity;

public class GameManager : MonoBehaviour
{
	
	/// <summary>
	/// Counts the Update frames spent at zero time, so the fail panel, ad and event fire only on
	/// the first such frame (value 1) and are not repeated every frame.
	/// </summary>
	private int timeUpFrames;
	public GameObject[] Vehicles;
	public GameObject[] Btns;
	public GameObject[] RollingVehicles;
	public GameObject[] MiniMap;
	public GameObject[] Objectives;
	public Animation anim;
	public GameObject PausePanel, fail;
	public GameObject Fields;
	public GameObject PauseBtn;
	public GameObject Rcccanvas;
	public GameObject MobileStick;
	public Text TimeText;
	public bool istime;
	/// <summary>
	/// Countdown in seconds; 180 is shown as "03 : 00".
	/// </summary>
	public float time_1 = 180f;
	
	static GameManager instances = null;
	
    public static GameManager Instance
	{
		get
			{
				if (instances == null)
				{
					instances = new GameManager ();
				}
				return instances;
			}
		}
	
	void Awake()
	{		
		// Selecting Vehicels
		
		if (PlayerPrefs.GetString("Machine") =="Spray") 
		{
			print("MachineSpray");
			Vehicles[2].SetActive(true);
			Vehicles[0].SetActive(false);
			Vehicles[1].SetActive(false);
			Vehicles[3].SetActive(false);
			Rcccanvas.SetActive(true);
			MobileStick.SetActive(false);
			MiniMap[2].SetActive(true);
			MiniMap[0].SetActive(false);
			MiniMap[1].SetActive(false);
			MiniMap[3].SetActive(false);
		}
		else if (PlayerPrefs.GetString("Machine") == "Harvest") 
		{
			Vehicles[3].SetActive(true);
			Vehicles[0].SetActive(false);
			Vehicles[1].SetActive(false);
			Vehicles[2].SetActive(false);
			Rcccanvas.SetActive(true);
			MobileStick.SetActive(false);
			MiniMap[3].SetActive(true);
			MiniMap[0].SetActive(false);
			MiniMap[1].SetActive(false);
			MiniMap[2].SetActive(false);
		}
		// Checked after the machine choice, so "true" overrides it: only Vehicles[0] stays on, and
		// MiniMap[4] and RollingVehicles[0] are enabled, while a MiniMap entry switched on above
		// stays active.
		if(PlayerPrefs.GetString("FinalRoll")=="true")
		{
			print("Rolling");
			Vehicles[3].SetActive(false);
			Vehicles[1].SetActive(false);
			Vehicles[2].SetActive(false);
			Vehicles[0].SetActive(true);
			MiniMap[4].SetActive(true);
			RollingVehicles[0].SetActive(true);
		}
		
	}
	void Update()
	{
	
			if(istime)
			{
				// Stops at zero, so the time shown after it runs out is "00 : 00".
				time_1 = Mathf.Max(time_1 - Time.deltaTime, 0);
		
				// For example, 125.7 seconds gives minutes 2 and seconds floor(5.7) = 5, shown as
				// "02 : 05".
				int minutes = Mathf.FloorToInt(time_1/ 60F); 
				int seconds = Mathf.FloorToInt(time_1 - minutes * 60);
		
				TimeText.text = string.Format("{0:00} : {1:00} ", minutes,seconds);
				if (time_1 <= 0)
				{
					timeUpFrames++;
					print ("fail");
						if(timeUpFrames ==1)
					{
						
					print ("fail");
						fail.SetActive (true);
					AdmobManager.Instance.ShowAdMobInterstitial ();
					FB.LogAppEvent("fb_mobile_content_view",null,new Dictionary<string, object>(){{"fb_description","Time's Up' Task Not Completed in Given Time"}});
					
					}	
				}
		}
		
	}

	public void TaskComp()
	{
		AdmobManager.Instance.ShowAdMobInterstitial();
		// Reloading the scene rebuilds this component, so time_1 starts again from its set value
		// and timeUpFrames from zero.
		Application.LoadLevel(Application.loadedLevel);  

	}
	public void SpryBtnOpen()
	{
	}
	public void SpryBtnClose()
	{
	}
	public void DisableObject()
	{

		 // GameObject.Find returns only active objects, so this branch runs when one of the three
		 // named vehicles is active; both branches start the timer, hide every objective and show
		 // the pause button.
		 if(GameObject.Find("Spray Van") || GameObject.Find("Harvester")  || GameObject.Find("Tractor_1"))
		{
			GameObject.Find("RCCCanvas").GetComponent<Canvas> ().enabled = true;
			MobileStick.SetActive(false);
			GameObject.Find ("CowPulling (1)").SetActive (false);
			GameObject.Find ("ThirdPersonController").SetActive (false);
			istime =true;
	
			foreach(GameObject g in Objectives)	
			{
				g.SetActive(false);
			}
			PauseBtn.SetActive(true);
		}
		else
		{
			istime =true;

			foreach(GameObject g in Objectives)	
			{
				g.SetActive(false);
			}
			PauseBtn.SetActive(true);

		}
	}
	/// <summary>
	/// Only swaps the panels; Update keeps counting down while istime is true.
	/// </summary>
	public void IsPause()
	{
		AdmobManager.Instance.ShowAdMobInterstitial();
		PausePanel.SetActive (true);
		Fields.SetActive (false);
	}
	public void IsResume()
	{
		PausePanel.SetActive (false);
		Fields.SetActive (true);
	}
	public void Home()
	{
		AdmobManager.Instance.ShowAdMobInterstitial();
		// Loads the scene at build index 0.
		Application.LoadLevel (0);
	}
	public void Restart()
	{
		Application.LoadLevel(Application.loadedLevel);   
	}


}
