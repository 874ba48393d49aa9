/*
 * Lets the player tilt a bottle with the horizontal axis. Once the bottle is tilted down to
 * minRot, it plays a pour: the liquid stretches, then a liquid plane grows and rises until
 * FinishPour hides the bottle. The pouring flag splits Update into a tilt phase and a pour phase,
 * while hasPoured and finishedPour record progress that AltarCam and the game manager read. Shared
 * game state lives on the SolsticeGameManager and ConversationManager found on the object named
 * "GameManager". An end altar also fades the screen and loads another scene on timers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Altar : MonoBehaviour
{
    public bool endAltar;
    public bool equator;
    public Transform bottle;
    /// <summary>
    /// Both limits are compared with bottle.localEulerAngles.z, which Unity reports in the 0–360
    /// range, so they must be set in that range.
    /// </summary>
    public float minRot;
    public float maxRot;
    public Transform liquid;
    bool pouring; // is in the process of pouring
    public bool hasPoured; // has successfully poured
    public bool finishedPour; // has successfully poured and gone to ground

    public float pourSpeed;
    public float maxScale;
    public float minHeight;

    public Transform liquidPlane;
    public float maxHeight;
    public float planeScale;
    /// <summary>
    /// Resting height of the plane, so the sinking after a pour stops where the plane began.
    /// </summary>
    float startHeight;

    public AudioSource altarAudio;

    public ParticleSystem particles;

    public GameObject[] activateWhenPouring;

    SolsticeGameManager gm;
    ConversationManager cm;

    // Start is called before the first frame update
    void Start()
    {
        startHeight = liquidPlane.localPosition.y;
        GameObject go = GameObject.Find("GameManager");
        gm = go.GetComponent<SolsticeGameManager>();
        cm = go.GetComponent<ConversationManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!pouring)
        {
            //rotate
            if (Input.GetAxis("Horizontal") != 0)
            {
                float horizInput = Input.GetAxis("Horizontal");
                // At a limit the input is zeroed rather than the rotation clamped, so the bottle
                // can still turn back. Pushing left at minRot is also what starts the pour, and
                // hasPoured makes that happen only once.
                if (horizInput < 0 && bottle.localEulerAngles.z <= minRot)
                {
                    horizInput = 0;
                    if(!hasPoured)
                    {
                        PourLiquid();
                    }
                }
                if (horizInput > 0 && bottle.localEulerAngles.z >= maxRot)
                {
                    horizInput = 0;
                }
                // The axis value is used directly as degrees per frame, so the tilt speed follows
                // the frame rate.
                bottle.Rotate(0, 0, horizInput);
            }

            // liquid disappear
            if (hasPoured && liquid.gameObject.activeSelf)
            {
                if (liquid.localPosition.y > minHeight)
                {
                    // Translate works in the liquid's own axes by default, so the liquid climbs
                    // along its tilted up axis at 2 units per second until its local y is no
                    // longer above minHeight.
                    liquid.Translate(0, Time.deltaTime * 2, 0);
                }
                else
                {
                    liquid.gameObject.SetActive(false);
                }
            }

            // On the equator altar the plane keeps its filled size. Elsewhere it slowly shrinks
            // and sinks back toward startHeight at 0.01 per second.
            if (hasPoured && !equator)
            {
                //plane scale down
                if (liquidPlane.localScale.y >= 0)
                {
                    float newScale = liquidPlane.localScale.y - Time.deltaTime * .01f;
                    liquidPlane.localScale = new Vector3(newScale, newScale, newScale);
                }
                //plane moves down
                if (liquidPlane.localPosition.y > startHeight)
                {
                    liquidPlane.Translate(0, -Time.deltaTime * .01f, 0);
                }
            }
            
        }
        else
        {
            // liquid scale up towards max
            if (liquid.localScale.y <= maxScale)
            {
                Vector3 pos = liquid.localScale;
                pos.y += Time.deltaTime * pourSpeed;
                liquid.localScale = pos;
            }
            else // if we hit the max scale
            {
                // The pour ends only when both plane checks fail in the same frame. For example,
                // growing from scale 0.5 to a planeScale of 0.6 at 0.01 per second takes about ten
                // seconds.
                bool finished = true;
                // liquid plane scale up
                if (liquidPlane.localScale.y <= planeScale)
                {
                    float newScale = liquidPlane.localScale.y + Time.deltaTime * .01f;
                    liquidPlane.localScale = new Vector3(newScale, newScale, newScale);
                    finished = false;
                }
                //liquid plane moves up
                if (liquidPlane.localPosition.y < maxHeight)
                {
                    liquidPlane.Translate(0, Time.deltaTime * .01f, 0);
                    finished = false;
                }
                if (finished)
                {
                    FinishPour();
                }
            }
        }
    }

    void PourLiquid()
    {
        gm.pouring = true;
        gm.PromptText.text = "[E] Leave Altar";
        gm.PromptText2.text = "";
        pouring = true;
        hasPoured = true;
        liquid.gameObject.SetActive(true);
        altarAudio.Play();
        particles.gameObject.SetActive(true);
        if(endAltar)
        {
            // Invoke calls methods by name, so renaming FadeScreen or EndScreen silently breaks
            // these timers.
            Invoke("FadeScreen", 5);
            Invoke("EndScreen", 30);
        }
    }

    void FadeScreen()
    {
        StartCoroutine(AudioController.FadeImage(gm.fadeout, 1));
    }

    void EndScreen()
    {
        SceneManager.LoadScene("Equaboreal");
    }

    void FinishPour()
    {
        gm.pouring = false;
        pouring = false;
        particles.Stop();
        // Needs a Renderer on this same object. AltarCam checks finishedPour so that it stops
        // re-enabling this renderer.
        GetComponent<Renderer>().enabled = false;
        finishedPour = true;
        // The Altar1 follow-up conversation plays only before gamestate 2, and never over a
        // conversation that is already running.
        if(gm.gamestate < 2)
        {
            if(!gm.inConvo)
            {
                cm.StartConversation("Altar1");
            }
        }
    }
}
