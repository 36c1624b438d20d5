/*
 * Drives a partner picker: it shows one entry of the partners array at a time and persists the
 * choice in PlayerPrefs. Start restores the saved index without animation, then Next and Previous
 * step through the array with wraparound. Each step goes through SelectPartner, which starts the
 * UpdatePartnerUI coroutine to fade the name, age and image out, swap them, and fade them back in.
 * currentIndex is the shared state between these methods, and SelectIt writes it to PlayerPrefs
 * before handing control to the garage's environment panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PartnerSelection : MonoBehaviour
{

    public Partner[] partners;
    public Text partnerNameUI;
    public Text partnerAgeUI;
    public Image partnerImageUI;
    public Button nextBtn, prevBtn;
    public bool playFadeAnim;
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.HasKey(ConstantIdentifiers.Selected_Partner))
        {
            // A stored index that no longer fits the array is rejected by SelectPartner's range
            // check, leaving the UI as it was.
            int lastPartner = PlayerPrefs.GetInt(ConstantIdentifiers.Selected_Partner);
            SelectPartner(lastPartner, false);
        }
        else
            SelectPartner(0, false);
    }
    private int currentIndex;
    /// <summary>
    /// Ignores out-of-range indices, so callers can pass any int; only a valid index updates
    /// currentIndex and starts the UI coroutine.
    /// </summary>
    void SelectPartner(int index, bool playFadeAnim = true)
    {
        if (index >= 0 && index < partners.Length)
        {
            print("Seleting Partner # : " + index);
            currentIndex = index;
            StartCoroutine(UpdatePartnerUI(partners[currentIndex].spriteImage, partners[currentIndex].name, partners[currentIndex].age, playFadeAnim));
        }
    }

    IEnumerator UpdatePartnerUI(Sprite _sprite, string _name, int _age, bool playFadeAnim = true)
    {
        if (playFadeAnim)
        {
            partnerImageUI.DOFade(0f, 0.6f);
            partnerAgeUI.DOFade(0f, 0.6f);
            partnerNameUI.DOFade(0f, 0.6f);
            // Waits 0.7s, slightly longer than the 0.6s fades, so the contents are swapped only
            // once they are fully transparent.
            yield return new WaitForSeconds(0.7f);
        }
        partnerNameUI.text = _name;
        partnerAgeUI.text = _age.ToString();
        partnerImageUI.sprite = _sprite;
        if(playFadeAnim)
        {
            // Yields for a frame so the new text and sprite are in place before the fade-in tweens
            // start.
            yield return new WaitForSeconds(0);

            partnerImageUI.DOFade(1f,0.6f);
            partnerAgeUI.DOFade(1f, 0.6f);
            partnerNameUI.DOFade(1f, 0.6f);
        }
    }

    public void Next()
    {
        // Wraps around: with 3 partners, index 2 moves to 0 and any lower index moves up by one.
        if (currentIndex < partners.Length-1)
        {
            currentIndex++;
            SelectPartner(currentIndex, playFadeAnim);
        }
        else if (currentIndex == partners.Length - 1)
        {
            currentIndex = 0;
            SelectPartner(currentIndex, playFadeAnim);
        }
        
    }

    public void Previous()
    {
        // Mirrors Next: with 3 partners, index 0 wraps to 2.
        if (currentIndex > 0)
        {
            currentIndex--;
            SelectPartner(currentIndex, playFadeAnim);
        }    
        else if (currentIndex == 0)
        {
            currentIndex = partners.Length-1;
            SelectPartner(currentIndex, playFadeAnim);
        }
    }

    public void SelectIt()
    {
        PlayerPrefs.SetInt(ConstantIdentifiers.Selected_Partner, currentIndex);
        PlayerPrefs.Save();
        GarageController.Instance.ShowEnviromentSelPanel();
        
    }
}
