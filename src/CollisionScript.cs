/*
 * When the player's collider hits this object, it stops following its spline, falls under physics
 * and shows smoke. Timed Invoke calls then run in turn: blackout and timer stop after 1 s, the
 * reward panel 1 s later, and 2 s after that other jobs are enabled and the parent is destroyed.
 */
using UnityEngine;

public class CollisionScript : MonoBehaviour {

	[SerializeField]
	GameObject Smoke;
	[SerializeField]
	GameObject rewardUI;
	[SerializeField]
	GameObject time;
	[SerializeField]
	Timer timer;
	[SerializeField]
	GameObject blackout;
	[SerializeField]
	GameObject[] otherJobs;

	// Use this for initialization
	void Start () {
	
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision collision) {
		
		if (collision.collider.CompareTag("PlayerCollider"))
		{
			GetComponent<SWS.splineMove>().Stop();
			gameObject.AddComponent<Rigidbody>();
			// The 900 mass gives the stopped object weight so the player's car does not knock it
			// about lightly.
			GetComponent<Rigidbody>().mass = 900;
			Smoke.SetActive(true);
            Invoke ("JobDone",1);

		}
	}

	void JobDone()
	{
		blackout.SetActive (true);

		GameObject p = GameObject.FindGameObjectWithTag("Player");
		p.transform.GetChild(2).gameObject.SetActive(false);
		timer.StopTimer ();
		time.SetActive (false);
		// Invoke looks methods up by name, so these strings must match the lowercase method names
		// exactly or the chain stops here.
		Invoke ("removeBlackout",1f);
	}

	void removeBlackout()
	{
		blackout.SetActive (false);
		rewardUI.SetActive (true);
		Invoke ("removeUI",2f);
	}


	void removeUI()
	{
		rewardUI.SetActive (false);
		for(int i = 0; i < otherJobs.Length; i++)
		{
			if(otherJobs [i] != null)
			{
				otherJobs[i].SetActive(true);
			}
		}
		// Destroying the parent also removes this object, ending the sequence.
		Destroy (transform.parent.gameObject);
	}
}
