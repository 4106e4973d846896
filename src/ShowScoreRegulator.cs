/*
 * Toggles the showScore setting, applies it to the MahjongManager when one is set, and shows on or
 * off. Awake applies the saved value once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowScoreRegulator : MonoBehaviour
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
            manager.SetActiveScore(PlayerInfo.Static.showScore);
        }
        text.SetText(PlayerInfo.Static.showScore ? WhatText.TurnedOn : WhatText.TurnedOff);
    }

    /// <summary>
    /// Next and Previous do the same thing because the setting has two states.
    /// </summary>
    public void Next()
    {
        PlayerInfo.Static.showScore = !PlayerInfo.Static.showScore;
        ChangeValue();
    }

    public void Previous()
    {
        PlayerInfo.Static.showScore = !PlayerInfo.Static.showScore;
        ChangeValue();
    }
}
