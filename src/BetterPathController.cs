/*
 * Moves its object along a BezierPath by growing t by speed per second; GetPositionOnPath clamps
 * t, so motion stops at the last path point. Each frame it also turns the object toward the way it
 * moved over the previous frame.
 */
using UnityEngine;

internal class BetterPathController : MonoBehaviour {

    public float speed = 1f;

	public BezierPath path;

    private float t;
    private Vector3 lastPos;
    private Vector3 currentPos;
    private Vector3 pathDirection;
    private Vector3 lastDirection;

    // Use this for initialization
    void Start () {
        currentPos = transform.position;
        pathDirection = new Vector3(0, 0, 0);
        if (path == null) {
            Debug.LogError("Drag a BezierPath into the inspector.");
        }
        
	}
	
	// Update is called once per frame
	void Update () {
        lastDirection = pathDirection;
        lastPos = currentPos;
        currentPos = transform.position;
        pathDirection = (currentPos - lastPos).normalized;
        // Rotation is skipped while standing still, as a zero direction has nothing to face.
        if (pathDirection.magnitude > 0.00001) {
            Quaternion toRotation = Quaternion.LookRotation(pathDirection);
            transform.rotation = toRotation;
        }
        
        t += speed * Time.deltaTime;
		transform.position = path.GetPositionOnPath (t);
	}
}
