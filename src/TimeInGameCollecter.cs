/*
 * Survives scene changes and counts time from the first loaded scene on. It adds that time to the
 * player's total at each scene load and at quit. time is static, so it is shared by all instances.
 */
using UnityEngine;

public class TimeInGameCollecter : MonoBehaviour
{
    static float time = 0;
    bool flag = false;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public static void ResetTime()
    {
        time = 0;
    }

    public static void UpdateTime()
    {
        PlayerInfo.Static.timeInGame += time;
        time = 0;
    }

    void OnLevelWasLoaded(int level)
    {
        flag = true;
        UpdateTime();
    }

    void FixedUpdate()
    {
        if(flag)
            time += Time.deltaTime;
    }

    void OnApplicationQuit()
    {
        UpdateTime();
    }
}
