using UnityEngine;

public class GA_TrackButtonUI : MonoBehaviour
{

    public GA_TrackButtonUI()
    {

    }

    /// <summary>
    /// Sends key as an analytics event name.
    /// </summary>
    public void Track(string key)
    {
        AdSDK.SendEvent(key);
    }
}
