/*
 * Handles the two answers of a rate prompt: each hides the prompt, shows win and sends an
 * analytics event.
 */
using UnityEngine;

public class RateUsManager : MonoBehaviour
{
    public GameObject win = null;
    public GameObject rateUs = null;

    public void ToRate()
    {
        // Opens the store page for this app's bundle identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
        win.SetActive(true);
        rateUs.SetActive(false);
        // Stores 4 before the event is built, so the yes event always ends in _4.
        PlayerPrefs.SetInt("rateUsCalled", 4);
        AdSDK.SendEvent("RATEUS_BUTTON_YES_" + PlayerPrefs.GetInt("rateUsCalled"));
    }

    public void Later()
    {
        win.SetActive(true);
        rateUs.SetActive(false);
        // The no event carries the stored count unchanged.
        AdSDK.SendEvent("RATEUS_BUTTON_NO_" + PlayerPrefs.GetInt("rateUsCalled"));
    }
}
