using UnityEngine;
using UnityEngine.UI;

public class StatisticsLoadInfo : MonoBehaviour {

    public Text text;

    private void Awake()
    {
        this.OnEnable();
    }

    private void OnEnable()
    {
        // Plain assignment discards earlier contents, so every enable, including the extra call
        // from Awake, rebuilds the text instead of stacking copies.
        this.text.text = Texts.GetText(WhatText.PlayerStatistics) + ":\n\n";
        Text textComp = this.text;
        string str = textComp.text;
        textComp.text = str + $"{Texts.GetText(WhatText.CollectedPoles)}: {PlayerInfo.Static.collectedLevels}\n";
        textComp = this.text;
        str = textComp.text;
        textComp.text = str + $"{Texts.GetText(WhatText.OpenedLevels)}: {PlayerInfo.AllFinishedLevels()}\n";
        textComp = this.text;
        textComp.text += $"{Texts.GetText(WhatText.TimeInGame)}: {GameTime.FloatTimeToString(PlayerInfo.Static.timeInGame, true)}";
    }

    private void OnDisable()
    {
        TimeInGameCollecter.UpdateTime();
    }
}
