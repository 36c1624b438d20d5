/*
 * Runs a car-chase job from a trigger zone. A player entering shows an offer panel whose accept
 * button calls AnimationStart, and leaving hides the panel and unhooks the button. Accepting hides
 * the other jobs and resets the player car to a spawn point under a blackout. Timed Invoke calls
 * then hand off to StartAnim, which plays a slow-motion chase cutscene, and to LevelStart, which
 * restores the main camera and controls and starts the chase and its timer. The blackout, camera,
 * time scale and mobile controls are shared scene state that is toggled in that order.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StartCarChaseLevel : MonoBehaviour
{
    [SerializeField] private GameObject UI;
    [SerializeField] private Text title, description;
    [SerializeField] private Transform playerPosition;
    [SerializeField] private GameObject levelObject;

    [SerializeField] private GameObject ChaseAnim;
    [SerializeField] private GameObject intelligentCar;
    [SerializeField] private GameObject blackout;
    [SerializeField] private Button acceptButton;
    [SerializeField] private Timer timer;
    [SerializeField] private GameObject time;
    [SerializeField] private GameObject mobileControls;
    [SerializeField] private Text helpText;
    /// <summary>
    /// Job triggers that are switched off once this job is accepted; null entries are skipped.
    /// </summary>
    [SerializeField] private GameObject[] otherJobs;

    [SerializeField] private GameObject MainCamera;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("PlayerCollider"))
        {
            // Each entry adds a listener and each exit or accept removes them all, so clicks don't
            // pile up handlers across visits.
            acceptButton.onClick.AddListener(() => { AnimationStart(); });
            title.text = "Car Chase";
            description.text = "Chase the fast moving car before it causes any Damage.";
            UI.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("PlayerCollider"))
        {
            acceptButton.onClick.RemoveAllListeners();
            UI.SetActive(false);
        }
    }

    public void AnimationStart()
    {
        blackout.SetActive(true);
        levelObject.SetActive(true);
        // The controls stay off through the cutscene and come back in LevelStart.
        mobileControls.SetActive(false);

        for (int i = 0; i < otherJobs.Length; i++)
        {
            if (otherJobs[i] != null)
            {
                otherJobs[i].SetActive(false);
            }
        }

        GameObject car = GameObject.FindGameObjectWithTag("Player");
        // Velocity is zeroed so the car doesn't keep its old speed after it is moved to the spawn
        // point.
        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
        car.transform.position = playerPosition.position;
        car.transform.rotation = playerPosition.rotation;

        acceptButton.onClick.RemoveAllListeners();
        UI.SetActive(false);
        // This trigger turns off too, so the offer can't be reopened while the job runs.
        gameObject.SetActive(false);
        Invoke(nameof(StartAnim), 1f);
    }

    private void StartAnim()
    {
        Time.timeScale = 0.2f;
        MainCamera.SetActive(false);
        ChaseAnim.SetActive(true);
        // Invoke runs on scaled time, so at a time scale of 0.2 this 3-second delay lasts about 15
        // real seconds.
        Invoke(nameof(LevelStart), 3f);

        RemoveBlackOut();
    }

    private void RemoveBlackOut()
    {
        blackout.SetActive(false);
    }

    private void LevelStart()
    {
        // Normal speed is restored before the next Invoke, so the blackout below lifts after one
        // real second.
        Time.timeScale = 1;
        blackout.SetActive(true);
        ChaseAnim.SetActive(false);
        MainCamera.SetActive(true);
        GameObject car = GameObject.FindGameObjectWithTag("Player");
        car.transform.GetChild(2).gameObject.SetActive(true);       //Activate The barier
        intelligentCar.SetActive(true);
        mobileControls.SetActive(true);
        Invoke(nameof(RemoveBlackOut), 1f);
        time.SetActive(true);
        timer.StartTimer(12000f);     // 200 x 60

        helpText.text = "Chase and Stop the car before it causes any Damage.";
        helpText.transform.parent.gameObject.SetActive(true);
    }
}
