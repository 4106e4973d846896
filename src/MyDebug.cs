/*
 * Wraps Unity's logging with a "MY DEBUG" prefix. The static switch that mutes all three methods
 * is on until this component wakes, then takes its showLog value.
 */
using UnityEngine;

public class MyDebug : MonoBehaviour
{
    public bool showLog = true;

    static bool log = true;

    public static void Log(object o)
    {
        if(log)
            Debug.Log("MY DEBUG: " + o);
    }

    public static void LogWarning(object o)
    {
        if(log)
            Debug.LogWarning("MY DEBUG: " + o);
    }

    public static void LogError(object o)
    {
        if(log)
            Debug.LogError("MY DEBUG: " + o);
    }

    void Awake()
    {
        log = showLog;
    }
}
