/*
 * Shows the altar bottle and its liquid while this camera object is active, and hides their
 * renderers again when it turns off, unless the pour has finished and they stay hidden.
 */
using UnityEngine;

public class AltarCam : MonoBehaviour
{
    public GameObject altarBottle;

    public Renderer bottleRenderer;
    void OnEnable()
    {
        altarBottle.SetActive(true);
        if (!bottleRenderer.GetComponent<Altar>().finishedPour)
        {
            bottleRenderer.enabled = true;
            bottleRenderer.GetComponent<Altar>().liquid.GetComponent<Renderer>().enabled = true;
        }
    }

    void OnDisable()
    {
        if (!bottleRenderer.GetComponent<Altar>().finishedPour)
        {
            bottleRenderer.enabled = false;
            bottleRenderer.GetComponent<Altar>().liquid.GetComponent<Renderer>().enabled = false;
        }
    }
}
