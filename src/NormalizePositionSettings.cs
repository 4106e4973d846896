/*
 * Sets the ScrollRect's normalized scroll position on Start and, optionally, on every enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class NormalizePositionSettings : MonoBehaviour
{
    /// <summary>
    /// 100 means leave that axis alone. Normalized positions lie between 0 and 1, so the default
    /// changes neither axis.
    /// </summary>
    public Vector2 position = new Vector2(100f, 100f);

    public bool inOnEnable = true;

    public void Apply()
    {
        if (position.x != 100f)
        {
            GetComponent<ScrollRect>().horizontalNormalizedPosition = position.x;
        }

        if (position.y != 100f)
        {
            GetComponent<ScrollRect>().verticalNormalizedPosition = position.y;
        }
    }

    void Start()
    {
        Apply();
    }

    void OnEnable()
    {
        if (inOnEnable)
        {
            Apply();
        }
    }
}
