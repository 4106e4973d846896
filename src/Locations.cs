/*
 * Publishes the inspector-assigned locations as the static list and selects the first one by
 * default.
 */
using UnityEngine;

public class Locations : MonoBehaviour
{
    public static Location[] list;
    public Location[] allLocations;

    void Awake()
    {
        list = allLocations;
        // Needs at least one entry, or this indexing throws.
        Location.choosed = list[0];
    }
}
