using UnityEngine;

/// <summary>
/// Passes the player's trigger entry to the game manager under this trigger's name.
/// </summary>
public class TriggerScript : MonoBehaviour
{
    SolsticeGameManager manager;
    public string trigger;

    // Start is called before the first frame update
    void Start()
    {
        manager = GameObject.Find("GameManager").GetComponent<SolsticeGameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // send the manager an action if a player enters
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            manager.TriggerHit(trigger);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            manager.LeaveTrigger();
        }
    }
}
