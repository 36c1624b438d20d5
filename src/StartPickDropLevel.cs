/*
 * Offers a pick-up-and-drop job from a trigger zone. Entering shows the panel and points the
 * shared accept button at LevelStart, and leaving hides the panel and clears the button.
 * LevelStart turns off the other jobs and this trigger and enables the level under a blackout. One
 * second later, RemoveBlackOut lifts the blackout and shows a hint telling the player where to go.
 */
using UnityEngine;
using UnityEngine.UI;
public class StartPickDropLevel : MonoBehaviour
{
    [SerializeField] private GameObject pickDropUI;
    [SerializeField] private Text title, description;
    [SerializeField] private Transform playerPosition;
    [SerializeField] private GameObject levelObject;
    [SerializeField] private GameObject blackout;
    [SerializeField] private Button acceptButton;

    [SerializeField] private GameObject[] otherJobs;

    [SerializeField] private Text helpText;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("PlayerCollider"))
        {
            acceptButton.onClick.AddListener(() => { LevelStart(); });
            title.text = "Pick N Drop";
            description.text = "Pick Up The passenger from point shown in map and drop to the destination position.";
            pickDropUI.SetActive(true);

        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("PlayerCollider"))
        {
            acceptButton.onClick.RemoveAllListeners();
            pickDropUI.SetActive(false);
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

        levelObject.SetActive(true);

        acceptButton.onClick.RemoveAllListeners();
        pickDropUI.SetActive(false);
        gameObject.SetActive(false);
        Invoke(nameof(RemoveBlackOut), 1f);
    }

    private void RemoveBlackOut()
    {
        blackout.SetActive(false);

        helpText.text = "Go to The Pickup Point Shown in the Map";
        // Showing the parent makes the hint panel visible along with its text.
        helpText.transform.parent.gameObject.SetActive(true);
    }
}
