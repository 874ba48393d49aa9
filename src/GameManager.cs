using UnityEngine;

/// <summary>
/// Holds no behaviour; the scripts here use SolsticeGameManager instead.
/// </summary>
public class GameManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
