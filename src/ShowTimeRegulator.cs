/*
 * Toggles the showTime setting, applies it to the MahjongManager when one is set, and shows on or
 * off. Awake applies the saved value once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowTimeRegulator : MonoBehaviour
{
    public LangItem text;
    public MahjongManager manager;

    void Awake()
    {
        ChangeValue();
    }

    private void ChangeValue()
    {
        if (manager != null)
        {
            manager.SetActiveTime(PlayerInfo.Static.showTime);
        }
        text.SetText(PlayerInfo.Static.showTime ? WhatText.TurnedOn : WhatText.TurnedOff);
    }

    /// <summary>
    /// Next and Previous do the same thing because the setting has two states.
    /// </summary>
    public void Next()
    {
        PlayerInfo.Static.showTime = !PlayerInfo.Static.showTime;
        ChangeValue();
    }

    public void Previous()
    {
        PlayerInfo.Static.showTime = !PlayerInfo.Static.showTime;
        ChangeValue();
    }
}
