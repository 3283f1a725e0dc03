/*
 * Sets up the level scene on Start from PlayerPrefs. "Level" chooses the Wheat (1) or Rice (2)
 * branch. The machine string ("Machine" or "MachineRice") decides whether a spray or harvest
 * machine is used; otherwise "Active Helicopter" picks which _activateHelicopter object and
 * matching MiniMap entry to enable. Only the inspector arrays _activateHelicopter and MiniMap are
 * changed by this setup.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class Gamemanag : MonoBehaviour
{
	
	public enum GameStatus  
	{
		Win,
		Lose
	};
	
	//Audio clips
	private AudioClip _clickSound;
	
	//Audio Mixer Snapshot
	private AudioMixerSnapshot _dialogSnapShot;
	private AudioMixerSnapshot _gameplaySnapShot;
	
	// Level Objectives Array
	private string[] _objectives;
	private GameObject[] _levels;
	private int[] _smallMissiles;
	private int[] _bigMissiles;
	private int[] _BulletsTotal;
	private int[] _coinsToAdd;
	
	private static Gamemanag instances;
    public static Gamemanag Instance
	{
		get
			{
				if (instances == null)
				{
					instances = new Gamemanag ();
				}
				return instances;
			}
		}

	// Use this for initialization
	void Start () 
	{
		loadGameData();
	}
	// Update is called once per frame
	void Update () 
	{

	}
	/// <summary>
	/// Being static, the value is shared by every instance and kept across scene loads.
	/// </summary>
	private static bool afterWin = false;
	public GameObject[]  _activateHelicopter;

	
	//Dialogues
	private GameObject _winDialog;
	private GameObject _loseDialog;
	private GameObject _pauseDialog;
	private GameObject _next;
	public GameObject[] MiniMap;
	
	private GameObject ControlBtn;
	private GameObject StartingImage;

	private Text _Text;
	
	private AudioSource _localInterfaceAudio;
	private bool _gameDecision;
	
	

	/// <summary>
	/// MiniMap indices follow one pattern: 0 and 1 match the two _activateHelicopter choices, 2
	/// matches spray and 3 matches harvest.
	/// </summary>
	private void loadGameData()
	{
		if (PlayerPrefs.GetInt("Level") == 1) 
		{
			print("level Wheat");
			if(PlayerPrefs.GetString("Machine") == "Spray"||  PlayerPrefs.GetString("Machine") == "Harvest")
			{
				// The stored index is turned off, then 0 and 1 explicitly, so with a spray or
				// harvest machine both objects end up hidden.
				_activateHelicopter [PlayerPrefs.GetInt ("Active Helicopter", 0)].SetActive (false);
				_activateHelicopter [1].SetActive (false);
				_activateHelicopter [0].SetActive (false);

				if(PlayerPrefs.GetString("Machine") == "Spray")
				{
					MiniMap [2].SetActive (true);
				}
				if(PlayerPrefs.GetString("Machine") == "Harvest")
				{
					MiniMap [3].SetActive (true);
				}

				if (PlayerPrefs.GetInt ("Active Helicopter") == 0) 
				{
				} 
				if (PlayerPrefs.GetInt ("Active Helicopter") == 1) 
				{
				}
			}
			else
			{
				print("Else Tractor Active");
				// "Active Helicopter" defaults to 0 when unset, so with no stored choice object 0
				// and MiniMap[0] are shown; for 1, object 1 is enabled and object 0 turned off.
				_activateHelicopter [PlayerPrefs.GetInt ("Active Helicopter", 0)].SetActive (true);
				
				if (PlayerPrefs.GetInt ("Active Helicopter") == 0) 
				{
					MiniMap [0].SetActive (true);
					_activateHelicopter [0].SetActive (true);
				} 
				if (PlayerPrefs.GetInt ("Active Helicopter") == 1) 
				{
					MiniMap [1].SetActive (true);
					_activateHelicopter [0].SetActive (false);
					_activateHelicopter [1].SetActive (true);
				}

			}

		}

		// A Level value is never both 1 and 2, so at most one branch runs; any other value changes
		// nothing.
		if (PlayerPrefs.GetInt ("Level") == 2) 
		{
			print("level Rice");
		   if(PlayerPrefs.GetString("MachineRice") == "SprayCar"||  PlayerPrefs.GetString("MachineRice") == "HarvestRice")
			{
				// Turning off both indices hides either object without reading the stored choice.
				_activateHelicopter [1].SetActive (false);
				_activateHelicopter [0].SetActive (false);
				
				if(PlayerPrefs.GetString("MachineRice") == "SprayCar")
				{
					MiniMap [2].SetActive (true);
				}
				if(PlayerPrefs.GetString("MachineRice") == "HarvestRice")
				{
					MiniMap [3].SetActive (true);
				}
				print ("Sparay Active Tractor false");
				if (PlayerPrefs.GetInt ("Active Helicopter") == 0) 
				{
				} 
				if (PlayerPrefs.GetInt ("Active Helicopter") == 1) 
				{
				}
			}
			else
			{
				print("Else Tractor Active");
				// Same as the Wheat path, except that for index 0 only MiniMap[0] is set, because
				// the line above already enabled object 0.
				_activateHelicopter [PlayerPrefs.GetInt ("Active Helicopter", 0)].SetActive (true);
				
				if (PlayerPrefs.GetInt ("Active Helicopter") == 0) 
				{
					MiniMap [0].SetActive (true);
				} 
				if (PlayerPrefs.GetInt ("Active Helicopter") == 1) 
				{
					MiniMap [1].SetActive (true);
					_activateHelicopter [0].SetActive (false);
					_activateHelicopter [1].SetActive (true);
				}
				
			}
			}
		
  

	}
}
