/*
 * Entry in a picker list that reports its number to the MyToggleGroup on its parent when chosen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemContent : MonoBehaviour
{
    public Image image;

    public int number;

    public void ChooseThis()
    {
        Sounds.Play(Musics.Other);
        MyToggleGroup mtg = transform.parent.GetComponent<MyToggleGroup>();
        // The first argument is left false, so MyToggleGroup activates getFullVersion and leaves
        // its number unchanged.
        mtg.SetNumber(number);
    }
}
