/*
 * Loads every conversation from one text asset split on '~', then plays one at a time as a chain
 * of segments. Branch segments show lines one key press at a time, fork segments wait for an A or
 * B choice, and each segment names the next one or "End". StartConversation sets currentConv and
 * currentSeg, then the coroutines and ExecuteNext move currentSeg along until EndConversation,
 * which subclasses extend. Update only records key presses into flags that the coroutines poll.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ConversationSystem;

public class ConversationManager : MonoBehaviour
{
    Dictionary<string, Sprite[]> speakerDictionary;
    Dictionary<string, Conversation> convoDictionary;
    public Sprite[] charNames;
    public Text DialogueText;
    private AudioSource A1;
    private AudioSource A2;
    protected Conversation currentConv;
    Segment currentSeg;

    /// <summary>
    /// Static, so one pending Space or Return press is shared by every instance of this class and
    /// its subclasses.
    /// </summary>
    static bool keyPressed;
    bool waitingForChoice;
    bool chooseA;
    bool chooseB;

    public AudioSource myaudio; // speech source
    public AudioClip[] speechAudio; // list of speech sounds

    public TextAsset FullScript;

    void OnEnable()
    {
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
    }

    // Start is called before the first frame update
    void Awake()
    {
        keyPressed = false;
            
        convoDictionary = new Dictionary<string, Conversation>();
        // Built in Awake so the conversations exist before any Start method calls
        // StartConversation.
        ProcessTextFile(FullScript);
        speakerDictionary = new Dictionary<string, Sprite[]>();
    }

    void Update()
    {
        if (Input.GetKeyDown("space") || Input.GetKeyDown("return"))
        {
            keyPressed = true;
        }

        if (waitingForChoice)
        {
            if (Input.GetKeyDown("a"))
            {
                chooseA = true;
                waitingForChoice = false;
            }
            if (Input.GetKeyDown("b"))
            {
                chooseB = true;
                waitingForChoice = false;
            }
        }
    }

    public void ProcessTextFile(TextAsset script) //takes in the full script, then splits it up into a dictionary, where each item in dict is one conversation
    {
        string str = FullScript.ToString();
        string[] allConversations = str.Split(new char[1]{'~'});
        foreach (string seg in allConversations)
        {
            Conversation c = new Conversation(seg);
            // Dictionary.Add throws on a repeated conversation name, so every name in the script
            // must be unique.
            convoDictionary.Add(c.name, c);
        }
    }

    public virtual void StartConversation(string ConversationName)
    {
        // An unknown name throws KeyNotFoundException here, before the dialogue panel is shown.
        currentConv = convoDictionary[ConversationName];
        currentSeg = currentConv.segments[0];
        // The panel is the parent of the dialogue text, so the text must stay a direct child of
        // it.
        DialogueText.gameObject.transform.parent.gameObject.SetActive(true);
        ClearSprites();
        ExecuteSegment();
    }

    private void ExecuteSegment()
    {
        if (currentSeg.type == Segment.typeVar.branch)
        {
            StartCoroutine(ProcessBranch(currentSeg.dialogue));
        }
        else if (currentSeg.type == Segment.typeVar.fork)
        {
            StartCoroutine(ProcessFork(currentSeg.choices));
        }
    }

    public IEnumerator ProcessBranch(List<SpeechLine> dialogue) //displays dialogue
    {

        int lineNum = 0;

        // Starts true so the first line appears at once. Each later Space or Return press shows
        // one more line, and the press after the last line moves on. An empty dialogue list goes
        // straight to ExecuteNext.
        keyPressed = true;
        while (true)
        {
            if (keyPressed)
            {
                if (lineNum < dialogue.Count)
                {
                    DisplayLine(dialogue[lineNum]);
                    lineNum++;
                    keyPressed = false;
                }
                else
                {
                    ExecuteNext(); //this will end segment
                    yield break;
                }
            }
            yield return null;
        }
    }

    public void DisplayLine(SpeechLine sl)
    {
        Color colorOn = new Color(1, 1, 1, 1);
        Color colorGrey = new Color(1, 1, 1, 0);
        int groupSpeakerIsIn = 0;
        DialogueText.text = sl.text;

        //audio
        int i = Random.Range(0, speechAudio.Length);
        // Random.Range with ints excludes the upper bound, so the index is always valid, but
        // speechAudio must not be empty.
        myaudio.clip = speechAudio[i];
        myaudio.Play();
        // Only lines built with an audio filename load a voice clip, through Resources.Load by its
        // path under a Resources folder.
        if (sl.audiofilename != null)
        {
            if (groupSpeakerIsIn == 2)
            {
                A2.clip = Resources.Load<AudioClip>(sl.audiofilename);
                A2.Play();
            }
            else
            {
                A1.clip = Resources.Load<AudioClip>(sl.audiofilename);
                A1.Play();
            }
        }
    }

    public IEnumerator ProcessFork(Choice[] choices) //sets up choices to choose for next segment
    {
        chooseA = false;
        chooseB = false;
        waitingForChoice = true;
        while (waitingForChoice)
        {
            yield return null;
        }
        // The chosen target is written into currentSeg.next, so the segment keeps that target
        // afterwards. Choosing B needs at least two choices.
        if (chooseA)
        {
            currentSeg.next = choices[0].next;
        }
        else if (chooseB)
        {
            currentSeg.next = choices[1].next;
        }
        ExecuteNext();
    }

    private void ExecuteNext()
    {
        // "End" finishes the conversation. Any other value is looked up in segmentDictionary to
        // get its index in segments.
        if (currentSeg.next.Equals("End"))
        {
            EndConversation();
        }
        else
        {
            int i = currentConv.segmentDictionary[currentSeg.next];
            currentSeg = currentConv.segments[i];
            ExecuteSegment();
        }
    }

    public virtual void EndConversation()
    {
        ClearSprites();
    }

    private void ClearSprites()
    {

    }
}
