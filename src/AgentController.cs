using UnityEngine;

public class AgentController : MonoBehaviour
{
    public GameObject[] waypoints;
    int i;
    UnityEngine.AI.NavMeshAgent agent;
    // Start is called before the first frame update
    void Start()
    {
        agent = gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>();
        i = 0;
        // Only the first waypoint is targeted, so waypoints needs at least one entry.
        agent.destination = waypoints[i].transform.position;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
