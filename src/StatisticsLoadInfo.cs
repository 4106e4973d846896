/*
 * Fills a UI Text with the player's statistics (collected levels, finished levels, time in game)
 * whenever the object is enabled, and updates the in-game time when it is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatisticsLoadInfo : MonoBehaviour {

    public Text text;

    private void Awake()
    {
        OnEnable();
    }

    private void OnEnable()
    {
        // Plain assignment clears the previous contents; the following lines append to it.
        text.text = Texts.GetText(WhatText.PlayerStatistics) + ":\n\n";
        text.text += $"{Texts.GetText(WhatText.CollectedPoles)}: {PlayerInfo.Static.collectedLevels}\n";
        text.text += $"{Texts.GetText(WhatText.OpenedLevels)}: {PlayerInfo.AllFinishedLevels()}\n";
        text.text += $"{Texts.GetText(WhatText.TimeInGame)}: {GameTime.FloatTimeToString(PlayerInfo.Static.timeInGame, true)}";
    }

    private void OnDisable()
    {
        TimeInGameCollecter.UpdateTime();
    }
}
