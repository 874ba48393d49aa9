using UnityEngine;

/// <summary>
/// Moves this object up and down around its start height by amtChange per frame, turning at plus or
/// minus changeCap from the start.
/// </summary>
public class BounceScript : MonoBehaviour {
    float amtUp;//here is where we will remember the bounce offset
    bool increasing;//this decides which way we are going.
    public float amtChange;//Changes the speed of the bounce up and down
    public float changeCap;//Changes the max height of the bounce
    float x;
    float y;
    float z;

    void Start()
    {
        // Zero in the inspector means unset, so defaults apply; with the defaults the object
        // travels 10 frames from centre to each limit.
        if (amtChange == 0)
        {
            amtChange = .002f;
        }
        if (changeCap == 0)
        {
            changeCap = .02f;
        }
        amtUp = 0;//make sure everything is set properly at the gamestart
        increasing = true;
    }

    void Update()
    {
        wiggle();
    }

    void wiggle()
    {
        if (amtUp < changeCap && increasing)//We are below the upper limit and in the process of going up.
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + amtChange, transform.position.z);//move them up a tad
            amtUp += amtChange;//change our recorded offset to reflect the change.
            return;//because we don't want to check to see if we should go down, just to make sure we can't bang back and forth really fast.
        }
        if (amtUp > -changeCap && !increasing)//Same process as up, but instead, we are going down until we hit our limit in the other direction.
        {
            transform.position = new Vector3(transform.position.x, transform.position.y - amtChange, transform.position.z);
            amtUp -= amtChange;
            return;
        }
        // Reached once the running offset has met or passed a limit; the step is taken in the new
        // direction at once so no frame is spent still.
        if (amtUp >= changeCap)//if we reached the upper limit, start going down
        {
            increasing = false;//switch direction
            transform.position = new Vector3(transform.position.x, transform.position.y - amtChange, transform.position.z);
            amtUp -= amtChange;
            return;
        }
        if (amtUp <= -changeCap)//ditto for the lower limit
        {
            increasing = true;
            transform.position = new Vector3(transform.position.x, transform.position.y + amtChange, transform.position.z);
            amtUp += amtChange;
        }
    }
}
