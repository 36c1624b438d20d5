using UnityEngine;

public class TyreSpin : MonoBehaviour
{


    public float x;
    public float y;
    public float z;
    public float speed = 50.0f;
    [HideInInspector]
    public float angle = 90.0f;

    // Use this for initialization
    void Start()
    {
        // A zero rotation leaves the starting orientation unchanged.
        transform.Rotate(Vector3.zero);
    }

    // Update is called once per frame
    void LateUpdate()
    {
        Vector3 local = new Vector3(x, y, z);
        // x, y, z are per-axis multipliers; x=1, speed=50 turns about 50 degrees per second around
        // local X.
        transform.Rotate(local * speed * Time.deltaTime);
    }
}
