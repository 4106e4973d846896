/*
 * Toggles the showFreeDibs setting and updates its label. With a MahjongManager attached, every
 * active tile is unpicked first, both on enable and on each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowFreeDibsRegulator : MonoBehaviour
{
    public LangItem text;
    public MahjongManager manager;

    void OnEnable()
    {
        ChangeValue();
    }

    private void ChangeValue()
    {
        if (manager != null)
        {
            foreach (var item in manager.map.dibs)
            {
                if (item.active)
                {
                    item.Unpick(manager);
                }
            }
        }
        text.SetText(PlayerInfo.Static.showFreeDibs ? WhatText.TurnedOn : WhatText.TurnedOff);
    }

    /// <summary>
    /// Next and Previous both flip the flag, since there are only two states.
    /// </summary>
    public void Next()
    {
        PlayerInfo.Static.showFreeDibs = !PlayerInfo.Static.showFreeDibs;
        ChangeValue();
    }

    public void Previous()
    {
        PlayerInfo.Static.showFreeDibs = !PlayerInfo.Static.showFreeDibs;
        ChangeValue();
    }
}
