/*
 * Offers a timed checkpoint job from a trigger zone, with the shared accept button bound to
 * LevelStart only while the player is inside. LevelStart hides the other jobs, resets the player
 * car to the spawn point with zero velocity, enables its child at index 2 and the level, and turns
 * this trigger off. The countdown is held back until RemoveBlackOut runs one second later, so the
 * timer and its display start only once the screen is visible.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TimedCheckpointLevel : MonoBehaviour
{
    [SerializeField] private GameObject UI;
    [SerializeField] private Text title, description;
    [SerializeField] private Transform playerPosition;
    [SerializeField] private GameObject levelObject;
    [SerializeField] private GameObject blackout;
    [SerializeField] private Button acceptButton;
    [SerializeField] private Timer timer;
    [SerializeField] private GameObject time;
    [SerializeField] private GameObject[] otherJobs;
    private void Start()
    {

    }

    private void Update()
    {

    }


    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("PlayerCollider"))
        {
            // Added on each entry and cleared on exit or accept, so the shared accept button starts
            // only this job while the player is in this zone.
            acceptButton.onClick.AddListener(() => { LevelStart(); });
            title.text = "Timed CheckPoints";
            description.text = "Pass All the Checkpoints in the given time to get 30,000 BitCoins.";
            UI.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("PlayerCollider"))
        {
            acceptButton.onClick.RemoveAllListeners();
            UI.SetActive(false);
        }
    }

    public void LevelStart()
    {
        blackout.SetActive(true);

        for (int i = 0; i < otherJobs.Length; i++)
        {
            if (otherJobs[i] != null)
            {
                otherJobs[i].SetActive(false);
            }
        }
        GameObject car = GameObject.FindGameObjectWithTag("Player");
        // Clearing velocity before moving the car stops it from carrying its old speed into the
        // start point.
        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
        car.transform.position = playerPosition.position;
        car.transform.rotation = playerPosition.rotation;
        car.transform.GetChild(2).gameObject.SetActive(true);       //Activate The barier
        levelObject.SetActive(true);

        acceptButton.onClick.RemoveAllListeners();
        UI.SetActive(false);
        // With this trigger off, the job cannot be offered again while it runs.
        gameObject.SetActive(false);
        Invoke(nameof(RemoveBlackOut), 1f);
    }

    private void RemoveBlackOut()
    {
        blackout.SetActive(false);
        time.SetActive(true);   //Activate the Timer
        timer.StartTimer(9000f);
    }
}
