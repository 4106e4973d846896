// A plain stand-in of the ad and analytics SDK, not the SDK: there is no ad network here, so the
// fullscreen and video states stay not ready and nothing is shown; events are printed.
using System;

public static class AdSDK
{
    public enum State
    {
        NotReady,
        Ready,
    }

    // Only a test's own code sets these.
    public static State stateFullScreen = State.NotReady;
    public static State stateVideo = State.NotReady;
    public static bool forDouble;
    public static bool bannerVisible { get; private set; }

    public static void SendEvent(string name)
    {
        Console.WriteLine("Event: " + name);
    }

    public static void SetBannerVisible(bool visible)
    {
        bannerVisible = visible;
    }

    public static void PreloadFullscreen()
    {
    }

    public static void ShowFullscreenIfReady()
    {
    }

    public static void ShowVideo()
    {
    }
}
