/*
 * Turns on this object's Camera at start, and its Animator one second later. It does each only
 * when the Canvas on the object named RCCCanvas renders to a display other than display 0.
 */
using UnityEngine;

public class RollingCamera : MonoBehaviour
{


    public float speed = 2f;

    // Use this for initialization
    void Start()
    {
        if (GameObject.Find("RCCCanvas").GetComponent<Canvas>().targetDisplay != 0)
        {
            GetComponent<Camera>().enabled = true;
        }
        // The string passed to Invoke must match the method name exactly, or nothing runs.
        Invoke("EnableAnimator", 1f);
    }

    // Update is called once per frame
    void Update()
    {


    }

    void EnableAnimator()
    {
        if (GameObject.Find("RCCCanvas").GetComponent<Canvas>().targetDisplay != 0)
        {
            GetComponent<Animator>().enabled = true;
        }

    }
}
