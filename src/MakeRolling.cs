/*
 * While a collider tagged RollMaker stays in this trigger, it shows the wheat object, marks the
 * field and task state in PlayerPrefs, and hides the RCCCanvas canvas. After one second it spawns
 * a copy of Rolls at this position. The isRoll flag clears after each spawn, so a stay that goes
 * on keeps spawning about one copy per second.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class MakeRolling : MonoBehaviour {
    public GameObject Rolls;
    public GameObject wheat;
    bool isRoll;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerStay(Collider Obj)
    {
        if (Obj.gameObject.tag == "RollMaker")
        {
            wheat.SetActive(true);
            // isRoll stops a new coroutine from starting on every physics step while the first one
            // waits.
            if (!isRoll)
            {
                StartCoroutine(Rolling());
                PlayerPrefs.SetString("Field", "Troly");
                isRoll = true;
                PlayerPrefs.SetString("Task", "Done");
                GameObject.Find("RCCCanvas").GetComponent<Canvas>().enabled = false;
            }
        }
       
    }
    IEnumerator Rolling()
    {
        yield return new WaitForSeconds(1);
        Rolls.SetActive(true);
        Instantiate(Rolls, transform.position, Quaternion.identity);
        isRoll = false;

    }
   
}
