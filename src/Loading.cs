using UnityEngine;

/// <summary>
/// Each scene has one; it shows or hides that scene's loading overlay.
/// </summary>
public class Loading : MonoBehaviour
{
    static Loading inst;

    public GameObject overlay;

    void Awake()
    {
        inst = this;
    }

    public static void SetActive(bool value)
    {
        if (inst != null)
        {
            inst.overlay.SetActive(value);
        }
    }
}
