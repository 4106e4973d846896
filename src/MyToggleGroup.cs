/*
 * Stores the selected number and moves a ToggleRect marker to the matching child.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyToggleGroup : MonoBehaviour
{
    public ToggleRect tog;

    public int number;

    public GameObject getFullVersion;

    public void SetNumber(int num, bool first = false)
    {
        if (first)
        {
            number = num;
            // Child index equals the item number, so items must be children in number order,
            // starting with the random entry at 0.
            tog.to = transform.GetChild(num);
        }
        else
        {
            // Calls without first leave number unchanged and only activate getFullVersion.
            getFullVersion.SetActive(true);
        }
    }
}
