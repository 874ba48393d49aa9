/*
 * Holds the two speaker-name images and the dialogue text of a box.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogueBox : MonoBehaviour
{
    public Image speakerName1;
    public Image speakerName2;
    public Text displayText;
}
