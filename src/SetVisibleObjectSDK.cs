/*
 * Shows the ad banner while this object is enabled and hides it when disabled.
 */
using UnityEngine;

public class SetVisibleObjectSDK : MonoBehaviour
{
    void OnEnable()
    {
        AdSDK.SetBannerVisible(true);
    }

    void OnDisable()
    {
        AdSDK.SetBannerVisible(false);
    }
}
