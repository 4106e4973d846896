using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks the time server at url when the hourly free coins are ready, and hands them out.
/// </summary>
public class TimeUpdater : MonoBehaviour
{
    public Button hourlyMoney;
    public GameObject popap;
    public string url;

    /// <summary>
    /// After wait seconds the server's time is read; the button turns on once the hour is over,
    /// else it asks again when it should be. On a network error the button stays off.
    /// </summary>
    public IEnumerator UpdateTime(int wait)
    {
        yield return new WaitForSeconds(wait);
        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            MyDebug.LogWarning("Время не получено: " + www.error);
            yield break;
        }

        PlayerInfo.Shop.UpdateDeltaTime(www.text);
        int lastSecond;
        if (PlayerInfo.Shop.GetTimeIfLess(out lastSecond))
        {
            hourlyMoney.interactable = true;
            hourlyMoney.targetGraphic.color = Color.white;
        }
        else
        {
            yield return StartCoroutine(UpdateTime(lastSecond));
        }
    }

    /// <summary>
    /// The hourly button's handler: takes the coins and waits for the next hour.
    /// </summary>
    public void TakeMoney()
    {
        int lastSecond;
        if (!PlayerInfo.Shop.GetTimeIfLess(out lastSecond))
        {
            return;
        }

        SoomlaManager.AddFreeMoney(PlayerInfo.Shop.FREE_HOUR);
        PlayerInfo.Shop.SaveLastTime();
        hourlyMoney.interactable = false;
        hourlyMoney.targetGraphic.color = Color.white * 0.8f;
        StartCoroutine(UpdateTime(0));
    }
}
