/*
 * Holds three inspector lists of GameObjects; no behaviour of its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowLists : MonoBehaviour
{
    public List<GameObject> list1;
    public List<GameObject> list2;
    public List<GameObject> list3;
}
