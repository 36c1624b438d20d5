using UnityEngine;

public class Status : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnEnable()
    {
        // Logs the great-grandparent, so the object must sit at least three levels deep or this
        // throws.
        Debug.Log("Enabled" + gameObject.transform.parent.parent.parent);
    }

    public void OnDisable()
    {
        Debug.Log("Disabled" + gameObject.transform.parent.parent.parent);
    }
}
