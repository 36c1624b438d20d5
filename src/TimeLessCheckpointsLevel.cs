/*
 * Offers a checkpoint job with no timer from a trigger zone: entering shows the panel and binds
 * the accept button to LevelStart, and leaving hides the panel and unbinds the button. LevelStart
 * switches off the other jobs, places the stopped player car at the spawn point, and enables both
 * its child at index 2 and the level. It then hides the panel and this trigger, and the blackout
 * lifts one second later. Unlike TimedCheckpointLevel, RemoveBlackOut here starts no countdown.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TimeLessCheckpointsLevel : MonoBehaviour
{
    [SerializeField] private GameObject UI;
    [SerializeField] private Text title, description;
    [SerializeField] private Transform playerPosition;
    [SerializeField] private GameObject levelObject;
    [SerializeField] private GameObject blackout;
    [SerializeField] private Button acceptButton;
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
            acceptButton.onClick.AddListener(() => { LevelStart(); });
            title.text = "Timed CheckPoints";
            description.text = "Pass All the Checkpoints to get 30,000 BitCoins.";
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
        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
        car.transform.position = playerPosition.position;
        car.transform.rotation = playerPosition.rotation;
        // GetChild(2) depends on the car's child order, so reordering its children changes which
        // object is switched on.
        car.transform.GetChild(2).gameObject.SetActive(true);       //Activate The barier
        levelObject.SetActive(true);

        acceptButton.onClick.RemoveAllListeners();
        UI.SetActive(false);
        gameObject.SetActive(false);
        Invoke(nameof(RemoveBlackOut), 1f);
    }

    private void RemoveBlackOut()
    {
        blackout.SetActive(false);
    }
}
