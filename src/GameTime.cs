/*
 * Formats seconds as mm:ss, or as hh:mm:ss with hours, and shows elapsed time against timeStar.
 * Awake copies razdelitel into the static separator, so all formatting uses the value from the
 * last instance to wake.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTime : MonoBehaviour
{
    public Text text;
    static string razd = ":";
    public float timeStar;
    public string razdelitel;

    void Awake()
    {
        razd = razdelitel;
    }

    public static string FloatTimeToString(float time, bool withHours = false)
    {
        var h = Mathf.FloorToInt(time / 3600);
        var m = Mathf.FloorToInt(withHours ? (time - h * 3600) / 60 : time / 60);
        // With 3725 seconds, formatting with hours gives 01:02:05 and without hours gives 62:05.
        var s = Mathf.FloorToInt(time - (withHours ? h * 3600 + m * 60 : m * 60));

        var hours = withHours ? (h < 10 ? "0" : "") + h + razd : "";

        return hours + (m < 10 ? "0" : "") + m + razd + (s < 10 ? "0" : "") + s;
    }

    public void SetTime(float time)
    {
        text.text = FloatTimeToString(time) + " / " + FloatTimeToString(timeStar);
    }
}
