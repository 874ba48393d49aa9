using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the host's part, since scenes are not part of the project: builds in code the objects the
/// town's scene would hold, wires them as the scene would, and runs frames with the keys held.
/// </summary>
public class Town
{
    // Where the places stand, by point of each path.
    static readonly (string place, int point)[] townPlaces =
    {
        ("Light", 3), ("Rock", 2), ("Water", 1), ("A1", 0), ("A2", 9), ("WoodsEdge", 8), ("Woods", 7), ("Machines", 5)
    };

    public SolsticeGameManager manager;
    public SolsticeConversationManager conversations;
    public BetterPathPlayerController player;
    public Altar endAltar;
    public List<GameObject> cameras = new List<GameObject>();
    public string scene = "";
    public bool quit;

    public static Town Build()
    {
        Host.Clear();
        Time.deltaTime = 1 / 60f;
        Town town = new Town();
        SceneManager.sceneLoaded += (loaded, mode) => town.scene = loaded.name;
        Application.quitting += () => town.quit = true;

        // the GameManager is built inactive and wired before its Awake reads the script
        GameObject gameManager = new GameObject("GameManager");
        gameManager.SetActive(false);
        town.conversations = gameManager.AddComponent<SolsticeConversationManager>();
        town.manager = gameManager.AddComponent<SolsticeGameManager>();
        SolsticeGameManager gm = town.manager;
        town.conversations.manager = gm;
        town.conversations.FullScript = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "FullScript.txt")));
        town.conversations.DialogueText = Make("DialogueText", Make("DialogueBox", null, false)).AddComponent<Text>();
        town.conversations.myaudio = gameManager.AddComponent<AudioSource>();
        town.conversations.speechAudio = new AudioClip[] { new AudioClip(), new AudioClip() };
        gameManager.SetActive(true);

        gm.Menu = new GameObject[] { Make("Title", null) };
        gm.PromptText = Make("PromptText", null, false).AddComponent<Text>();
        gm.PromptText2 = Make("PromptText2", null, false).AddComponent<Text>();
        gm.UI = new GameObject[] { gm.PromptText.gameObject, gm.PromptText2.gameObject };
        gm.USureScreen = Make("USureScreen", null, false);
        gm.USureScreen.AddComponent<Text>();
        gm.fadeout = Make("Fadeout", null).AddComponent<Image>();
        gm.fadeout.color = new Color(0, 0, 0, 0);
        gm.candles1 = Candles();
        gm.candles2 = Candles();

        // paths are made before the player, so their points are counted at its Start
        BezierPath townPath = MakePath("TownPath", new Vector3(0, 0, 0));
        gm.woodspath = MakePath("WoodsPath", new Vector3(100, 0, 0));

        GameObject player = Make("Player", null);
        player.tag = "Player";
        // on the path where its Start puts t: 80% along curve 3 (0.896 of the way, as the curve eases)
        player.transform.position = townPath.PathPoints[3].transform.position + 0.896f * (townPath.PathPoints[4].transform.position - townPath.PathPoints[3].transform.position);
        player.AddComponent<Collider>();
        gm.pc = town.player = player.AddComponent<BetterPathPlayerController>();
        gm.pc.manager = gm;
        gm.pc.playerPath = townPath;
        for (int i = 0; i < 2; i++)
        {
            Make("Bounce" + i, player).AddComponent<BounceScript>().enabled = false;
        }

        foreach ((string place, int point) in townPlaces)
        {
            Area(place, townPath.PathPoints[point].transform.position);
        }
        Area("End", gm.woodspath.PathPoints[8].transform.position);

        // objects that only need to exist: one for each field the scene wires
        foreach (FieldInfo field in typeof(SolsticeGameManager).GetFields())
        {
            if (field.GetValue(gm) != null)
            {
                continue;
            }
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(gm, Make(field.Name, null));
            }
            else if (field.FieldType == typeof(AudioSource))
            {
                field.SetValue(gm, Make(field.Name, null).AddComponent<AudioSource>());
            }
            else if (field.FieldType == typeof(Camera))
            {
                field.SetValue(gm, Make(field.Name, null, false).AddComponent<Camera>());
                town.cameras.Add(((Camera)field.GetValue(gm)).gameObject);
            }
        }
        town.cameras.Add(gm.MenuCam);
        foreach (GameObject hidden in new GameObject[] { gm.hollyla, gm.cactus, gm.yuzu, gm.panelluses, gm.forestGlow, gm.Roots, gm.playerlight, gm.lightsignoff, gm.watersignoff, gm.rocksignoff })
        {
            hidden.SetActive(false);
        }

        gm.Alt1 = MakeAltar("AltarToSnow", gm.Altar1Cam);
        gm.Alt2 = MakeAltar("AltarToRain", gm.Altar2Cam);
        town.endAltar = MakeAltar("AbandonedAltar", gm.EndCam);
        town.endAltar.endAltar = true;

        // the first frame runs Start, the second draws the points' gizmos, which refresh the curves
        town.Wait(2);
        return town;
    }

    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        return go;
    }

    // each candle holds its flame as its first child
    static GameObject[] Candles()
    {
        GameObject[] candles = new GameObject[3];
        for (int i = 0; i < candles.Length; i++)
        {
            candles[i] = Make("Candle" + i, null);
            Make("Flame", candles[i]);
        }
        return candles;
    }

    // a closed path of ten points on a circle of radius 16
    static BezierPath MakePath(string name, Vector3 centre)
    {
        GameObject go = Make(name, null);
        go.transform.position = centre;
        BezierPath path = go.AddComponent<BezierPath>();
        for (int i = 0; i < 10; i++)
        {
            GameObject point = Make(name + "Point" + i, go);
            point.transform.localPosition = new Vector3(16 * MathF.Cos(i * MathF.PI / 5), 0, 16 * MathF.Sin(i * MathF.PI / 5));
            path.PathPoints.Add(point.AddComponent<PathPoint>());
        }
        return path;
    }

    static void Area(string trigger, Vector3 position)
    {
        GameObject go = Make(trigger + "Area", null);
        go.transform.position = position;
        go.transform.localScale = new Vector3(3, 3, 3);
        go.AddComponent<Collider>();
        go.AddComponent<TriggerScript>().trigger = trigger;
    }

    // a bottle tipped from 60 to 30 degrees pours; it stays inactive until its camera shows it
    static Altar MakeAltar(string name, Camera camera)
    {
        GameObject go = Make(name, null, false);
        Renderer renderer = go.AddComponent<Renderer>();
        Altar altar = go.AddComponent<Altar>();
        altar.bottle = go.transform;
        altar.bottle.localEulerAngles = new Vector3(0, 0, 60);
        altar.minRot = 30;
        altar.maxRot = 60;
        altar.liquid = Make("Liquid", go, false).transform;
        altar.liquid.gameObject.AddComponent<Renderer>();
        altar.liquid.localScale = new Vector3(1, 0, 1);
        altar.liquid.localPosition = new Vector3(0, 1, 0);
        altar.pourSpeed = 1;
        altar.maxScale = 0.5f;
        altar.liquidPlane = Make("LiquidPlane", go).transform;
        altar.planeScale = 1.02f;
        altar.maxHeight = 0.02f;
        altar.particles = Make("Particles", go, false).AddComponent<ParticleSystem>();
        altar.altarAudio = go.AddComponent<AudioSource>();
        AltarCam cam = camera.gameObject.AddComponent<AltarCam>();
        cam.altarBottle = go;
        cam.bottleRenderer = renderer;
        return altar;
    }

    // a key held for some frames, then let go for one
    public void Hold(KeyCode key, int frames)
    {
        for (int i = 0; i < frames && !quit; i++)
        {
            Host.Frame(key);
        }
        Wait(1);
    }

    public void Wait(int frames)
    {
        for (int i = 0; i < frames && !quit; i++)
        {
            Host.Frame();
        }
    }

    // what the screen shows
    public Dictionary<string, string> Screen()
    {
        SolsticeGameManager gm = manager;
        return new Dictionary<string, string>
        {
            { "camera", string.Join(", ", cameras.FindAll(c => c.activeSelf).ConvertAll(c => c.name)) },
            { "prompt", gm.PromptText.gameObject.activeInHierarchy ? gm.PromptText.text : "" },
            { "prompt2", gm.PromptText2.gameObject.activeInHierarchy ? gm.PromptText2.text : "" },
            { "dialogue", conversations.DialogueText.gameObject.activeInHierarchy ? conversations.DialogueText.text : "" },
            { "confirm", gm.USureScreen.activeSelf ? gm.USureScreen.GetComponent<Text>().text.Replace("\n", "") : "" },
            { "fade", gm.fadeout.color.a > 0 ? gm.fadeout.color.a.ToString("F2") : "" },
            { "scene", scene }
        };
    }
}
