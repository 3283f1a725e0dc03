using UnityEngine;
using DG.Tweening;

public class GameoverAnimals : MonoBehaviour {

    public GameObject GameOver;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    private void OnTriggerEnter(Collider Obj)
    {
        if (Obj.gameObject.CompareTag("Player"))
        {
            print("Gameoverrrr");
            GameOver.SetActive(true);
            // Find only sees active objects, so an inactive or missing "RCCCanvas" throws here.
            GameObject.Find("RCCCanvas").SetActive(false);
           // Audio stays paused until OnDestroy sets it back when the scene goes.
           AudioListener.pause = true;
        }
    }

    // The pause outlives the scene, so leaving it restores what the "Sound" setting says.
    void OnDestroy()
    {
        AudioListener.pause = PlayerPrefs.GetInt("Sound", 1) == 0;
    }
}
