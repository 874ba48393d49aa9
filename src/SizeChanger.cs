/*
 * Pulses the object's x and z scale between bottomScale and topScale by speed each frame. It
 * starts in a random direction so that several copies drift out of step.
 */
using UnityEngine;

public class SizeChanger : MonoBehaviour
{
    public float bottomScale;
    public float topScale;
    bool increasing;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        if(speed == 0)
        {
            speed = .0015f;
        }
        if (Random.Range(0f, 1f) > .5f)
        {
            increasing = true;
        }
        else
        {
            increasing = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        //increase size
        if (this.gameObject.transform.localScale.x >= topScale)
        {
            increasing = false;
        }
        else if (this.gameObject.transform.localScale.x <= bottomScale)
        {
            increasing = true;
        }

        // Steps are per frame, not per second: at the default .0015, going from 1.0 to 1.3 takes
        // 200 frames.
        if (increasing == true)
        {
            this.gameObject.transform.localScale += new Vector3(speed, 0, speed);
        }
        else
        {
            this.gameObject.transform.localScale -= new Vector3(speed, 0, speed);
        }
        
    }
}
