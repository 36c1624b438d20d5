/*
 * Chains checkpoints: each one hides itself when the player's collider enters and turns on the
 * next. The last one, with no next set, ends the job 0.8 s later with a 30000 coin reward, other
 * jobs enabled and the timer stopped.
 */
using UnityEngine;


public class CheckPointScript : MonoBehaviour {

	[SerializeField]
	GameObject nextChk;
	[SerializeField]
	GameObject blackOut;
	[SerializeField]
	GameObject coinsRewardUI;
	[SerializeField]
	GameObject time;
	[SerializeField]
	Timer timer;
	[SerializeField]
	GameObject[] otherJobs;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider other){
	
		if (other.gameObject.CompareTag ("PlayerCollider")) {
			
			gameObject.SetActive(false); 
			
			if(nextChk != null)		
			{
				nextChk.SetActive(true); 	
			}	
			else
			{	
				Invoke ("JobDone",0.8f);

			}
		}
	}
		
	void JobDone(){
        // A missing TotalCoins key reads as 0, so the first reward stores 30000.
        PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins") + 30000);
        blackOut.SetActive(false);

		for(int i = 0; i < otherJobs.Length; i++)
		{
			if(otherJobs [i] != null)
			{
				otherJobs[i].SetActive(true);
			}
		}

		coinsRewardUI.SetActive (true);
		GameplayManager.Instance.UpdateUI ();
		GameObject p = GameObject.FindGameObjectWithTag("Player");
		// Child index 2 of the Player object is hidden, so this depends on the Player's child
		// order.
		p.transform.GetChild(2).gameObject.SetActive(false);
		time.SetActive (false);		
		timer.StopTimer ();

		// The reward panel stays up for 2.5 s before RemoveUI hides it.
		Invoke ("RemoveUI",2.5f);

	}

	void RemoveUI()
	{
		coinsRewardUI.SetActive (false);
	}


}
