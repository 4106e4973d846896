/*
 * Deactivates every listed object when this component wakes, and drops the array on destroy.
 */
using UnityEngine;

public class GameSetFalse : MonoBehaviour
{
    public GameObject[] objects;

    void Awake()
    {
        foreach(GameObject o in objects)
        {
            o.SetActive(false);
        }
    }

    void OnDestroy()
    {
        objects = null;
    }
}
