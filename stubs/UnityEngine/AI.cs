// A plain stand-in for the Unity engine's navigation, which can't be had here: an agent keeps where
// it is sent and does not walk.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
    }
}
