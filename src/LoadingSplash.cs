/*
 * One second after start, shows the loading indicator and loads SplashScene asynchronously.
 */
using UnityEngine;
using System.Collections;

public class LoadingSplash : MonoBehaviour
{
    IEnumerator Start()
    {
        yield return new WaitForSeconds(1);
        Loading.SetActive(true);
        AsyncOperation async = Application.LoadLevelAsync("SplashScene");
        yield return async;
    }
}
