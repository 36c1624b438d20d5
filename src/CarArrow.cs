using UnityEngine;

public class CarArrow : MonoBehaviour {

    GameObject target;

	// Use this for initialization
	void Start () {
        target = GameObject.FindGameObjectWithTag("CarArrowTarget");
	}
	
	// Update is called once per frame
	void Update () {

        if (target != null)
        {
            gameObject.transform.LookAt(target.transform.position);
        }
        // Looked up again every frame, so the arrow switches to whichever tagged object is active
        // now, or holds still when none is.
        target = GameObject.FindGameObjectWithTag("CarArrowTarget");
	}
}
