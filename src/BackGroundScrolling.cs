/*
 * After each frame's updates, moves this rect's x from 250 to -250 as the linked ScrollRect's
 * horizontal position goes from 0 to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackGroundScrolling : MonoBehaviour
{
    public ScrollRect scroll;

    RectTransform rt
    {
        get {
            return GetComponent<RectTransform>();
        }
    }

    void LateUpdate()
    {
        float hori = scroll.horizontalNormalizedPosition;
        rt.anchoredPosition = new Vector2(250 - (hori * 500.0f), 0);
    }
}
