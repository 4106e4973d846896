/*
 * On start, disables and dims the hourly reward button, then runs the time updater's refresh.
 * FreePopap opens the reward popup when the network can be reached. Otherwise it shows an error
 * popup with localized title and description.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingTimeForMoney : MonoBehaviour
{
    public TimeUpdater timeUpdater;
    public GameObject failedObject;
    public LangItem title;
    public LangItem descr;

    void OnDestroy()
    {
        failedObject = null;
        timeUpdater = null;
        title = descr = null;
    }

    IEnumerator Start()
    {
        timeUpdater.hourlyMoney.interactable = false;
        timeUpdater.hourlyMoney.targetGraphic.color = Color.white*0.8f;
        yield return StartCoroutine(timeUpdater.UpdateTime(0));
    }

    public void FreePopap()
    {
        if(Application.internetReachability != NetworkReachability.NotReachable)
            timeUpdater.popap.SetActive(true);
        else
        {
            title.SetText(WhatText.Error);
            descr.SetText(WhatText.InternetAccessError);

            failedObject.SetActive(true);
        }
    }
}
