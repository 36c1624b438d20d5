/*
 * Keeps a static Instance set in Awake and copies the TotalCoins PlayerPref, 0 if unset, into the
 * coins text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayManager : MonoBehaviour
{
    public static GameplayManager Instance;

    [SerializeField] private Text coinsText;

    void Awake()
    {
        Instance = this;
    }

    public void UpdateUI()
    {
        coinsText.text = PlayerPrefs.GetInt("TotalCoins").ToString();
    }
}
