using UnityEngine;

public class LoadLastLevel : MonoBehaviour
{
    /// <summary>
    /// A player with no finished levels sees the button labelled "new game".
    /// </summary>
    void Awake()
    {
        if (PlayerInfo.AllFinishedLevels() > 0)
        {
            return;
        }

        LangItem lang = GetComponentInChildren<LangItem>();
        if (lang == null)
        {
            MyDebug.Log("In 1 button not founded LangItem");
        }
        else
        {
            lang.SetText(WhatText.NewGame);
        }
    }

    /// <summary>
    /// Picks the last open location: the one before the first location, from index 1 on, whose
    /// predecessor is not complete, and defaults to 0. In it, it picks the last open level, which is
    /// the last level once all are open. k+1 makes the value 1-based.
    /// </summary>
    public void Load()
    {
        Loading.SetActive(true);
        int i = 0;
        for (int j = 1; j < Locations.list.Length; j++)
        {
            if (PlayerInfo.AlreadyFinishedLevelsInLocation(Locations.list[j - 1]) < Locations.list[j - 1].countMax)
            {
                i = j - 1;
                break;
            }
        }
        Location.choosed = Locations.list[i];
        int k = Location.choosed.countMax - 1;
        for (int j = 1; j < Location.choosed.countMax; j++)
        {
            if (!PlayerInfo.OpennedLevel(Location.choosed, j))
            {
                k = j - 1;
                break;
            }
        }

        MahjongManager.levelChoosed = k + 1;

        Application.LoadLevelAsync("Game");
    }
}
