using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// Works like the wheat version for rice: while a RollMaker collider stays in the trigger, it
/// freezes the tractor, shows the wheat object and spawns Rolls copies. The rice task is marked
/// done four seconds after a cycle starts. Each cycle takes seven seconds, two before the spawn and
/// five after, before another can start.
/// </summary>
public class MakeRollingRice : MonoBehaviour
{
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
            // Runs on every step of contact, so the tractor stays kinematic (unmoved by physics)
            // for as long as the overlap lasts.
            GameObject.Find("Tractor_1").GetComponent<Rigidbody>().isKinematic = true;
            wheat.SetActive(true);
            if (!isRoll)
            {
                StartCoroutine(Rolling());
                PlayerPrefs.SetString("FieldRice", "TrolyRice");
                isRoll = true;
                StartCoroutine(Play());
                GameObject.Find("RCCCanvas").GetComponent<Canvas>().enabled = false;
            }
        }

    }
    IEnumerator Play()
    {
        yield return new WaitForSeconds(4);
        PlayerPrefs.SetString("TaskRice", "Done");
    }

    void stopRolling()
    {
        Rolls.SetActive(false);
        Instantiate(Rolls, transform.position, Quaternion.identity).SetActive(false);
    }
    IEnumerator Rolling()
    {
        yield return new WaitForSeconds(2);
        Rolls.SetActive(true);
        Instantiate(Rolls, transform.position, Quaternion.identity);
        // The five-second wait keeps isRoll set, so a long stay spawns at most one copy every
        // seven seconds.
        yield return new WaitForSeconds(5);
        isRoll = false;

    }
}
