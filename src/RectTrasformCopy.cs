/*
 * Makes this RectTransform follow another's size and/or anchored position each frame.
 */
using UnityEngine;

public class RectTrasformCopy : MonoBehaviour
{
    public RectTransform copy = null;

    public bool size = false;

    public bool pos = false;

    void Start()
    {
        // Copying in both Awake and Start as well as LateUpdate means the values are right before
        // the first frame.
        LateUpdate();
    }

    void Awake()
    {
        LateUpdate();
    }

    void LateUpdate()
    {
        if (size)
        {
            // sizeDelta equals the real size only when this rect's anchors coincide.
            GetComponent<RectTransform>().sizeDelta = copy.rect.size;
        }

        if (pos)
        {
            GetComponent<RectTransform>().anchoredPosition = copy.anchoredPosition;
        }
    }
}
