/*
 * When the scene starts, fills three UI texts with the fixed shop costs for back, shuffle and
 * avalible.
 */
using UnityEngine;
using UnityEngine.UI;

public class CostsTexts : MonoBehaviour
{
    public Text back;
    public Text shuffle;
    public Text avalible;

    void Start()
    {
        back.text = PlayerInfo.Shop.COST_BACK.ToString();
        shuffle.text = PlayerInfo.Shop.COST_SHUFFLE.ToString();
        avalible.text = PlayerInfo.Shop.COST_AVALIBLE.ToString();
    }
}
