/*
 * Forwards a key string from a UI button to AdSDK.SendEvent.
 */
using UnityEngine;

public class GA_TrackButtonUI : MonoBehaviour
{
    public void Track(string key)
    {
        AdSDK.SendEvent(key);
    }
}
