using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CamRotate : MonoBehaviour
{

    public GameObject _Limos;
    Transform Target;

    void Start()
    {
        // The target child index is the saved "Active Helicopter", so the child order must match
        // the menu's vehicle order.
        Target = _Limos.transform.GetChild(PlayerPrefs.GetInt("Active Helicopter"));
    }

    void Update()
    {

        transform.LookAt(Target);
        // Moving sideways while always facing the target makes the camera orbit it at about one
        // unit per second.
        transform.Translate(Vector3.right * Time.deltaTime);


    }
}
