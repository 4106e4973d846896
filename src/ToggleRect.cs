/*
 * Makes a marker follow the world position of the target set by MyToggleGroup, every frame after
 * updates.
 */
using UnityEngine;

public class ToggleRect: MonoBehaviour
{
    public Transform to;

    void LateUpdate()
    {
        transform.position = to.position;
    }
}
