/*
 * Builds one LocationWindow per entry in Locations.list and sets its state from the saved
 * progress. LoadStars first stores each location's total stars, which the window setter displays.
 * Choosing a window calls LoadLocation, which records the selection for the Levels scene and
 * starts loading it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class LocationLoader : MonoBehaviour
{
    public static float time = 0;
    public GameObject prefabLocation = null;
    public GameObject locationsGameObject = null;
    public AlphaCloser shadow = null;

    void LoadStars()
    {
        foreach (Location lcn in Locations.list)
        {
            // Sums stars over levels 0 to countMax - 1. A location with countMax 0 gets 0.
            int num = 0;
            for (int k = 0; k < lcn.countMax; k++)
            {
                num += PlayerInfo.StarCount(lcn, k);
            }

            lcn.countStars = num;
        }
    }

    void Awake()
    {
        LoadStars();

        for (int i = 0; i < Locations.list.Length; i++)
        {
            Location lct = Locations.list[i];

            RectTransform rect = Instantiate(prefabLocation).GetComponent<RectTransform>();
            rect.SetParent(GetComponent<RectTransform>());
            rect.localScale = Vector3.one;

            LocationWindow window = rect.GetComponent<LocationWindow>();
            window.location = lct;

            // A location with no levels is shown as coming soon. Its first highlighted graphic is
            // hidden, the second shows the text, and the logo is not clickable.
            if (lct.countMax == 0)
            {
                Graphic g = window.hideColorObjects[0];
                g.gameObject.SetActive(false);
                g = window.hideColorObjects[1];
                g.GetComponent<Text>().text = Texts.GetText(WhatText.ComingSoon);
                window.logo.GetComponent<Button>().interactable = false;
            }
            else if (i > 0 && PlayerInfo.AlreadyFinishedLevelsInLocation(Locations.list[i - 1]) < Locations.list[i - 1].countMax)
            {
                foreach (Graphic g in window.hideColorObjects)
                {
                    g.color = new Color(100f / 255f, 100f / 255f, 100f / 255f);
                }

                window.logo.GetComponent<Button>().interactable = false;
            }
            else
            {
                window.block.SetActive(false);
            }
        }
    }

    void Start()
    {
        // Starts the location strip scrolled to its left end.
        transform.parent.parent.GetComponent<ScrollRect>().horizontalNormalizedPosition = 0;
    }

    public void LoadLocation(Location location)
    {
        Location.choosed = location;
        Loading.SetActive(true);
        // The loading overlay is shown before the async scene load; the Levels screen hides it
        // when it is ready.
        Application.LoadLevelAsync("Levels");
    }

    IEnumerator LoadLevel(string name)
    {
        time = Time.time;
        AsyncOperation async = Application.LoadLevelAsync(name);
        yield return async;
    }

    public void TurnOnDelay()
    {
        shadow.block.SetActive(false);
    }
}
