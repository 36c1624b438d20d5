/*
 * Restores the saved graphics quality level at start and saves each new level that is chosen. It
 * also maps a UI slider onto the global audio volume and shows or hides its own settings panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{

    [SerializeField] private Slider soundSlider;
    // Start is called before the first frame update

    void Start()
    {
        RememberLastSettings();
    }

    private void RememberLastSettings()
    {
        // PlayerPrefs.GetInt returns 0 when the key is missing, so on a first run this applies and
        // stores quality level 0.
        SetQualitySettings(PlayerPrefs.GetInt("QualitySettings"));

    }


    public void SetQualitySettings(int gqValue)
    {
        PlayerPrefs.SetInt("QualitySettings", gqValue);
        // Passing false skips the expensive changes, such as anti-aliasing, when switching level.
        QualitySettings.SetQualityLevel(gqValue, false);
    }

    public void SoundVolume()
    {
        // AudioListener.volume is global, so this scales every sound in the game by the slider's
        // value.
        AudioListener.volume = soundSlider.value;
    }

    public void SettingsbuttonClicked()
    {
        this.gameObject.SetActive(true);
    }

    public void backButtonClicked()
    {
        this.gameObject.SetActive(false);
    }

}
