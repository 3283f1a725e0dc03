/*
 * Fills a radial UI image from empty to full over time seconds, restarting at every enable.
 */
using UnityEngine;
using UnityEngine.UI;
public class CircularProgressBar : MonoBehaviour
{

    public Image circularSilder;
    public float time;

    private void OnEnable()
    {
        circularSilder.fillAmount = 0f;
    }
    void Update()
    {
        circularSilder.fillAmount += Time.deltaTime / time;

    }
}
