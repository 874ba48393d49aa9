/*
 * Starts its named conversation on the GameManager's ConversationManager 0.01 seconds after Start.
 * A Player entering the trigger calls the same method only while started is still false.
 */
using UnityEngine;

public class ConversationStarter : MonoBehaviour
{
    public string ConversationName;
    ConversationManager cm;
    bool started;

    void Start()
    {
        cm = GameObject.Find("GameManager").GetComponent<ConversationManager>();

        Invoke("CallStart", .01f);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (!started)
            {
                CallStart();
            }
        }
    }

    void CallStart()
    {
        
        cm.StartConversation(ConversationName);
        started = true;
    }
}
