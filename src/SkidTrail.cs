using UnityEngine;

/// <summary>
/// Lays a skidmark under this object, chaining each mark to the previous one through LastIndex; -1
/// starts a new chain.
/// </summary>
public class SkidTrail : MonoBehaviour
{
    public Vector3 offset;

    RCC_Skidmarks skidmarks;
    Vector3 LastPosition;
    int LastIndex;

    void Start()
    {
        skidmarks = FindObjectOfType<RCC_Skidmarks>();

        RaycastHit hit;

        if (Physics.Raycast(transform.position, -Vector3.up, out hit, 100.0f))
            LastPosition = hit.point;

        // Over empty space the ray misses: no mark is laid, and -1 starts a new chain at the next hit.
        LastIndex = hit.collider ? skidmarks.AddSkidMark(hit.point, hit.normal, 1f, -1) : -1;
    }

    void Update()
    {
        RaycastHit hit;

        // LastPosition only advances after moving more than 0.25 units, but a mark is still added
        // every frame.
        if (Physics.Raycast(transform.position, -Vector3.up, out hit, 100.0f) && Vector3.Distance(hit.point, LastPosition) > 0.25f)
            LastPosition = hit.point;

        LastIndex = hit.collider ? skidmarks.AddSkidMark(hit.point + offset, hit.normal, 1f, LastIndex) : -1;
    }
}
