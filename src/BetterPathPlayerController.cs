/*
 * Lets the player walk back and forth along a looping BezierPath with A/D or the arrow keys: left
 * steps currentt up, right steps it down, and Move wraps the value into the path's range before
 * placing and turning the object. Pressing a direction flips the object's x scale to face that way
 * and enables the child BounceScripts, and releasing the key disables them again. Left movement is
 * blocked while manager.gamestate is 3, and freezeplayer stops all input.
 */
using UnityEngine;

public class BetterPathPlayerController : MonoBehaviour {
    public bool freezeplayer;
    public SolsticeGameManager manager;
    public BezierPath playerPath;
    public float stepSize = .01f;

    public float currentt;
    Vector3 leftScale;
    Vector3 rightScale;
    public BounceScript[] bs;

    private Vector3 lastPos;
    private Vector3 currentPos;
    private Vector3 pathDirection;
    private Vector3 lastDirection;
    private int numPathPoints;
    private bool smallen;
    private bool biggen;

    void Start () {
        
        // The object is not placed at this parameter until the first Move; until then it stays
        // where it sits in the scene.
        currentt = 3.8f;
        rightScale = gameObject.transform.localScale;
        leftScale = new Vector3(-gameObject.transform.localScale.x, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
        bs = GetComponentsInChildren<BounceScript>();
        // The index starts at 1, so only the first BounceScript found keeps its object active.
        for (int i = 1; i < bs.Length; i ++)
        {
            bs[i].gameObject.SetActive(false);
        }
        if (playerPath == null) {
            Debug.LogError ("Drag a BezierPath into the inspector. player controller");
        }
        Initialize();

    }


    /// <summary>
    /// numPathPoints is cached here and used by Move for wrapping, so call this again if the path's
    /// point count changes. Setting lastPos to the current position makes the first Move's
    /// direction start from this spot.
    /// </summary>
    public void Initialize() {
        numPathPoints = playerPath.numPoints;
        currentPos = transform.position;
        lastPos = currentPos;
        pathDirection = new Vector3(0, 0, 0);
    }
    void Update (){
        if (freezeplayer == true)
        {
            return;
        }
        if ((Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow)) && manager.gamestate != 3)
        {
            gameObject.transform.localScale = leftScale;
            foreach(BounceScript b in bs)
            {
                float ra = Random.Range(0, 100) / 100;
                b.gameObject.transform.position = new Vector3(b.gameObject.transform.position.x, b.gameObject.transform.position.y + ra, b.gameObject.transform.position.z);
                b.enabled = true;
            }
        }
        if(Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
        {
            foreach(BounceScript b in bs)
            {
                float ra = Random.Range(0, 100) / 100;
                b.gameObject.transform.position = new Vector3(b.gameObject.transform.position.x, b.gameObject.transform.position.y + ra, b.gameObject.transform.position.z);
                b.enabled = true;
            }
            gameObject.transform.localScale = rightScale;
        }
        if((Input.GetKey (KeyCode.A) || Input.GetKey (KeyCode.LeftArrow)) && manager.gamestate != 3) {
            Move(1);
        }
        if(Input.GetKey (KeyCode.D) || Input.GetKey (KeyCode.RightArrow)) {
            Move(-1);
        }
        if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.LeftArrow))
        {
            foreach (BounceScript b in bs)
            {
                b.enabled = false;
            }
        }
        if (Input.GetKeyUp(KeyCode.D) || Input.GetKeyUp(KeyCode.RightArrow))
        {
            foreach (BounceScript b in bs)
            {
                b.enabled = false;
            }
        }
    }
    public void StepRight()
    {
        gameObject.transform.localScale = rightScale;
        Move(-1);
    }

    private void Move(int numSteps) {
        // With 5 points and stepSize 0.01, a currentt of 0.005 stepping right becomes -0.005, and
        // the loop lifts it to 4.995, near the end of the last curve, which joins back to the
        // first point.
        currentt += numSteps * stepSize;
        while (currentt < 0) {
            currentt += numPathPoints;
        }
        while(currentt >= numPathPoints) {
            currentt -= numPathPoints;
        }
        Vector3[] pos_and_vel = playerPath.GetPositionAndVelocityOnPath (currentt);
        transform.position = pos_and_vel [0];
        lastDirection = pathDirection;
        lastPos = currentPos;
        currentPos = transform.position;
        pathDirection = (currentPos - lastPos).normalized;
        if (pathDirection.magnitude > 0.00001) {
            Quaternion toRotation = Quaternion.LookRotation(pathDirection);
            transform.rotation = toRotation;
        }
    }

}
