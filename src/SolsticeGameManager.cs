/*
 * Runs the game's progression through gamestate: 0 at the start, 1 after the Light Shop visit, 2
 * when the fifth light or candle set goes out, and 3 after entering the woods. TriggerScript
 * reports the player's zone through TriggerHit and LeaveTrigger, which set location and the
 * prompt. Update then reads E to switch between the exterior MainCam and a shop or altar camera, Q
 * to start a contemplation conversation, and Escape for the quit prompt.
 * SolsticeConversationManager calls back into LeaveMenu, EnterWoods and WalkinWoods, and flips
 * inConvo, which blocks E and Q.
 */
using UnityEngine;
using UnityEngine.UI;

public class SolsticeGameManager : MonoBehaviour
{
    public UnityEngine.UI.Image fadeout;
    public int gamestate;
    public bool inConvo;
    public BetterPathPlayerController pc;
    // the woods path
    public BezierPath woodspath;
    /// <summary>
    /// Whether MainCam was active at the last E press. Q reads this stored value rather than
    /// checking the camera again.
    /// </summary>
    bool outside;
    // ui
    public Text PromptText;
    public Text PromptText2;
    /// <summary>
    /// Name of the trigger zone the player is in, or null after LeaveTrigger. E does nothing while
    /// it is null.
    /// </summary>
    string location;

    public Camera MainCam;
    public Camera WaterCam;
    public Camera RockCam;
    public Camera LightCam;
    public Camera Altar1Cam;
    public Camera Altar2Cam;
    public Camera EndCam;

    public GameObject playerlight;

    public GameObject RLights;
    public GameObject WLights;
    public GameObject Llights;
    public GameObject A1Lights;
    public GameObject A2Lights;
    ConversationManager cm;
    public GameObject[] candles1;
    public GameObject[] candles2;

    public GameObject lightsignon;
    public GameObject lightsignoff;
    public GameObject watersignon;
    public GameObject watersignoff;
    public GameObject rocksignon;
    public GameObject rocksignoff;

    public Light[] lightLights;
    public Light[] waterLights;
    public Light[] rockLights;
    public GameObject forestGlow;
    bool altar1off;
    bool altar2off;
    bool rockoff;
    bool wateroff;
    bool lightsoff;
    bool inwoods;
    public bool pouring;
    /// <summary>
    /// Counts lights and candle sets put out. The three shops and two altars make five, and
    /// reaching five calls AllLightsOff.
    /// </summary>
    int numLightsOut;

    public GameObject hollyla;
    public GameObject cactus;
    public GameObject yuzu;
    public GameObject panelluses;

    public Altar Alt1;
    public Altar Alt2;

    public AudioSource exteriorAmbient;
    public AudioSource interiorAmbient;
    public AudioSource lightShop;
    public AudioSource rockShop;
    public AudioSource waterShop;
    public AudioSource woods;
    public AudioSource blowOutCandles;
    public AudioSource doorSound;
    public AudioSource looping;
    public AudioSource strum;
    public GameObject Roots;

    bool started;
    public GameObject[] Menu; //for intro stuff
    public GameObject[] UI;
    public GameObject MenuCam;

    public GameObject USureScreen;

    /// <summary>
    /// usure is set by any confirm screen and usurequit only by the quit prompt. HideUSureScreen
    /// clears both.
    /// </summary>
    bool usure;
    bool usurequit;

    // Start is called before the first frame update
    void Start()
    {
        started = false;
        gamestate = 0;
        numLightsOut = 0;
        cm = gameObject.GetComponent<ConversationManager>();
        // Always true here, since gamestate was just set to 0. The player starts frozen, and
        // inConvo blocks E and Q until the intro conversation ends.
        if(gamestate == 0)
        {
            pc.freezeplayer = true;
            inConvo = true;
        }
        PromptText.text = "";
        PromptText2.text = "";
    }

    // Update is called once per frame
    void Update()
    {
        // Return on the title menu swaps the menu objects for the game UI and starts Introduction,
        // whose end calls LeaveMenu.
        if (Input.GetKeyDown(KeyCode.Return) && !started)
        {
            started = true;
            foreach (GameObject go in Menu)
            {
                go.SetActive(false);
            }
            foreach (GameObject a in UI)
            {
                a.SetActive(true);
            }
            cm.StartConversation("Introduction");
            looping.Play();
        }

        // Acts only while the quit prompt is showing. Application.Quit has no effect in the
        // editor.
        if(Input.GetKeyDown(KeyCode.E) && usurequit)
        {
            Application.Quit();
        }

        // actions
        if (Input.GetKeyDown(KeyCode.E) && location != null)
        {
            if (inConvo)
            {
                return;
            }
            // MainCam being active means the player is in the exterior view, so this E press is a
            // move inside.
            outside = MainCam.gameObject.activeSelf;

            string x = "";
            // Once gamestate reaches 1, the altars no longer switch cameras, and E there puts out
            // candles instead.
            if ((location != "A1" && location != "A2") || gamestate < 1)
            {
                // The Light Shop asks for confirmation first. This press shows the screen and sets
                // usure, so the next E gets past this check. Once lightsoff is set, the shop
                // cannot be entered again.
                if (location == "Light" && !usure && outside)
                {
                    if (lightsoff)
                    {
                        return;
                    }
                    ShowUSureScreen("Enter Light Shop? \n [E] yes [ESC] keep looking around");
                    return;
                }
                // Generic toggle for every other zone: going in turns MainCam off and freezes the
                // player, and coming out reverses it. x becomes the verb for the next prompt, so
                // inside it reads "leave". Cases below that must stay in the exterior view turn
                // MainCam back on.
                if (location != "WoodsEdge")
                {
                    if (outside)
                    {
                        MainCam.gameObject.SetActive(false);
                        pc.freezeplayer = true;
                        x = "leave";
                        exteriorAmbient.Pause();
                        interiorAmbient.Play();
                    }
                    else
                    {
                        MainCam.gameObject.SetActive(true);
                        pc.freezeplayer = false;
                        x = "enter";
                        interiorAmbient.Pause();
                        exteriorAmbient.Play();
                    }
                }
            }

            switch (location)
            {
                case "Light":
                    // Once gamestate is past 0 the shop is closed, so the toggle is undone and the
                    // player stays outside.
                    if (outside && gamestate > 0)
                    {
                        MainCam.gameObject.SetActive(true);
                        pc.freezeplayer = false;
                        return;
                    }
                    PromptText.text = "[E] " + x + " Light Shop";
                    // outside is true when going in, so the shop camera follows the same flag.
                    LightCam.gameObject.SetActive(outside);
                    if (outside)
                    {
                        HideUSureScreen();
                        PromptText2.text = "";
                        PromptText.gameObject.SetActive(false);

                        cm.StartConversation("LightShop0");
                        lightShop.Play();
                    }
                    else
                    {
                        //put out lights
                        PutOutLights(lightsignon, lightsignoff, Llights);
                        lightsoff = true;
                        PromptText.text = "";
                        // Assigned, not added: the end of LightShop0 already raised gamestate to
                        // 1, and this keeps it there.
                        gamestate = 1;
                        lightShop.Pause();
                    }
                    doorSound.Play();
                    break;
                case "Rock":
                    // Once its lights are out the shop stays shut: the toggle, including the
                    // ambience swap, is undone.
                    if (rockoff && outside)
                    {
                        MainCam.gameObject.SetActive(true);
                        pc.freezeplayer = false;
                        interiorAmbient.Pause();
                        exteriorAmbient.Play();
                        return;
                    }
                    PromptText.text = "[E] " + x + " Rock Shop";
                    RockCam.gameObject.SetActive(outside);
                    if (outside) 
                    {
                        PromptText2.text = "";
                        PromptText.gameObject.SetActive(false);
                        // At gamestate 0 a visit only talks. At 1 it also puts the shop's lights
                        // out, which counts toward five.
                        if (gamestate == 0)
                        {
                            cm.StartConversation("RockShop0");
                        }
                        else if (gamestate == 1)
                        {
                            cm.StartConversation("RockShop1");
                            //put out lights
                            PutOutLights(rocksignon, rocksignoff, RLights);
                            rockoff = true;
                        }
                        rockShop.Play();
                    }
                    else
                    {
                        rockShop.Pause();
                    }
                    doorSound.Play();
                    break;
                case "Water":
                    if (wateroff && outside)
                    {
                        MainCam.gameObject.SetActive(true);
                        pc.freezeplayer = false;
                        interiorAmbient.Pause();
                        exteriorAmbient.Play();
                        return;
                    }
                    PromptText.text = "[E] " + x + " Water Shop";
                    WaterCam.gameObject.SetActive(outside);
                    if (outside)
                    {
                        PromptText2.text = "";
                        PromptText.gameObject.SetActive(false);
                        if (gamestate == 0)
                        {
                            cm.StartConversation("WaterShop0");
                        }
                        else if (gamestate == 1)
                        {
                            cm.StartConversation("WaterShop1");
                            //put out lights
                            PutOutLights(watersignon, watersignoff, WLights);
                            wateroff = true;
                        }
                        waterShop.Play();
                    }
                    else
                    {
                        waterShop.Pause();
                    }
                    doorSound.Play();
                    break;
                case "A1":
                    // Before gamestate 1 the altar is a place to visit with its own camera. The
                    // pour prompt shows only until that altar has poured.
                    if (gamestate < 1)
                    {
                        PromptText.text = "[E] " + x + " Altar to Snow";
                        if (outside)
                        {
                            if (!Alt1.hasPoured)
                            {
                                PromptText2.text = "[A & D / Arrow Keys] pour light";
                            }
                        }
                        else
                        {
                            PromptText2.text = "[Q] Contemplate";
                        }
                        Altar1Cam.gameObject.SetActive(outside);
                    }
                    else if (gamestate == 1 && !altar1off)//turn off candles
                    {
                        //put out candles
                        PutOutCandles(candles1, A1Lights);
                        // altar1off makes the candles go out once, so they count only once toward
                        // five.
                        altar1off = true;
                    }
                    break;
                case "A2":
                    if (gamestate < 1)
                    {
                        PromptText.text = "[E] " + x + " Altar to Rain";
                        if (outside)
                        {
                            if (!Alt2.hasPoured)
                            {
                                PromptText2.text = "[A & D / Arrow Keys] pour light";
                            }
                        }
                        else
                        {
                            PromptText2.text = "[Q] Contemplate";
                        }
                        Altar2Cam.gameObject.SetActive(outside);
                    }
                    else if (gamestate == 1 && !altar2off)//turn off candles
                    {
                        //put out candles
                        PutOutCandles(candles2, A2Lights);
                        altar2off = true;
                    }
                    break;
                case "Woods":
                    // inwoods blocks entering again once the walk through the woods has begun.
                    if (inwoods)
                    {
                        return;
                    }
                    // Restores the exterior view that the generic toggle turned off. The woods
                    // entrance itself is only a conversation.
                    MainCam.gameObject.SetActive(true);
                    pc.freezeplayer = false;
                    interiorAmbient.Pause();
                    exteriorAmbient.Play();
                    PromptText.text = "";
                    PromptText2.text = "";
                    if (gamestate == 0)
                    {
                        cm.StartConversation("Woods0");
                    }
                    else if (gamestate == 1)
                    {
                        cm.StartConversation("Woods1");
                    }
                    else if (gamestate == 2)
                    {
                        pc.freezeplayer = true;
                        inwoods = true;
                        // Clearing location stops further E presses from acting on this trigger.
                        // The end of the EnterWoods conversation then calls EnterWoods.
                        LeaveTrigger();
                        cm.StartConversation("EnterWoods");
                    }
                    break;
                case "End":
                    // The generic toggle already turned MainCam off, and EndCam takes over for the
                    // final pour.
                    Roots.SetActive(true);
                    EndCam.gameObject.SetActive(true);
                    PromptText.text = "[A & D] [Arrow Keys] Pour Light";
                    PromptText2.text = "";
                    break;
                case "Machines":
                    // Stays in the exterior view. The end of the LookAtMachinery conversation
                    // unfreezes the player that the toggle froze.
                    MainCam.gameObject.SetActive(true);
                    interiorAmbient.Pause();
                    exteriorAmbient.Play();
                    cm.StartConversation("LookAtMachinery");
                    break;
                default:
                    break;
            }
        }
        // Contemplation picks a conversation by gamestate, and at 0 and 1 also by the stored
        // outside flag and location. States 2 and 3 share Thought2, and higher states start
        // nothing.
        if (Input.GetKeyDown(KeyCode.Q) && !inConvo)
        {
            if(gamestate == 0)
            {
                if(location == "Rock" && outside)
                {
                    cm.StartConversation("RockThought0");
                }
                else if (location == "Water" && outside)
                {
                    cm.StartConversation("WaterThought0");
                }
                else
                {
                    cm.StartConversation("Thought0");
                }
            }
            else if(gamestate == 1)
            {
                if (location == "Rock" && outside)
                {
                    cm.StartConversation("RockThought1");
                }
                else if (location == "Water" && outside)
                {
                    cm.StartConversation("WaterThought1");
                }
                else
                {
                    cm.StartConversation("Thought1");
                }
            }
            else if(gamestate == 2)
            {
                cm.StartConversation("Thought2");
            }
            else if (gamestate == 3)
            {
                cm.StartConversation("Thought2");
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape closes any open confirm screen. Otherwise it opens the quit prompt, which the
            // E check above acts on.
            if (usure||usurequit)
            {
                HideUSureScreen();
            }
            else
            {
                usurequit = true;
                ShowUSureScreen("Quit Game ? \n [E] yes [ESC] no");
            }
        }
    }

    public void TriggerHit(string trigger)
    {
        // location is set before the switch, so E acts on this zone even when no prompt is shown.
        location = trigger;
        switch (trigger)
        {
            case "Light":
                // The Light Shop prompt appears only before gamestate 1. After that the zone shows
                // nothing.
                if (gamestate > 0)
                {
                    break;
                }
                PromptText.text = "[E] enter Light Shop";
                break;
            case "Rock":
                if (rockoff)
                {
                    break;
                }
                PromptText.text = "[E] enter Rock Shop";
                break;
            case "Water":
                if (wateroff)
                {
                    break;
                }
                PromptText.text = "[E] enter Water Shop";
                break;
            case "A1":
                if (gamestate < 1)
                {
                    PromptText.text = "[E] enter Altar to Snow";
                }
                else if (gamestate == 1 && !altar1off)
                {
                    PromptText.text = "[E] put out candles";
                }
                break;
            case "A2":
                // While the player is frozen, such as when viewing through a shop or altar camera,
                // entering this zone shows no prompt.
                if (pc.freezeplayer)
                {
                    break;
                }
                if (gamestate < 1)
                {
                    PromptText.text = "[E] enter Altar to Rain";
                }
                else if (gamestate == 1 && !altar2off)
                {
                    PromptText.text = "[E] put out candles";
                }
                break;
            case "Woods":
                PromptText.text = "[E] enter Woods";
                break;
            case "End":
                // Reaching the end zone stops the BounceScripts listed on the player controller,
                // freezes the player and starts FindAltar, whose end shows the enter prompt.
                foreach (BounceScript bs in pc.bs)
                {
                    bs.enabled = false;
                }
                pc.freezeplayer = true;
                cm.StartConversation("FindAltar");
                break;
            case "Machines":
                PromptText.text = "[E] look at machinery";
                break;
            case "WoodsEdge":
                // At gamestate 2 the strum plays on entry, and it does not restart while it is
                // still playing.
                if (gamestate == 2 && !strum.isPlaying)
                {
                    strum.Play();
                }
                break;
            default:
                break;
        }
    }

    public void LeaveTrigger()
    {
        PromptText.text = "";
        location = null;
    }

    void PutOutCandles(GameObject[] candles, GameObject lights)
    {
        PromptText.text = "";
        blowOutCandles.Play();
        foreach (GameObject g in candles)
        {
            // Turns off the first child of each candle, so every candle needs at least one child.
            g.transform.GetChild(0).gameObject.SetActive(false);
        }
        lights.SetActive(false);
        numLightsOut++;
        // Checked with ==, so only the fifth light out raises gamestate; a sixth would not.
        if (numLightsOut == 5)
        {
            AllLightsOff();
        }
    }

    void PutOutLights(GameObject signon, GameObject signoff, GameObject lights)
    {
        signon.SetActive(false);
        signoff.SetActive(true);
        lights.SetActive(false);
        numLightsOut++;
        if (numLightsOut == 5)
        {
            AllLightsOff();
        }
    }

    public void AllLightsOff()
    {
        Debug.Log("ALL OFF");
        // This raise is what lets the Woods trigger start the EnterWoods conversation, which needs
        // gamestate 2.
        gamestate++;
        forestGlow.SetActive(true);
    }

    public void EnterWoods()
    {
        MainCam.gameObject.SetActive(true);
        playerlight.SetActive(true);
        //update
        gamestate++;
        // gamestate goes from 2 to 3 here, then the player is moved onto the woods path at
        // parameter 9.93.
        pc.playerPath = woodspath;
        pc.Initialize();
        pc.currentt = 9.93f;
        // StepRight is called with the player unfrozen, and the freeze is restored afterwards for
        // the coming conversation.
        pc.freezeplayer = false;
        pc.StepRight();
        pc.freezeplayer = true;
        // The delay lets SolsticeConversationManager.EndConversation, which is still running,
        // finish and clear currentConv before WoodsConvo starts. Starting it at once would leave
        // currentConv null and skip WoodsConvo's own end handling.
        Invoke("StartWoodsConvo", .01f); // don't know why but we need this to make convo manager work
    }

    void StartWoodsConvo()
    {
        cm.StartConversation("WoodsConvo");
    }

    public void WalkinWoods()
    {
        // Delayed for the same reason as StartWoodsConvo, so the walk prompt and the unfreeze come
        // after the ending conversation's cleanup.
        Invoke("StartWoodsWalk", .01f);        
    }

    void StartWoodsWalk()
    {
        PromptText.text = "[D] [Right Arrow Key] walk";
        woods.Play();
        pc.freezeplayer = false;
    }

    public void LeaveMenu()
    {
        MenuCam.SetActive(false);
        MainCam.gameObject.SetActive(true);
        pc.freezeplayer = false;
        PromptText.text = "[A & D / Arrow Keys] move";
        // Starts AudioController.FadeOut on the menu music as a coroutine on this object.
        StartCoroutine(AudioController.FadeOut(looping, 5));
    }

    void ShowUSureScreen(string s)
    {
        usure = true;
        USureScreen.SetActive(true);
        // The confirm text is a Text component on the screen object itself.
        USureScreen.GetComponent<UnityEngine.UI.Text>().text = s;
    }

    void HideUSureScreen()
    {
        usure = false;
        // Clears both flags, so the quit confirmation is cancelled as well as the shop one.
        usurequit = false;
        USureScreen.SetActive(false);
    }
}
