/*
 * On start, shows or hides the ad banner according to show.
 */
using UnityEngine;

public class ShowBanners : MonoBehaviour
{
    public bool show = false;

    void Start()
    {
        AdSDK.SetBannerVisible(show);
    }
}
