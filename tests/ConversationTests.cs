/*
 * Tests the conversation script format and ConversationManager playing it: parsing splits a script
 * into named segments of lines that are either linear or forks, and the manager shows one line at
 * a time in DialogueText as frames and keys arrive. In these scripts a backtick divides segments,
 * "Choice:target" lines make a fork, a final line names the next segment or End, and the split
 * examples name themselves with a leading ^X.
 */
using ConversationSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine runs one scene at a time, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ConversationTests
{
    // a GameManager object with a ConversationManager, wired before its Awake as a scene would
    static ConversationManager Manager(string script)
    {
        Host.Clear();
        GameObject go = new GameObject("GameManager");
        go.SetActive(false);
        ConversationManager cm = go.AddComponent<ConversationManager>();
        cm.FullScript = new TextAsset(script);
        cm.DialogueText = new GameObject("DialogueText").AddComponent<Text>();
        cm.DialogueText.transform.parent = new GameObject("DialogueBox").transform;
        cm.myaudio = go.AddComponent<AudioSource>();
        cm.speechAudio = new AudioClip[] { new AudioClip() };
        go.SetActive(true);
        return cm;
    }

    [Fact]
    public void ForkPlaysTheChosenSegment()
    {
        ConversationManager cm = Manager("^XPick\nYes:^A\nNo:^B`^A\nYou chose yes.\nEnd`^B\nYou chose no.\nEnd");
        cm.StartConversation("^XPick");
        // While a fork waits for a choice, no line is shown.
        Host.Frame();
        Assert.Equal("", cm.DialogueText.text);
        // Pressing B leads into segment ^B and its line.
        Host.Frame(KeyCode.B);
        Assert.Equal("You chose no.", cm.DialogueText.text);
    }

    [Fact]
    public void ParsesLinearConversationsByName()
    {
        // The trailing space on the name is trimmed, and a segment with no target line goes to
        // End.
        Conversation c = new Conversation("Greet \nHello.\nGoodbye.\n");
        Assert.Equal("Greet", c.name);
        Assert.False(c.splits);
        Assert.Equal("End", c.segments[0].next);
        Assert.Equal(new[] { "Hello.", "Goodbye." }, c.segments[0].dialogue.ConvertAll(l => l.text));
    }

    [Fact]
    public void ParsesSplitsAndForkChoices()
    {
        Conversation c = new Conversation("^XPick\nYes:^A\nNo:^B`^A\nYes then.\n^B`^B\nNo then.\nEnd");
        Assert.True(c.splits);
        Assert.Equal("^XPick", c.name);
        Assert.Equal(Segment.typeVar.fork, c.segments[0].type);
        // Each fork line splits at the colon into the choice text and the segment it leads to.
        Assert.Equal(("No", "^B"), (c.segments[0].choices[1].choice, c.segments[0].choices[1].next));
        // Segments are looked up by name; ^A is the second segment, at index 1.
        Assert.Equal(1, c.segmentDictionary["^A"]);
        Assert.Equal("^B", c.segments[1].next);
        Assert.Equal("Yes then.", c.segments[1].dialogue[0].text);
        // Segment ^B's closing End becomes its target.
        Assert.Equal("End", c.segments[2].next);
        // a split conversation opened by its plain name goes on to the segment its last line names
        Assert.Equal("^XPick", new Conversation("Pick\nChoose.\n^XPick`^XPick\nYes:^A\nNo:^B").segments[0].next);
    }

    [Fact]
    public void StarterStartsItsConversationOnceAfterLoad()
    {
        ConversationManager cm = Manager("Hi\nHello there.\nHow are you?\n");
        GameObject starter = new GameObject("Starter");
        starter.transform.position = new Vector3(10, 0, 0);
        starter.AddComponent<Collider>();
        starter.AddComponent<ConversationStarter>().ConversationName = "Hi";
        GameObject player = new GameObject("Player");
        player.tag = "Player";
        player.AddComponent<Collider>();
        // The starter sits 10 units from the player, yet two frames after setup its first line
        // shows with no contact.
        Host.Frame();
        Host.Frame();
        Assert.Equal("Hello there.", cm.DialogueText.text);
        // Space moves to the second line; walking the player onto the starter afterwards does not
        // begin the conversation again, so the second line is still shown.
        Host.Frame(KeyCode.Space);
        player.transform.position = new Vector3(10, 0, 0);
        Host.Frame();
        Host.Frame();
        Assert.Equal("How are you?", cm.DialogueText.text);
    }
}
